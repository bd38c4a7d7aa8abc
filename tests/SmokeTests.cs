using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.soltalin.medical.jalvelor;
using Xunit;

namespace Jalvelor.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void FormsLoadTheirResources()
        {
            Ui.Run(() =>
            {
                using (var f = new SingleDicomForm(new List<Image>(), null)) { }
                using (var f = new ImagePrintForm()) { }
            });
        }

        [Fact]
        public void MessageBoxIsAnswered()
        {
            var seen = Ui.Modal(() => MessageBox.Show("未选择序列！"));
            Assert.Single(seen);
            Assert.Contains("未选择序列！", seen[0]);
        }
    }
}
