/*
 * Loads comma-separated tables from the streaming assets folder and turns each data row into an
 * object of a CsvBase subtype, keyed by the integer in the row's first column. LoadCsvFile takes
 * the first line as headers and maps each row's first cell to a header-to-cell dictionary. GetData
 * then creates one T per row and passes, for each public property of T, the cell under the header
 * with the property's exact name to SetData, which parses it according to the property's type
 * name. Every property of T, including inherited ones, needs a matching header.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using System.Reflection;

public class CsvMgr
{
    //储存文件路径
  private static string filePath = Application.streamingAssetsPath;



//加载表格
    private static Dictionary<string, Dictionary<string, string>> LoadCsvFile(string filePath)
    {
        Dictionary<string, Dictionary<string, string>> dic = new Dictionary<string, Dictionary<string, string>>();

        // The whole file is read at once; an empty file has no lines[0] and throws on the header
        // read.
        string[] lines = File.ReadAllLines(filePath);
        //读取标识符
        string[] headers = lines[0].Split(',');

        // Starts at 1 so the header line is not read as data.
        for (int j = 1; j < lines.Length; j++)
        {
            string line = lines[j];
            // Plain comma split with no quote handling, so a cell cannot itself contain a comma.
            string[] row = line.Split(',');
            string key = row[0];
            // A repeated first-column value replaces the earlier row's map, so the last such row
            // wins.
            dic[key] = new Dictionary<string, string>();

            // A row needs no more cells than there are headers; a short row leaves later headers
            // out of its map, so GetData's lookup for those properties fails.
            for (int i = 0; i < row.Length; i++)
            {
                // Example: headers "Id,Name,Hp" and row "3,Slime,10" give dic["3"] = {Id:"3",
                // Name:"Slime", Hp:"10"}.
                dic[key][headers[i]] = row[i];
            }

        }
        return dic;
    }

    //生成数据
    public static Dictionary<int, T> GetData<T>(string fileName) where T : CsvBase, new()
    {
        Dictionary<int, T> m_Dic = new Dictionary<int, T>();
        // For fileName "Monster" this reads streamingAssetsPath + "/Monster.Csv"; the extension
        // case matters on case-sensitive file systems.
        Dictionary<string, Dictionary<string, string>> data = LoadCsvFile(filePath + "/" + fileName + ".Csv");
        foreach (var key in data.Keys)
        {
            Dictionary<string, string> mData = data[key];
            // Public properties, including inherited ones, so CsvBase's own public properties need
            // columns too.
            PropertyInfo[] PI = typeof(T).GetProperties();
            var item = Activator.CreateInstance<T>();
            foreach (PropertyInfo info in PI)
            {
                SetData(info, item, mData[info.Name]);
            }
            // The first column must parse as an int; for the row above the object is stored under
            // 3.
            m_Dic[Convert.ToInt32(key)] = item;
        }
        return m_Dic;
    }

    //设置数值
    private static void SetData(PropertyInfo _info, CsvBase _csv, string _data)
    {
        string logStr = "SetData:" + _info.Name + "   " + _info.PropertyType.Name + "   " + _data + "   " + _data.Length + Environment.NewLine;
        try
        {
            // Types are matched by short name, so any type not listed below, not only Single[],
            // reaches the default branch.
            switch (_info.PropertyType.Name)
            {
                case "Int32":
                    // An empty cell gives 0 instead of a parse error.
                    if (string.IsNullOrEmpty(_data))
                    {
                        _info.SetValue(_csv, 0, null);
                        break;
                    }
                    _info.SetValue(_csv, int.Parse(_data), null);
                    break;
                case "String":
                    _info.SetValue(_csv, _data, null);
                    break;
                case "Boolean":
                    // Only the exact text "1" is true; "true", "0" and empty all give false.
                    _info.SetValue(_csv, _data == "1" ? true : false, null);
                    break;
                case "Single":
                    if (string.IsNullOrEmpty(_data))
                    {
                        _info.SetValue(_csv, 0f, null);
                        break;
                    }
                    // Tables use '.' as the decimal point, whatever the system's culture.
                    _info.SetValue(_csv, float.Parse(_data, System.Globalization.CultureInfo.InvariantCulture), null);
                    break;
                case "Int32[]":
                    int[] intArr;
                    if (!string.IsNullOrEmpty(_data))
                    {
                        // Array items are separated by '|' because ',' already separates columns;
                        // "1|2|3" gives {1,2,3}, and an empty cell gives an empty array.
                        string[] strArr = _data.Split('|');
                        intArr = new int[strArr.Length];
                        for (int i = 0; i < strArr.Length; i++)
                        {
                            intArr[i] = int.Parse(strArr[i]);
                        }
                    }
                    else
                    {
                        intArr = new int[0];
                    }
                    _info.SetValue(_csv, intArr, null);
                    break;
                case "String[]":
                    string[] _strArr;
                    if (!string.IsNullOrEmpty(_data))
                    {
                        _strArr = _data.Split('|');
                    }
                    else
                    {
                        _strArr = new string[0];
                    }
                    _info.SetValue(_csv, _strArr, null);
                    break;
                case "Boolean[]":
                    bool[] boolArr;
                    if (!string.IsNullOrEmpty(_data))
                    {
                        string[] sArr = _data.Split('|');
                        boolArr = new bool[sArr.Length];
                        for (int i = 0; i < sArr.Length; i++)
                        {
                            boolArr[i] = sArr[i] == "1" ? true : false;
                        }
                    }
                    else
                    {
                        boolArr = new bool[0];
                    }
                    _info.SetValue(_csv, boolArr, null);
                    break;
                default: //Single[]
                    float[] floatArr;
                    if (!string.IsNullOrEmpty(_data))
                    {
                        string[] strArr = _data.Split('|');
                        floatArr = new float[strArr.Length];
                        for (int i = 0; i < strArr.Length; i++)
                        {
                            floatArr[i] = float.Parse(strArr[i], System.Globalization.CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        floatArr = new float[0];
                    }
                    _info.SetValue(_csv, floatArr, null);
                    break;

            }
        }
        catch (Exception e)
        {
            // The property keeps its previous value; the log carries the property name, type, raw
            // text and its length.
            Debug.LogError(logStr + "   " + e.ToString());
        }
    }
}
