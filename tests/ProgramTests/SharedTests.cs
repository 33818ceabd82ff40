using TallaRo;
using Xunit;

namespace ProgramTests
{
    public class SharedTests
    {
        [Fact]
        public void ReduceLinesWidthBreaksOnlyOnWhitespaceAfterTheLimit()
        {
            string nl = System.Environment.NewLine;
            Assert.Equal("abcd" + nl + "ef", StringHelpers.ReduceLinesWidth("abcd ef", 3));
            Assert.Equal("ab cd", StringHelpers.ReduceLinesWidth("ab cd", 3));
        }
    }
}
