// Stand-in for the platform SDK's usage tracking (Privonex.Tracking): the tracking service is not
// rebuilt, so a click or show is recorded nowhere. MainLog hands on to the project's logger.
using Pro.Common.Log;

namespace Privonex.Tracking
{
    public enum EDepth
    {
        默认,
        无,
        Normal,
        one,
        First,
        CLICK
    }

    public enum EBuryPointCode
    {
        管理台页面_推广管理_导出_数据 = 1
    }

    /// <summary> One data type's upload counts, as a tracked click carries them (as JSON). </summary>
    public class TrackingUploadModel
    {
        public string DT { get; set; }
        public long F { get; set; }
        public long I { get; set; }
        public long S { get; set; }
        public long T { get; set; }
    }

    public static class TrackingManager
    {
        public static void Click(model.EModuleCode aModule, long aCode, string aDesc, EDepth aDepth = default(EDepth), string aData = "")
        {
        }

        public static void Show(model.EModuleCode aModule, long aCode, string aDesc, EDepth aDepth = default(EDepth))
        {
        }
    }

    /// <summary> The SDK's log: hands on to the project's logger. </summary>
    public class MainLog
    {
        private static MyLogParent instance;

        public static MyLogParent GetInstance()
        {
            return instance ?? (instance = new MyLogParent(MyLogParent.DefaultLogLevel, "MainLog"));
        }
    }
}

namespace Privonex.Tracking.model
{
    public enum EModuleCode
    {
        BackgroundTask,
        EditorBinder,
        GPeditor,
        MODULE_GROUP,
        PolymerizationEditorClient,
        SysWordEdit,
        _New_MultiMode,
        w977BatchImport,
        个人中心,
        创意,
        数据上传,
        新增,
        网页下载_批量下载窗口
    }
}

namespace Privonex.VxLogDll
{
    /// <summary> The SDK's log dll: hands on to the project's logger. </summary>
    public static class MainLogger
    {
        public static MyLogParent IMain
        {
            get { return Tracking.MainLog.GetInstance(); }
        }
    }
}
