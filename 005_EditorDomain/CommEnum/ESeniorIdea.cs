namespace Editor.Domain.CommEnum
{
    /// <summary> 高级创意: the kinds named as in EDataType </summary>
    public enum ESeniorIdea
    {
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
