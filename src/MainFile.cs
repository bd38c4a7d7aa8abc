// SKELETON
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace com.soltalin.medical.jalvelor
{
    public class MainFile : Form
    {
        public MainFile(List<string> videos, List<string> groupNames, List<List<Image>> groupImages) { }
        public List<List<Image>> GetImages() { return new List<List<Image>>(); }
    }
}
