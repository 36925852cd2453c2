/*
 * Holds the small constants, helpers and column name lists that the table classes of this
 * namespace use. It also adds private fields to some of those partial classes.
 */
using System;
using Editor.Domain.EditorDB;

namespace Editor.DalSQLite.EditorDB
{
    /// <summary> The parameter mark of the given commands. </summary>
    internal static class CMany
    {
        /// <summary>
        /// This matches the "@" that DBasic.SetValue puts before a parameter name it adds.
        /// </summary>
        public const string c_PARA = "@";
    }

    /// <summary> Text the given banner commands append after their conditions: none. </summary>
    internal static class ConstSQL
    {
        /// <summary>
        /// A single space, so any text appended after it stays apart from the conditions.
        /// </summary>
        public const string v_Version = " ";
    }

    /// <summary> Whether the data access runs without its database; it never does. </summary>
    internal static class OutManager
    {
        /// <summary>
        /// A mutable static and not a const, so whatever sets it changes it for every reader.
        /// </summary>
        public static bool s_NoSQL = false;
    }

    /// <summary> Where the editor runs from. </summary>
    internal class SQLiteHelper
    {
        /// <summary>
        /// Made once, when the class is first used, and shared by every caller through GetInstance.
        /// </summary>
        private static readonly SQLiteHelper sInstance = new SQLiteHelper();

        public static SQLiteHelper GetInstance() => sInstance;

        /// <summary>
        /// The application domain's base directory, read fresh on each access.
        /// </summary>
        public string EditorStartPath => AppDomain.CurrentDomain.BaseDirectory;
    }

    /// <summary> The IsDefault marks of sublinks: No, then the order in which they are handed out. </summary>
    internal static class DrcHelper
    {
        public static class DrcTypes
        {
            public static class PlanType
            {
                public const int POST = 1;
            }

            public static class IsDefaultSublink
            {
                /// <summary>
                /// No is 0 and the Req marks count up from 1 to 6, so "not default" is any value of
                /// 0 or less.
                /// </summary>
                public const int No = 0, Req1 = 1, Req2 = 2, Req3 = 3, Req4 = 4, Req5 = 5, Req6 = 6;
            }
        }
    }

    /// <summary> The banner columns by name. </summary>
    internal static class DBColumn
    {
        /// <summary>
        /// Each Bak column sits beside the column it backs up, for example Title and TitleBak.
        /// </summary>
        public const string UUID = "UUID", ID = "ID", PlanUUID = "PlanUUID", PlanID = "PlanID", GroupUUID = "GroupUUID", GroupID = "GroupID",
            LocalStatus = "LocalStatus", OnlineStatus = "OnlineStatus", RepeatStatus = "RepeatStatus", ConflictsStatus = "ConflictsStatus",
            Tag = "Tag", TagBak = "TagBak", Title = "Title", TitleBak = "TitleBak", DescText = "DescText", DescTextBak = "DescTextBak",
            PicImg = "PicImg", PicImgBak = "PicImgBak", ShowUrl = "ShowUrl", ShowUrlBak = "ShowUrlBak", TargetUrl = "TargetUrl", TargetUrlBak = "TargetUrlBak",
            SubpathH11 = "SubpathH11", SubpathH11Bak = "SubpathH11Bak", SubpathH12 = "SubpathH12", SubpathH12Bak = "SubpathH12Bak",
            SubpathH13 = "SubpathH13", SubpathH13Bak = "SubpathH13Bak", SubpathUrl1 = "SubpathUrl1", SubpathUrl1Bak = "SubpathUrl1Bak",
            SubpathUrl2 = "SubpathUrl2", SubpathUrl2Bak = "SubpathUrl2Bak", SubpathUrl3 = "SubpathUrl3", SubpathUrl3Bak = "SubpathUrl3Bak",
            Pause = "Pause", PauseBak = "PauseBak", Repeat = "Repeat", RepeatBak = "RepeatBak", Reason = "Reason",
            ImageLibRelations = "ImageLibRelations", ImageLibRelationsBak = "ImageLibRelationsBak", AppLibRelations = "AppLibRelations",
            AppLibRelationsBak = "AppLibRelationsBak", PhoneLibRelations = "PhoneLibRelations", PhoneLibRelationsBak = "PhoneLibRelationsBak",
            LastUpdateTime = "LastUpdateTime";
    }

    /// <summary> The senior iOS columns; AsString gives the column name. </summary>
    internal enum enmSeniorIos
    {
        /// <summary>
        /// The member names are spelled the same as the columns, because AsString returns the enum
        /// name unchanged.
        /// </summary>
        UUID, ID, PlanUUID, PlanID, GroupUUID, GroupID, LocalStatus, OnlineStatus, RepeatStatus, ConflictsStatus, Tag, TagBak, Title, TitleBak,
        AppnameH1, AppnameH1Bak, AppdescText, AppdescTextBak, PicImg, PicImgBak, IosdownloadUrl, IosdownloadUrlBak, ShowUrl, ShowUrlBak,
        TargetUrl, TargetUrlBak, Pause, PauseBak, Repeat, RepeatBak, Reason, ImageLibRelations, ImageLibRelationsBak, AppLibRelations,
        AppLibRelationsBak, PhoneLibRelations, PhoneLibRelationsBak, LastUpdateTime
    }

    internal static class EnmSeniorIosExtensions
    {
        /// <summary>
        /// Enum.ToString gives the member name, for example enmSeniorIos.PicImgBak becomes
        /// "PicImgBak".
        /// </summary>
        public static string AsString(this enmSeniorIos aColumn) => aColumn.ToString();
    }

    public partial class DAndroid
    {
        private const string PUuid = "UUID", PId = "ID";
    }

    public partial class DSeniorAndroidMulti
    {
        private string sHs3cyxM3;
    }

    public partial class DSeniorBooking
    {
        private string poSs2sT9A;
    }

    public partial class DSeniorBooth
    {
        private string Ctqm6Zxji;
    }

    public partial class DSeniorGolden
    {
        private string gPrRdDUuS;
    }

    public partial class DSeniorImgLink
    {
        private string EyDq06Jbd;
    }

    public partial class DSeniorIosMulti
    {
        private string TMBoMws8k;
    }
}
