using Pro.Common;

namespace Editor.Domain.CommEnum
{
    /// <summary> 数据类型: the kinds of data the editor holds, in tree order. </summary>
    public enum EDataType
    {
        [AttachBinderData("账户")]
        Account,
        [AttachBinderData("推广计划")]
        Plan,
        [AttachBinderData("推广组")]
        Group,
        [AttachBinderData("关键词")]
        Keyword,
        [AttachBinderData("创意")]
        Idea,
        [AttachBinderData("电话推广")]
        Phone,
        [AttachBinderData("创新创意")]
        Highlight,
        [AttachBinderData("超链推广")]
        Sublink,
        [AttachBinderData("应用推广(安卓)")]
        Android,
        [AttachBinderData("应用推广(iOS)")]
        IOS,
        [AttachBinderData("高级金刚区推广")]
        SeniorGolden,
        [AttachBinderData("高级飘红推广")]
        SeniorBooth,
        [AttachBinderData("高级横幅推广")]
        SeniorBanner,
        [AttachBinderData("CSS样式推广")]
        SeniorCss,
        [AttachBinderData("高级猎鹰推广")]
        SeniorHunter,
        [AttachBinderData("图片和超链推广")]
        SeniorImgLink,
        [AttachBinderData("高级应用推广(安卓)")]
        SeniorAndroid,
        [AttachBinderData("高级应用分包推广(安卓)")]
        SeniorAndroidMulti,
        [AttachBinderData("高级应用推广(iOS)")]
        SeniorIos,
        [AttachBinderData("高级应用分包推广(iOS)")]
        SeniorIosMulti,
        [AttachBinderData("详情页推广")]
        SeniorDetail,
        [AttachBinderData("高级订单型预约推广")]
        SeniorBooking,
        /// <summary> No kind yet (a window before its first kind is set). </summary>
        None,
        /// <summary> Every kind (a tree selection of any kind). </summary>
        All,
        /// <summary> The allowed regions (区域), as a copy/paste data kind. </summary>
        OBJECT_TYPE_ALLOW_AREA,
        // Kinds of a search value rather than of a row: the time filters and a header's date range.
        Time,
        CreateTime,
        CutOffTime,
        SQLDate
    }
}
