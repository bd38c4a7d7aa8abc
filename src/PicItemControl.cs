// SKELETON
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace com.soltalin.medical.jalvelor
{
    public class PicItemControl : UserControl
    {
        public static List<Image> PrintArray = new List<Image>();
        public PicItemControl(int index, PicTable table) { Index = index; }
        public int Index { get; set; }
        public int CurIndex { get; set; }
        public bool IsSelected { get; set; }
        public void Tipadd(List<string> keys) { }
        public void Check(bool check) { }
        public void InitData() { }
        public void UpdateData() { }
        public void onNormalClick(EventArgs e) { }
        public void Play(int fps) { }
        public void RevPlay(int fps) { }
        public void ContinuePlay(int fps) { }
        public void PartPlay(int fps) { }
        public void Pause() { }
        public void Stop() { }
        public void First() { }
        public void Pre() { }
        public void Next() { }
        public void Last() { }
        public void GoTo(int frame) { }
    }
}
