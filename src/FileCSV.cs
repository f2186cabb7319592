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
    private static List<string> chineseList;
    private static List<string> englishList;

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
            // The table is read once; each language's list is built then, in ID order.
            if (chineseList == null)
            {
                List<StructDefine.TxtCsv> rows = CsvMgr.GetData<StructDefine.TxtCsv>("Txt").OrderBy(row => row.Key).Select(row => row.Value).ToList();
                chineseList = rows.Select(row => row.Chinese).ToList();
                englishList = rows.Select(row => row.English).ToList();
            }
            return LanguageType == LanguageType.English ? englishList : chineseList;
        }
    }
}
