// SKELETON
using System.Drawing;
using System.Windows.Forms;
namespace com.soltalin.medical.jalvelor
{
    public class PictureBoxListItem : UserControl
    {
        public Image Img { get; set; }
        public int Index { get; set; }
        public int TotalNum { get; set; }
        public bool IsSelected { get; set; }
        public PictureBoxList List { get; set; }
    }
}
