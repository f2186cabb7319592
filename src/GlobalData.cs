/*
 * Holds session-wide state on one MonoBehaviour reached through SingletonMono<GlobalData>: the
 * current account, patient info, training records, scores per training type and game level per
 * game type.
 */
using System.Collections.Generic;
using fenlarex.valdabex.tools;

//全局数据 （非收集的游戏数据）
public class GlobalData : SingletonMono<GlobalData>
{
    public string curAccount;

    public StructDefine.PatienInfo patienInfo = new StructDefine.PatienInfo();
    public List<StructDefine.Train2Data> actions = new List<StructDefine.Train2Data>();

    /// <summary>
    /// Static, so it is reached through the class rather than the singleton instance.
    /// </summary>
    public static StructDefine.ChangeSceneData changeSceneData;
    public bool isToggle2;

    public List<StructDefine.TrainData> trainDatas = new List<StructDefine.TrainData>();

    public Dictionary<StructDefine.E_TrainType, float> dic_TrainTypeScore = new Dictionary<StructDefine.E_TrainType, float>();

    public List<StructDefine.TrainDataInfo> trainDataInfos = new List<StructDefine.TrainDataInfo>();


    public bool isShowRecommendUI;

    public long beginTrainTime;
    public long beginGameTime;
    public int curGameScore;
    public bool curMusicState = true;
    public Dictionary<StructDefine.E_GameType, int> dic_GameLevel = new Dictionary<StructDefine.E_GameType, int>();
}
