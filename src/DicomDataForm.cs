/*
 * Shows the elements of a DICOM file as a tag and value list and lets the user pick one. After the
 * dialog closes with OK, the chosen tag is available through DicomTag. The file is either passed
 * in ready-made or opened from a path. The list is filled on Load, and the selection is read when
 * OK is clicked or a row is double-clicked.
 */
using Dicom;
using System;
using System.Linq;
using System.Windows.Forms;

namespace com.soltalin.medical.jalvelor
{
    public partial class DicomDataForm : Form
    {
        private DicomTag _dicomTag;
        private DicomFile _file;
        public DicomTag DicomTag
        {
            get { return _dicomTag; }
        }
        public DicomDataForm(DicomFile file)
        {
            InitializeComponent();
            _file = file;

        }
        public DicomDataForm(string fileName)
        {
            InitializeComponent();
            try
            {
                _file = DicomFile.Open(fileName);

            }
            catch
            {
                // When the file cannot be opened, an empty DicomFile is used, so the dialog shows
                // an empty list instead of throwing.
                _file = new DicomFile();
            }

        }

        private void DicomDataForm_Load(object sender, EventArgs e)
        {
            lvDatas.BeginUpdate();
            lvDatas.Items.Clear();
            foreach (var data in _file.Dataset)
            {
                // Only plain elements are listed. Other dataset items, such as sequences, are
                // skipped.
                if (data is DicomElement element)
                {

                    if (_file.Dataset.Contains(data.Tag))
                    {

                        var item = new ListViewItem($"({data.Tag.Group}, {data.Tag.Element})  {element.Tag.DictionaryEntry.Name}");

                        // Get with index -1 returns all values, which are joined with backslashes,
                        // the separator DICOM uses between multiple values.
                        var value = string.Join("\\", element.Get<string[]>(-1));
                        // For UID values the known name of the first UID is appended in
                        // parentheses. Count > 0 keeps Get(0) from running on an empty element.
                        if (element.ValueRepresentation == DicomVR.UI && element.Count>0)
                        {

                            var uid = element.Get<Dicom.DicomUID>(0);
                            var name = uid.Name;
                            if (name != "Unknown") value = $"{value} ({name})";
                        }
                        item.SubItems.Add(value);

                        // btnOK_Click reads this stored DicomTag back as the selection.
                        item.Tag = data.Tag;
                        lvDatas.Items.Add(item);
                    }
                }
            }
            lvDatas.EndUpdate();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // With nothing selected, DicomTag becomes null but the result is still OK, so callers
            // must check both.
            if (lvDatas.SelectedItems.Count > 0)
            {
                _dicomTag = lvDatas.SelectedItems[0].Tag as DicomTag;
            }
            else
            {
                _dicomTag = null;
            }
            // Setting DialogResult closes the form when it is shown modally.
            this.DialogResult = DialogResult.OK;
        }

        private void lvDatas_DoubleClick(object sender, EventArgs e)
        {
            // A double-click accepts the clicked row just as OK would.
            btnOK_Click(sender,e);
        }
    }
}
