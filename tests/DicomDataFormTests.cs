using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.soltalin.medical.jalvelor;
using Dicom;
using Xunit;

namespace Jalvelor.Tests
{
    public class DicomDataFormTests
    {
        private static ListView Rows(DicomDataForm form)
        {
            // lvDatas is private, so it is read by reflection. If the field is renamed, GetField
            // returns null and the cast throws.
            return (ListView)typeof(DicomDataForm).GetField("lvDatas", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void ListsTheTagsOfAFileAndGivesTheChosenOne()
        {
            var rows = new Dictionary<string, string>();
            DialogResult result = DialogResult.None;
            DicomTag chosen = null;
            // ShowDialog does not return until OK is clicked, so the rows are read and the choice
            // is made from the second action, while the dialog is up.
            Ui.Modal(() =>
            {
                using (var form = new DicomDataForm(TestData.File("grey.dcm")))
                {
                    result = form.ShowDialog();
                    chosen = form.DicomTag;
                }
            }, f =>
            {
                ListView lv = Rows((DicomDataForm)f);
                foreach (ListViewItem item in lv.Items)
                    rows[item.Tag.ToString()] = item.Text + " = " + item.SubItems[1].Text;
                // Selecting Rows (0028,0010) before OK is what makes DicomTag equal that tag on
                // return.
                lv.Items.Cast<ListViewItem>().First(i => i.Tag.ToString() == "(0028,0010)").Selected = true;
                ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick();
            });

            Assert.EndsWith("Patient's Name = ZHANG^SAN", rows["(0010,0010)"]);
            Assert.EndsWith("Rows = 32", rows["(0028,0010)"]);
            Assert.EndsWith("= 1.2.840.10008.5.1.4.1.1.7.2 (Multi-frame Grayscale Byte Secondary Capture Image Storage)", rows["(0008,0016)"]);
            // The text after the first '=' holds the SOP Instance UID, which, unlike the class UID
            // above, gets no name in brackets.
            Assert.DoesNotContain("(", rows["(0008,0018)"].Split('=')[1]);
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(new DicomTag(0x0028, 0x0010), chosen);
        }

        [Fact]
        public void AnUnreadableFileListsNothing()
        {
            string text = Path.Combine(TestData.NewDir(), "not-dicom.dcm");
            File.WriteAllText(text, "not a DICOM file");
            // Starting at -1 means a count that is never set fails the check instead of passing as
            // 0.
            int count = -1;
            Ui.Run(() =>
            {
                using (var form = new DicomDataForm(text))
                {
                    form.Show();
                    count = Rows(form).Items.Count;
                }
            });
            Assert.Equal(0, count);
        }
    }
}
