/// <summary>
/// CsvMgr.GetData 的行类型基类
/// </summary>
public class CsvBase
{
}
