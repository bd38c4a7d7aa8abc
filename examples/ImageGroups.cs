/*
 * Loads each file named on the command line as an Image and shows the same Image objects in three
 * image-group controls placed side by side in a self-sizing flow panel. Imageset takes the whole
 * list when it is built, while the other two receive each image through Addimage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.soltalin.medical.jalvelor;

/// <summary>
/// 图片组控件示例：Imageset、Seleimage和picbox并排，放入命令行给出的图片。
/// 右键菜单（删除、移动）和单击放大都是控件自己的。编译和运行见README。
/// </summary>
public class ImageGroups : Form
{
    public ImageGroups(string[] files)
    {
        // Image.FromFile throws on a missing or unreadable file, so one bad argument stops the
        // window from opening.
        List<Image> images = new List<Image>();
        foreach (string file in files)
            images.Add(Image.FromFile(file));
        Seleimage seleimage = new Seleimage();
        picbox picbox = new picbox();
        foreach (Image image in images)
        {
            seleimage.Addimage(image);
            picbox.Addimage(image);
        }
        FlowLayoutPanel flowLayoutPanel1 = new FlowLayoutPanel();
        flowLayoutPanel1.AutoSize = true;
        flowLayoutPanel1.Controls.Add(new Imageset(DateTime.Today.ToString("yyyy-MM-dd"), images));
        flowLayoutPanel1.Controls.Add(seleimage);
        flowLayoutPanel1.Controls.Add(picbox);
        Controls.Add(flowLayoutPanel1);
        AutoSize = true;
        Text = "图片组";
    }

    [STAThread]
    static void Main(string[] args)
    {
        // With no arguments the form opens with all three controls empty.
        Application.Run(new ImageGroups(args));
    }
}
