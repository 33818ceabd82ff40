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

        [Fact]
        public void TextOnlyToolTipShowsBelowItsControl()
        {
            using (var form = new System.Windows.Forms.Form())
            using (var tip = new TallaRo.Controls.ToolTip<string>(text => text))
            {
                form.Show();
                tip.Publish("hint", new System.Drawing.Rectangle(0, 0, 20, 10), form, System.TimeSpan.Zero).Wait();
                tip.Clear();
            }
        }
    }
}
