// SKELETON
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace com.soltalin.medical.jalvelor
{
    public class PictureBoxTable : UserControl
    {
        public TableLayoutPanel tableLayoutPanel1 = new TableLayoutPanel();
        public List<Image> Imgs { get; set; }
        public DicomListItem Item { get; set; }
        public int Index { get; set; }
        public List<int> SelectedIndex { get; set; }
        public void SetCells(int rows, int cols) { }
        public void UpdateItems() { }
        public int GetImageCount() { return 0; }
        public void PageDown() { }
        public void PageUp() { }
        public void SelectAll() { }
        public void UnSelectAll() { }
        public void DeleteImages() { }
        public void ForwardImages() { }
        public void BackImages() { }
        public void SaveImages(string fileName) { }
    }
}
