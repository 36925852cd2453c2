namespace Pro.ExControls.AttachedProperty
{
    public partial class ExDigTextBox
    {
        /// <summary> While true, digital text boxes take every key and text unchecked. </summary>
        public static bool IsDebugMode { get; set; }
    }

    public partial class ExLabelboBox
    {
        /// <summary> Only while true do combo boxes paint the DefaultText hint behind them. </summary>
        public static bool IsDebugMode { get; set; }
    }
}
