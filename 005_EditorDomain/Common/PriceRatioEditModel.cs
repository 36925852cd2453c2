/*
 * Holds three bid ratios, one each for exact, phrase and broad matching.
 */
namespace Editor.Domain.Common
{
    /// <summary> 出价系数 </summary>
    public class PriceRatioEditModel
    {
        public double ExactRatio { get; set; }

        public double PhraseRatio { get; set; }

        public double BroadRatio { get; set; }
    }
}
