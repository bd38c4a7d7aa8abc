// SKELETON
using System.Drawing;
using System.Windows.Forms;
namespace com.soltalin.medical.jalvelor
{
    public class ImageForm : Form
    {
        public ImageForm(Image img) { }
    }
}
