using BriveRo;
using Xunit;

namespace SYDATO.Tests.Tools
{
    public class CxUpdateDBTests
    {
        [Fact]
        public void UpdateDBAnswersZeroWhenNoServerAnswers()
        {
            // Nothing listens on port 1 of this machine.
            Assert.Equal(0, new CxUpdateDB().UpdateDB("localhost,1", "RptDB", "sa", ""));
        }
    }
}
