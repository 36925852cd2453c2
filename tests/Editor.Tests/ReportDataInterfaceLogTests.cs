using Pro.Common.Log;
using Report.DataInterface.Log;
using Xunit;

namespace Editor.Tests
{
    public class ReportDataInterfaceLogTests
    {
        [Fact]
        public void LoggerTakesTheLevelCurrentWhenFirstReadAndIsMadeAnewAfterNull()
        {
            DataInterfaceLog.DataInterface = null;
            DataInterfaceLog.LogLevel = LogLevel.Error;
            MyLogParent tFirst = DataInterfaceLog.DataInterface;
            DataInterfaceLog.LogLevel = LogLevel.Debug;

            Assert.Same(tFirst, DataInterfaceLog.DataInterface);
            Assert.Equal(LogLevel.Error, tFirst.Level);

            DataInterfaceLog.DataInterface = null;
            Assert.Equal(LogLevel.Debug, DataInterfaceLog.DataInterface.Level);
        }
    }
}
