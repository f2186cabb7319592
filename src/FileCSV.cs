using System.Collections.Generic;
using System.Linq;

public enum LanguageType
{
    Chinese,
    English
}

/// <summary>
/// 界面文字: StreamingAssets/Txt.Csv 中按 ID 排列的文字, 语言由 gameConfig.xml 的 English 节点决定
/// </summary>
public static class FileCSV
{
    private static Dictionary<int, StructDefine.TxtCsv> txtTable;

    /// <summary>
    /// English when the node is "1", the same rule CsvMgr uses for true.
    /// </summary>
    public static LanguageType LanguageType
    {
        get { return XMLManager.English == "1" ? LanguageType.English : LanguageType.Chinese; }
    }

    /// <summary>
    /// 0 公司名, 1 标题, 2-7 六个分类, 8-67 六十个游戏名
    /// </summary>
    public static List<string> TxtList
    {
        get
        {
            if (txtTable == null)
            {
                txtTable = CsvMgr.GetData<StructDefine.TxtCsv>("Txt");
            }
            bool english = LanguageType == LanguageType.English;
            return txtTable.OrderBy(row => row.Key).Select(row => english ? row.Value.English : row.Value.Chinese).ToList();
        }
    }
}
