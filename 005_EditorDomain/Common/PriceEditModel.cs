namespace Editor.Domain.Common
{
    /// <summary> 出价编辑: raise or lower by a value or a percent within a limit </summary>
    public class PriceEditModel
    {
        public PriceStepDirection Direction { get; set; }

        public PriceUnit Unit { get; set; }

        public double Value { get; set; }

        public double MinValue { get; set; }

        public double MaxValue { get; set; }
    }
}
