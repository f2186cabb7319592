/*
 * Declares five classes without members and two enums without named values, which can still hold
 * zero or any cast number.
 */
namespace StructDefine
{
    // GlobalData 的字段类型, 目前没有内容
    public class PatienInfo
    {
    }

    public class Train2Data
    {
    }

    public class ChangeSceneData
    {
    }

    public class TrainData
    {
    }

    public class TrainDataInfo
    {
    }

    public enum E_TrainType
    {
    }

    public enum E_GameType
    {
    }
}
