namespace Editor.Domain.CommEnum
{
    /// <summary> 上传的数据类型 </summary>
    public enum EUploadDataType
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
