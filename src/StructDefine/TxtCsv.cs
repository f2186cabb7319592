namespace StructDefine
{
    /// <summary>
    /// Txt.Csv 的一行: ID 是键, 每种语言一列
    /// </summary>
    public class TxtCsv : CsvBase
    {
        public string Chinese { get; set; }
        public string English { get; set; }
    }
}
