/*
 * Tests Pro.Common helpers: enum labels from AttachBinderData, lenient conversion to double, and
 * rounding.
 */
using Pro.Common;
using Xunit;

namespace Editor.Tests.ProCommon
{
    public class ProCommonTests
    {
        /// <summary>
        /// Equal has a label and Unlabelled has none, so the two cases cover both outcomes.
        /// </summary>
        public enum ESign
        {
            [AttachBinderData("等于")]
            Equal,
            Unlabelled
        }

        [Theory]
        [InlineData(ESign.Equal, "等于")]
        [InlineData(ESign.Unlabelled, "Unlabelled")]
        public void EnumShowsItsLabelElseItsName(ESign aSign, string aExpected)
        {
            Assert.Equal(aExpected, aSign.GetAttachBinderData());
        }

        /// <summary>
        /// Both non-numeric text and null give 0 rather than throwing.
        /// </summary>
        [Theory]
        [InlineData("12.5", 12.5)]
        [InlineData("abc", 0)]
        [InlineData(null, 0)]
        public void ToDoubleGivesZeroForWhatIsNoNumber(string aText, double aExpected)
        {
            Assert.Equal(aExpected, MyConvert.ToDouble(aText));
        }

        /// <summary>
        /// 1.25 to one decimal gives 1.3, where rounding half to even would give 1.2.
        /// </summary>
        [Theory]
        [InlineData(1.25, 1, 1.3)]
        public void RoundTakesHalvesAwayFromZero(double aValue, int aDecimals, double aExpected)
        {
            Assert.Equal(aExpected, aValue.Round(aDecimals));
        }
    }
}
