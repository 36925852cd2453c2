/*
 * Gives the add windows one static Validate entry per template kind, plus two plain checks. Each
 * template wrapper returns its B* class's ValidResult unchanged. KeywordWordValidate and
 * GroupRatioValidate check raw input before any model exists. They return an error result with a
 * fixed message, or an empty ValidResult when the input passes. The wrappers are split over two
 * namespaces that differ only in letter case, so callers must name the one that holds their kind.
 */
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;

namespace Editor.Bll.Validate.Template
{
    // The add windows check a new row with these: the first rule of its B* class it breaks.
    public static class AndroidValidate { public static ValidResult Validate(DBKey aKey, MAndroid aModel) { return BAndroid.Validate(aKey, aModel); } }
    public static class HighlightValidate { public static ValidResult Validate(DBKey aKey, MHighlight aModel) { return BHighlight.Validate(aKey, aModel); } }
    public static class IosValidate { public static ValidResult Validate(DBKey aKey, MIos aModel) { return BIos.Validate(aKey, aModel); } }
    public static class PhoneValidate { public static ValidResult Validate(DBKey aKey, MPhone aModel) { return BPhone.Validate(aKey, aModel); } }
    public static class SeniorAndroidValidate { public static ValidResult Validate(DBKey aKey, MSeniorAndroid aModel) { return BSeniorAndroid.Validate(aKey, aModel); } }
    /// <summary>
    /// None of these wrappers adds rules of its own, so a change to what a kind accepts belongs in
    /// its B* class.
    /// </summary>
    public static class SeniorBannerValidate { public static ValidResult Validate(DBKey aKey, MSeniorBanner aModel) { return BSeniorBanner.Validate(aKey, aModel); } }
    public static class SeniorBookingValidate { public static ValidResult Validate(DBKey aKey, MSeniorBooking aModel) { return BSeniorBooking.Validate(aKey, aModel); } }
    public static class SeniorBoothValidate { public static ValidResult Validate(DBKey aKey, MSeniorBooth aModel) { return BSeniorBooth.Validate(aKey, aModel); } }
    public static class SeniorCssValidate { public static ValidResult Validate(DBKey aKey, MSeniorCss aModel) { return BSeniorCss.Validate(aKey, aModel); } }
    public static class SeniorDetailValidate { public static ValidResult Validate(DBKey aKey, MSeniorDetail aModel) { return BSeniorDetail.Validate(aKey, aModel); } }
    public static class SeniorGoldenValidate { public static ValidResult Validate(DBKey aKey, MSeniorGolden aModel) { return BSeniorGolden.Validate(aKey, aModel); } }
    public static class SeniorImgLinkValidate { public static ValidResult Validate(DBKey aKey, MSeniorImgLink aModel) { return BSeniorImgLink.Validate(aKey, aModel); } }
    public static class SeniorIosValidate { public static ValidResult Validate(DBKey aKey, MSeniorIos aModel) { return BSeniorIos.Validate(aKey, aModel); } }
    public static class SeniorIosMultiValidate { public static ValidResult Validate(DBKey aKey, MSeniorIosMulti aModel) { return BSeniorIosMulti.Validate(aKey, aModel); } }
    public static class SublinkValidate { public static ValidResult Validate(DBKey aKey, MSublink aModel) { return BSublink.Validate(aKey, aModel); } }
}

namespace Editor.BLL.Validate.Template
{
    // The senior hunter and senior Android multi add windows name this namespace.
    public static class SeniorHunterValidate { public static ValidResult Validate(DBKey aKey, MSeniorHunter aModel) { return BSeniorHunter.Validate(aKey, aModel); } }
    /// <summary>
    /// This lives in the second namespace, so callers reach it through
    /// Editor.BLL.Validate.Template, not the Bll spelling.
    /// </summary>
    public static class SeniorAndroidMultiValidate { public static ValidResult Validate(DBKey aKey, MSeniorAndroidMulti aModel) { return BSeniorAndroidMulti.Validate(aKey, aModel); } }
}

namespace Editor.BLL.Validate
{
    /// <summary> A keyword typed in the add window: it must have text. </summary>
    public static class KeywordWordValidate
    {
        /// <summary>
        /// A null, empty or whitespace-only word is refused. For example, "  " fails and "a"
        /// passes.
        /// </summary>
        public static ValidResult Validate(string aWord)
        {
            // On success this returns a new ValidResult with IsError not set here, so callers
            // should test IsError rather than Message.
            return string.IsNullOrWhiteSpace(aWord) ? new ValidResult { IsError = true, Message = "关键词不能为空" } : new ValidResult();
        }
    }

    /// <summary> The group's price ratios by match type: each must be above 0. </summary>
    public static class GroupRatioValidate
    {
        /// <summary>
        /// The three ratios are checked together, and one ratio at or below zero is enough to
        /// refuse all three.
        /// </summary>
        public static ValidResult Validate(double aExactRatio, double aPhraseRatio, double aBroadRatio)
        {
            // For example, ratios of 1.0, 0.8 and 0 fail because the broad ratio is 0, while 1.0,
            // 0.8 and 0.01 pass. The message does not say which ratio failed.
            return aExactRatio <= 0 || aPhraseRatio <= 0 || aBroadRatio <= 0 ? new ValidResult { IsError = true, Message = "出价系数必须大于0" } : new ValidResult();
        }
    }
}
