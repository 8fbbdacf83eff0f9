// 剧本命令的种类
public enum CMDType
{
    /// <summary>
    /// Values follow declaration order, so CMDNone is 0 and CMDChoice is 13.
    /// </summary>
    CMDNone,
    CMDShowText,
    CMDShowQuestion,
    CMDChangeBGImage,
    CMDPlaySound,
    CMDUserTouch,
    CMDHideDialog,
    CMDShowDialog,
    CMDGoToScene,
    CMDStoreInt,
    CMDChangeChara,
    CMDRemoveChara,
    CMDExeCmd,
    CMDChoice
}
