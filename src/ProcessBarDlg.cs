// SKELETON
using System.Windows.Forms;
namespace com.soltalin.medical.jalvelor
{
    public class ProcessBarDlg : Form
    {
        public ProcessBarDlg(PicTable table, string fileName) { }
        public void SavePics() { }
        public void Save() { }
    }
}
