using Editor.BLL.Factory;
using Editor.Domain.EditorDB;

namespace Editor.BLL.EditorDB
{
    public partial class BPlan : BKind<MPlan, JW_Plan, BPlan> { protected override object Dal => DalFactory.EditorDB.Plan; protected override int Level => 0; }
    public partial class BGroup : BKind<MGroup, JW_Group, BGroup> { protected override object Dal => DalFactory.EditorDB.Group; protected override int Level => 1; }
    public partial class BKeyword : BKind<MKeyword, JW_Keyword, BKeyword> { protected override object Dal => DalFactory.EditorDB.Keyword; }
    public partial class BIdea : BKind<MIdea, JW_Idea, BIdea> { protected override object Dal => DalFactory.EditorDB.Idea; }
    public partial class BAndroid : BKind<MAndroid, JW_Android, BAndroid> { protected override object Dal => DalFactory.EditorDB.Android; }
    public partial class BIos : BKind<MIos, JW_Ios, BIos> { protected override object Dal => DalFactory.EditorDB.Ios; }
    public partial class BPhone : BKind<MPhone, JW_Phone, BPhone> { protected override object Dal => DalFactory.EditorDB.Phone; }
    public partial class BHighlight : BKind<MHighlight, JW_Highlight, BHighlight> { protected override object Dal => DalFactory.EditorDB.Highlight; }
    public partial class BSublink : BKind<MSublink, JW_Sublink, BSublink> { protected override object Dal => DalFactory.EditorDB.Sublink; }
    public partial class BSeniorGolden : BKind<MSeniorGolden, JW_SeniorGolden, BSeniorGolden> { protected override object Dal => DalFactory.EditorDB.SeniorGolden; }
    public partial class BSeniorBooth : BKind<MSeniorBooth, JW_SeniorBooth, BSeniorBooth> { protected override object Dal => DalFactory.EditorDB.SeniorBooth; }
    public partial class BSeniorBanner : BKind<MSeniorBanner, JW_SeniorBanner, BSeniorBanner> { protected override object Dal => DalFactory.EditorDB.SeniorBanner; }
    public partial class BSeniorCss : BKind<MSeniorCss, JW_SeniorCss, BSeniorCss> { protected override object Dal => DalFactory.EditorDB.SeniorCss; }
    public partial class BSeniorHunter : BKind<MSeniorHunter, JW_SeniorHunter, BSeniorHunter> { protected override object Dal => DalFactory.EditorDB.SeniorHunter; }
    public partial class BSeniorImgLink : BKind<MSeniorImgLink, JW_SeniorImgLink, BSeniorImgLink> { protected override object Dal => DalFactory.EditorDB.SeniorImgLink; }
    public partial class BSeniorAndroid : BKind<MSeniorAndroid, JW_SeniorAndroid, BSeniorAndroid> { protected override object Dal => DalFactory.EditorDB.SeniorAndroid; }
    public partial class BSeniorAndroidMulti : BKind<MSeniorAndroidMulti, JW_SeniorAndroidMulti, BSeniorAndroidMulti> { protected override object Dal => DalFactory.EditorDB.SeniorAndroidMulti; }
    public partial class BSeniorIos : BKind<MSeniorIos, JW_SeniorIos, BSeniorIos> { protected override object Dal => DalFactory.EditorDB.SeniorIos; }
    public partial class BSeniorIosMulti : BKind<MSeniorIosMulti, JW_SeniorIosMulti, BSeniorIosMulti> { protected override object Dal => DalFactory.EditorDB.SeniorIosMulti; }
    public partial class BSeniorDetail : BKind<MSeniorDetail, JW_SeniorDetail, BSeniorDetail> { protected override object Dal => DalFactory.EditorDB.SeniorDetail; }
    public partial class BSeniorBooking : BKind<MSeniorBooking, JW_SeniorBooking, BSeniorBooking> { protected override object Dal => DalFactory.EditorDB.SeniorBooking; }

    /// <summary> 001 pastes creatives (the ideas) under this name. </summary>
    public class BCreative : BIdea { }

    /// <summary> 001's hunter grid loads its rows under this name. </summary>
    public class BControl : BSeniorHunter { }
}
