/*
 * Checks that ErrorManager turns a numeric code into a validation result with its error flag and
 * message.
 */
using Editor.Domain.Error;
using Xunit;

namespace Editor.Tests.Domain
{
    public class ErrorManagerTests
    {
        [Theory]
        [InlineData(901273, true, "IP格式不正确")]
        public void CodeGivesItsMessage(long aCode, bool aIsError, string aMessage)
        {
            var lResult = ErrorManager.GetValidationResult(aCode);

            Assert.Equal(aIsError, lResult.IsError);
            Assert.Equal(aMessage, lResult.Message);
        }
    }
}
