using System;
/// <summary>
/// Serializable lets Unity's serializer, including JsonUtility, map these public fields by name.
/// Renaming a field changes its key.
/// </summary>
[Serializable]
public class JSONDataVO
{
    /// <summary>
    /// 自增消息号
    /// </summary>
    public string MsgID;
    public int ID;
    /// <summary>
    /// 网管自定义的身份标识号
    /// </summary>
    public string userName;
    /// <summary>
    /// 用户移动速度
    /// </summary>
    public float speed;
    /// <summary>
    /// 左脚压力
    /// </summary>
    public float forceLeft;
    /// <summary>
    /// 右脚压力
    /// </summary>
    public float forceRight;
    /// <summary>
    /// 用户走步数
    /// </summary>
    public int steps;
    /// <summary>
    /// 用户累积卡路里
    /// </summary>
    public float calories;
    /// <summary>
    /// 角度传感数据
    /// </summary>
    public int angle;
}
