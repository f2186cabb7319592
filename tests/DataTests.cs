/*
 * Checks the data helpers: CsvMgr reading a typed table from streaming assets, XMLManager reading
 * and writing settings nodes, one step of LinearWaveEqueationSolver on a tiny grid, and
 * ColliderTools' inside and edge tests plus the integer vector casts. Tests that change shared
 * static state, the current culture, the settings path or files on disk, put it back in a finally
 * block.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using IxdaRen.DynamicWaterSystem;
using UnityEngine;
using Xunit;

/// <summary>
/// Property names match the table's header; ID has no property here, yet rows come back keyed by
/// that column.
/// </summary>
public class CsvRow : CsvBase
{
    public int Count { get; set; }
    public string Name { get; set; }
    public bool On { get; set; }
    public float Rate { get; set; }
    public int[] Ids { get; set; }
    public string[] Tags { get; set; }
    public bool[] Flags { get; set; }
    public float[] Weights { get; set; }
}

// Tables, settings, the water solver and the collider tools.
public class DataTests : EngineTest
{
    [Fact]
    public void CsvRowsAreKeyedByTheFirstColumnWithTypedAndEmptyCells()
    {
        string file = Path.Combine(Application.streamingAssetsPath, "TestRows.Csv");
        // One row fills every column, with array cells split by '|'; the other has only ID and On.
        File.WriteAllLines(file, new[]
        {
            "ID,Count,Name,On,Rate,Ids,Tags,Flags,Weights",
            "7,3,apple,1,1.5,1|2|3,a|b,1|0,0.5|2",
            "9,,,true,,,,,",
        });
        CultureInfo culture = CultureInfo.CurrentCulture;
        // German culture writes decimals with a comma, so reading 1.5 and 0.5|2 correctly shows
        // the numbers are parsed without regard to culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Dictionary<int, CsvRow> rows = CsvMgr.GetData<CsvRow>("TestRows");
            CsvRow full = rows[7], empty = rows[9];
            Assert.Equal((3, "apple", true, 1.5f), (full.Count, full.Name, full.On, full.Rate));
            Assert.Equal(new[] { 1, 2, 3 }, full.Ids);
            Assert.Equal(new[] { "a", "b" }, full.Tags);
            Assert.Equal(new[] { true, false }, full.Flags);
            Assert.Equal(new[] { 0.5f, 2f }, full.Weights);
            // Empty cells give default values and empty, not null, arrays; the word true in this
            // On cell reads as false, while 1 reads as true.
            Assert.Equal((0, "", false, 0f), (empty.Count, empty.Name, empty.On, empty.Rate));
            Assert.Empty(empty.Ids);
            Assert.Empty(empty.Tags);
            Assert.Empty(empty.Flags);
            Assert.Empty(empty.Weights);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            File.Delete(file);
        }
    }

    [Fact]
    public void XmlSettingsReadWriteAndCreateMissingNodesButNotMissingFiles()
    {
        string config = Path.GetTempFileName();
        File.WriteAllText(config, "<gameConfig><English>1</English></gameConfig>");
        try
        {
            // GAME_XML_PATH is static and shared by every caller, which is why the finally block
            // sets it back.
            XMLManager.GAME_XML_PATH = config;
            Assert.Equal("1", XMLManager.English);
            // A node missing from an existing file reads as an empty string, and setting it adds
            // the node.
            Assert.Equal("", XMLManager.UserName);
            XMLManager.UserName = "kid";
            Assert.Equal("kid", XMLManager.UserName);
            // A nested path such as Server/Port is created on write, and the call reports success.
            Assert.True(XMLManager.Write_XML_Node("Server/Port", "9000"));
            Assert.Equal("9000", XMLManager.Read_XML_Node("Server/Port"));

            string missing = config + ".missing";
            // Against a file that does not exist, reads give empty strings and writes do not
            // create the file.
            XMLManager.GAME_XML_PATH = missing;
            Assert.Equal("", XMLManager.English);
            XMLManager.English = "1";
            Assert.False(File.Exists(missing));
        }
        finally
        {
            XMLManager.GAME_XML_PATH = "../gameConfig.xml";
            File.Delete(config);
        }
    }

    [Fact]
    public void WaveSolverMovesInteriorCellsOnly()
    {
        // 4 x 3 grid: the interior is (1,1) and (2,1), index j * 4 + i.
        float[] field = new float[12], fieldNew = new float[12], speed = new float[12];
        field[5] = 1;
        // -9 marks cells the solver does not write; every border cell must keep it.
        for (int i = 0; i < 12; i++) fieldNew[i] = -9;
        LinearWaveEqueationSolver.Solve(ref field, ref fieldNew, ref speed, null, new IxdaRen.DynamicWaterSystem.Vector2Int(4, 3), 1f, 0.5f, out float max);
        Assert.Equal(0f, fieldNew[5]);
        Assert.Equal(0.125f, fieldNew[6]);
        // max reports 0.125, the larger of the two values written this step.
        Assert.Equal(0.125f, max);
        Assert.All(new[] { 0, 1, 2, 3, 4, 7, 8, 11 }, i => Assert.Equal(-9f, fieldNew[i]));

        var obstructed = new bool[12];
        obstructed[6] = true;
        fieldNew[6] = -9;
        // Cell 6, now obstructed, keeps -9 like a border cell while the same arrays are stepped
        // again with the last argument at 1.
        LinearWaveEqueationSolver.Solve(ref field, ref fieldNew, ref speed, obstructed, new IxdaRen.DynamicWaterSystem.Vector2Int(4, 3), 1f, 1f, out max);
        Assert.Equal(-9f, fieldNew[6]);
        Assert.Equal(1f, max);
    }

    [Fact]
    public void ColliderToolsTellInsideOutsideAndEdge()
    {
        GameObject box = Obj("Box");
        box.transform.localScale = new Vector3(2, 2, 2);
        Collider boxCollider = box.AddComponent<BoxCollider>();
        // The box is centred at the origin and scaled by 2: 0.5 on x and y is inside, 3 on x is
        // outside.
        Assert.True(ColliderTools.IsPointInsideCollider(boxCollider, new Vector3(0.5f, 0.5f, 0)));
        Assert.True(ColliderTools.IsPointInsideCollider(boxCollider, Vector3.zero));
        Assert.False(ColliderTools.IsPointInsideCollider(boxCollider, new Vector3(3, 0, 0)));

        MeshCollider mesh = Obj("Mesh", null, 10).AddComponent<MeshCollider>();
        mesh.transform.localScale = new Vector3(2, 2, 2);
        Assert.True(ColliderTools.IsPointInsideCollider(mesh, new Vector3(10.5f, -0.5f, 0.5f)));
        Assert.False(ColliderTools.IsPointInsideCollider(mesh, new Vector3(10, 3, 0)));

        TerrainCollider terrain = Obj("Terrain", null, 20).AddComponent<TerrainCollider>();
        terrain.transform.localScale = new Vector3(10, 2, 10);
        // For the terrain at x 20 with a y scale of 2, height 0.5 counts as inside and 1.5 as
        // outside.
        Assert.True(ColliderTools.IsPointInsideCollider(terrain, new Vector3(20, 0.5f, 0)));
        Assert.False(ColliderTools.IsPointInsideCollider(terrain, new Vector3(20, 1.5f, 0)));

        // With a 0.5 margin a point is at the edge only when inside and near the boundary: 0.9
        // passes, while 0.2, the centre and 2 outside do not.
        Assert.True(ColliderTools.IsPointAtColliderEdge(boxCollider, new Vector3(0.9f, 0, 0), 0.5f));
        Assert.False(ColliderTools.IsPointAtColliderEdge(boxCollider, new Vector3(0.2f, 0, 0), 0.5f));
        Assert.False(ColliderTools.IsPointAtColliderEdge(boxCollider, new Vector3(2f, 0, 0), 0.5f));
        Assert.False(ColliderTools.IsPointAtColliderEdge(boxCollider, Vector3.zero, 0.5f));

        // The Vector2 cast drops fractions toward zero, 1.7 to 1 and -1.7 to -1, while the Vector3
        // cast rounds halves to even, 2.5 to 2, 3.5 to 4 and -0.5 to 0.
        Assert.Equal("{1, -1}", ((IxdaRen.DynamicWaterSystem.Vector2Int)new Vector2(1.7f, -1.7f)).ToString());
        Assert.Equal("{2, 4, 0}", ((IxdaRen.DynamicWaterSystem.Vector3Int)new Vector3(2.5f, 3.5f, -0.5f)).ToString());
    }
}
