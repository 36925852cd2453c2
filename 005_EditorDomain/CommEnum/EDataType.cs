namespace Editor.Domain.CommEnum
{
    /// <summary> 数据类型: the kinds of data the editor holds, in tree order. </summary>
    public enum EDataType
    {
        Account,
        Plan,
        Group,
        Keyword,
        Idea,
        Phone,
        Highlight,
        Sublink,
        Android,
        IOS,
        SeniorGolden,
        SeniorBooth,
        SeniorBanner,
        SeniorCss,
        SeniorHunter,
        SeniorImgLink,
        SeniorAndroid,
        SeniorAndroidMulti,
        SeniorIos,
        SeniorIosMulti,
        SeniorDetail,
        SeniorBooking
    }
}
