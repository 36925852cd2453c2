/*
 * JW_SeniorBooking is one row of the JW_SeniorBooking table, held as plain auto-properties with no
 * logic. It has no Bak twins and no SqlGet methods, so every value is read and written through the
 * properties alone. A block of column-name string constants follows the properties, each one set
 * to its own identifier.
 */
using System;
using Editor.Domain.CommEnum;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row of table JW_SeniorBooking; SqlGet* give each column's stored value. </summary>
    public class JW_SeniorBooking
    {
        /// <summary>
        /// This const is compiled into each caller, so a change here only takes effect after those
        /// callers are rebuilt.
        /// </summary>
        public const string TableName = "JW_SeniorBooking";

        public long ConflictsStatus { get; set; }
        public string DescText { get; set; }
        public long GroupID { get; set; }
        public long GroupUUID { get; set; }
        public long ID { get; set; }
        public string Image { get; set; }
        /// <summary>
        /// IsDefault and RepeatStatus are longs, so they accept any integer. Nothing here limits
        /// them to a flag's range.
        /// </summary>
        public long IsDefault { get; set; }
        /// <summary>
        /// An unset LastUpdateTime stays DateTime.MinValue, and an unset enum property keeps that
        /// enum's zero value.
        /// </summary>
        public DateTime LastUpdateTime { get; set; }
        public EditLocalStatus LocalStatus { get; set; }
        public EOnlineStatus OnlineStatus { get; set; }
        public EPause Pause { get; set; }
        public string PicImg { get; set; }
        public long PlanID { get; set; }
        public long PlanUUID { get; set; }
        public long RepeatStatus { get; set; }
        public string ShowUrl { get; set; }
        public string SubpathH11 { get; set; }
        public string SubpathH12 { get; set; }
        public string SubpathH13 { get; set; }
        /// <summary>
        /// The three SubpathPrice values are strings, not numbers. Any parsing or formatting is
        /// left to the code that reads them.
        /// </summary>
        public string SubpathPrice1 { get; set; }
        public string SubpathPrice2 { get; set; }
        public string SubpathPrice3 { get; set; }
        public string SubpathUrl1 { get; set; }
        public string SubpathUrl2 { get; set; }
        public string SubpathUrl3 { get; set; }
        public string Tag { get; set; }
        public string TargetUrl { get; set; }
        public string Title { get; set; }
        public long UUID { get; set; }
        /// <summary>
        /// seniorbooking_state is the only lowercase property name. Its name does not match a
        /// constant in the block below.
        /// </summary>
        public long seniorbooking_state { get; set; }

        // Column names the given commands name.
        public const string AuditTime = "AuditTime";
        /// <summary>
        /// Every constant here equals its own identifier, for example ShipName is "ShipName".
        /// Spelling and case in the value match the identifier exactly, so FirshName gives
        /// "FirshName".
        /// </summary>
        public const string AuthorityColumn = "AuthorityColumn";
        public const string B3CompanyAddress = "B3CompanyAddress";
        public const string B3CompanyContact = "B3CompanyContact";
        public const string B3CompanyFax = "B3CompanyFax";
        public const string B3CompanyFullName = "B3CompanyFullName";
        public const string B3CompanyPhone = "B3CompanyPhone";
        public const string B3CompanyShortName = "B3CompanyShortName";
        public const string Books = "Books";
        public const string CT_DateColumn = "CT_DateColumn";
        public const string CreatorColumn = "CreatorColumn";
        public const string CustomerORzwOrder = "CustomerORzwOrder";
        public const string DateCommenceLoad = "DateCommenceLoad";
        public const string DeadWeight = "DeadWeight";
        public const string Destination = "Destination";
        public const string DocNoCHN = "DocNoCHN";
        public const string DocNoENG = "DocNoENG";
        public const string ExpectingArPort = "ExpectingArPort";
        public const string FirshName = "FirshName";
        public const string HaiKouPaper = "HaiKouPaper";
        public const string HaiKouPaperSS = "HaiKouPaperSS";
        public const string InsuranceBunker = "InsuranceBunker";
        public const string InsuranceFuel = "InsuranceFuel";
        public const string InsuranceHull = "InsuranceHull";
        /// <summary>
        /// The underscore is part of the value: InsuranceP_I is "InsuranceP_I".
        /// </summary>
        public const string InsuranceP_I = "InsuranceP_I";
        public const string IssueDate = "IssueDate";
        public const string IssueOrg = "IssueOrg";
        public const string LastPort = "LastPort";
        public const string Memo = "Memo";
        public const string PSIDeclared = "PSIDeclared";
        public const string PSIidentified = "PSIidentified";
        public const string ProductNameENG = "ProductNameENG";
        public const string RangeColumn = "RangeColumn";
        public const string RegionSecondName = "RegionSecondName";
        public const string Rejecttime = "Rejecttime";
        public const string ResponsibleCompany = "ResponsibleCompany";
        public const string RevToSendFaxOffice = "RevToSendFaxOffice";
        public const string Sales = "Sales";
        public const string ShipName = "ShipName";
        public const string ShipOwner = "ShipOwner";
        public const string ShouJi = "ShouJi";
        public const string StarePortChina = "StarePortChina";
        public const string StatusFinanical = "StatusFinanical";
        public const string StatusPayment = "StatusPayment";
        public const string VersionColumn = "VersionColumn";
        public const string VesselChineseName = "VesselChineseName";
        public const string VesselChinesePort = "VesselChinesePort";
        public const string VesselEngName = "VesselEngName";
        public const string VesselFlag = "VesselFlag";
        public const string ZJXF = "ZJXF";
        public const string shipping = "shipping";
        public const string vesselIMO = "vesselIMO";
    }
}
