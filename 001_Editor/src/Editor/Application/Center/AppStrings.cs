/*
 * Fixed English texts for one grid: the header names of its columns and format strings for the
 * filter bar's labels. All are constants, so assemblies compiled against them hold copies of the
 * values.
 */
namespace Editor.Application.Center
{
    /// <summary>
    /// Texts of the senior booking grid: its column headers (the header filter switch matches
    /// them, the report columns as CenterSeniorBooking.xaml names them) and the filter bar labels.
    /// </summary>
    public static class AppStrings
    {
        /// <summary>
        /// Only the string values take part in any comparison. Tag maps to "Status" and UseId to
        /// "Pause", exactly as written.
        /// </summary>
        public const string SeniorBooking_Grid_Column_Tag = "Status";
        public const string SeniorBooking_Grid_Column_UseId = "Pause";
        public const string SeniorBooking_Grid_Column_Name = "Name";
        public const string SeniorBooking_Grid_Column_PlacementID = "Placement ID";
        public const string SeniorBooking_Grid_Column_BookingDate = "Booking date";
        public const string SeniorBooking_Grid_Column_Budget = "Budget";
        public const string SeniorBooking_Grid_Column_Cost = "Cost";
        public const string SeniorBooking_Grid_Column_Impression = "Impressions";
        public const string SeniorBooking_Grid_Column_Click = "Clicks";
        public const string SeniorBooking_Grid_Column_Interaction = "Interactions";
        public const string SeniorBooking_Grid_Column_AP = "AP";
        public const string SeniorBooking_Grid_Column_DSP_AP = "DSP AP";
        public const string SeniorBooking_Grid_Column_Platform = "Platform";
        public const string SeniorBooking_Grid_Column_Brand = "Brand";
        public const string SeniorBooking_Grid_Column_Product = "Product";
        public const string SeniorBooking_Grid_Column_Campaign = "Campaign";
        public const string SeniorBooking_Grid_Column_Placement = "Placement";
        public const string SeniorBooking_Grid_Column_Adgroup = "Ad group";
        public const string SeniorBooking_Grid_Column_Creative = "Creative";
        public const string SeniorBooking_Grid_Column_Etl = "ETL";
        public const string SeniorBooking_Grid_Column_Tracking = "Tracking";
        public const string SeniorBooking_Grid_Column_Account = "Account";
        public const string SeniorBooking_Grid_Column_TagControl = "Tag";

        // {0} column, {1} first value, {2} second value; Common: {1} the sign's text, {2} the values.
        public const string Common_Filter_GreaterThan = "{0} > {1}";
        /// <summary>
        /// GreaterThan and LessThan use only {0} and {1}, so a third format argument is ignored.
        /// </summary>
        public const string Common_Filter_LessThan = "{0} < {1}";
        /// <summary>
        /// Example: formatting with "Cost", 1 and 5 gives "Cost 1 - 5".
        /// </summary>
        public const string Common_Filter_Between = "{0} {1} - {2}";
        /// <summary>
        /// Example: formatting with "Name", a sign text and a joined list of values gives the
        /// column, the sign and the values, separated by single spaces.
        /// </summary>
        public const string Common_Filter_Common = "{0} {1} {2}";
        /// <summary>
        /// A single enumeration-comma character, the kind of separator that fits between value
        /// texts placed in {2} of Common_Filter_Common.
        /// </summary>
        public const string Common_HslBar = "、";
    }
}
