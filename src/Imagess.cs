/*
 * Shows the image groups listed in ImageProcess.xml as tabs, one picbox2 per tab, and writes
 * edited groups back to that file as JPEG files under the Image folder. On load, Images_Load reads
 * the Coronary element into tab 0 and each Lesion/Operation pair into a following tab, keeping
 * groupNames in step with the tab order. The save handler walks the tabs in the same order, maps
 * each tab title back to its XML element by upper-cased name, rewrites its Image children and
 * closes the form with OK. The grid buttons and the row/column boxes push one layout to every
 * picbox2 through ResetRL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace com.soltalin.medical.jalvelor
{
    /// <summary>
    /// Tabs are rebuilt from scratch by both Images_Load and button2_Click, so any picbox2 state
    /// that has not been saved is lost on a reload.
    /// </summary>
    public class Imagess : Form
    {
        /// <summary>
        /// videos collects the ImageFile of each DSAVideo child. groupNames holds one title per
        /// tab, index for index, before upper-casing.
        /// </summary>
        private List<string> videos = new List<string>(), groupNames = new List<string>();
        private bool flag = false;//flase未读取过

        private Panel panel1;
        private Panel panel2;
        private Button button1;
        private Panel panel3;
        private TabControl tabControl1;
        private Button button2;
        private Button btn5X5;
        private Button btn4X4;
        private Button btn3X3;
        private Button btn2X2;
        private Button btn1X1;
        private Button button3;
        private TextBox textBox2;
        private Label label3;
        private TextBox textBox1;
        private Label label2;
        private System.ComponentModel.IContainer components = null;

        public Imagess()
        {
            InitializeComponent();
        }



        /// <summary>
        /// Opens the MainFile dialog modally and, once it closes, reloads the tabs from
        /// ImageProcess.xml so they match the file's current contents.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            List<List<Image>> groupImages = new List<List<Image>>();
            foreach (TabPage i in tabControl1.TabPages)
            {
                foreach (Control c in i.Controls)
                {
                    if (c is picbox2)
                    {
                        picbox2 p = c as picbox2;
                        groupImages.Add(p.Getimage());
                    }

                }

            }



            mainFile = new MainFile(null, null, null);
            mainFile.ShowDialog();

            Images_Load(null, null);//刷新读取新文件 
        }
        /// <summary>
        /// Holds the most recent dialog opened by button1_Click. It is null until then, and in that
        /// case button2_Click does nothing.
        /// </summary>
        MainFile mainFile;
        /// <summary>
        /// Replaces every tab with one per image list from the dialog, titled by position from
        /// groupNames. The dialog's lists must therefore come in the same order as the tabs
        /// Images_Load built.
        /// </summary>
        public void button2_Click(object sender, EventArgs e)
        {
            if (mainFile != null)
            {
                List<List<Image>> groupImages = mainFile.GetImages();
                int ss = 0;
                tabControl1.TabPages.Clear();
                foreach (List<Image> i in groupImages)
                {
                    picbox2 pb = new picbox2(i);
                    pb.Dock = DockStyle.Fill;
                    TabPage tp = new TabPage();
                    // groupNames was filled in tab order by Images_Load. The dialog must return no
                    // more lists than groupNames has entries, or the indexer throws.
                    tp.Text = groupNames[ss].ToUpper();
                    tp.Controls.Add(pb);
                    tabControl1.TabPages.Add(tp);
                    ss ++ ;
                    pb.Reset();
                }

                flag = true;
            }

        }

        /// <summary>
        /// Rebuilds all state from ImageProcess.xml. The three collections are cleared first, so
        /// calling it again, as button1_Click does, gives a fresh set of tabs rather than
        /// duplicates. Expected shape: a body root with DSAVideo, Coronary and any number of Lesion
        /// elements, each Lesion holding Operation elements whose children carry ImageFile.
        /// </summary>
        private void Images_Load(object sender, EventArgs e)//添加图片
        {
            try
            {
                tabControl1.TabPages.Clear();
                videos.Clear();
                groupNames.Clear();
                XmlDocument xd = new XmlDocument();
                // The path is relative, so it resolves against the process's current directory. A
                // missing file, or a missing body, DSAVideo or Coronary node, ends in the catch
                // below and keeps whatever tabs were added before the failure.
                xd.Load("ImageProcess.xml");
                var root = xd.SelectSingleNode("body");
                var dsaVideo = root.SelectSingleNode("DSAVideo");

                foreach (XmlNode x in dsaVideo.ChildNodes)           //视频
                {
                    // A child without ImageFile gives an empty string rather than an error. A
                    // non-element child such as a comment fails the cast and goes to the catch.
                    string imageFile = ((XmlElement)x).GetAttribute("ImageFile");

                    videos.Add(imageFile);
                }
                var coronary = root.SelectSingleNode("Coronary");

                // The coronary tab is added first, so it is always tab 0 and groupNames[0]. The
                // save handler depends on this.
                groupNames.Add("冠脉造影-冠脉造影");

                List<string> acc1 = new List<string>();
                foreach (XmlNode x in coronary.ChildNodes)
                {
                    string imageFile = ((XmlElement)x).GetAttribute("ImageFile");
                    acc1.Add(imageFile);
                }

                picbox2 pb = new picbox2(acc1);
                pb.Dock = DockStyle.Fill;
                TabPage tp = new TabPage();
                tp.Text = "冠脉造影-冠脉造影".ToUpper();
                tp.Controls.Add(pb);
                tabControl1.TabPages.Add(tp);
                pb.Reset();
                flag = true;


                // Only Lesion elements directly under body are read, in document order. For two
                // lesions with two operations each, this adds tabs 1 to 4 after the coronary tab.
                var lesions = root.SelectNodes("Lesion");
                foreach (XmlNode q in lesions)
                { 
                    var lesionName = ((XmlElement)q).GetAttribute("LesionName");
                    var operations = q.SelectNodes("Operation");

                    //患者影像信息
                    foreach (XmlNode p in operations)
                    {
                        
                        var operationName = ((XmlElement)p).GetAttribute("OperationName");
                        
                        acc1.Clear();
                        foreach (XmlNode x in p.ChildNodes)
                        {
                            string imageFile = ((XmlElement)x).GetAttribute("ImageFile");
                            acc1.Add(imageFile);
                        }
                        // groupNames gets one entry per tab, in the same order as the tabs.
                        groupNames.Add(lesionName + "-" + operationName);

                        pb = new picbox2(acc1);
                        pb.Dock = DockStyle.Fill;
                        tp = new TabPage();
                        tp.Text = (lesionName + "-" + operationName).ToUpper();
                        tp.Controls.Add(pb);
                        tabControl1.TabPages.Add(tp);
                        pb.Reset();
                        flag = true;

                    }
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show("读取ImageProcess.xml失败：" + ex.Message);
            }
            flag = true;

            try
            {
                // Creates the Image folder the save handler writes into. Create does nothing if
                // the folder already exists, and any error here is ignored.
                DirectoryInfo di = new DirectoryInfo("Image");
                di.Create();
            }
            catch { }

        }

        /// <summary>
        /// Save handler. It reloads the file from disk rather than reusing the loaded document, so
        /// the file's current contents are the base that gets edited.
        /// </summary>
        private void button2_Click_1(object sender, EventArgs e)
        {
            XmlDocument xd = new XmlDocument();
            xd.Load("ImageProcess.xml");
            XmlNode root = xd.SelectSingleNode("body");
            XmlNode coronary = root.SelectSingleNode("Coronary");
            // RemoveAll drops Coronary's attributes as well as its old Image children. The old
            // JPEG files are not deleted here.
            coronary.RemoveAll();

            XmlElement node;
            string fileName = "";
            int render = 0;
            // Only tab 0 is treated as the coronary group, matching the order Images_Load adds
            // tabs in. If its picbox2 returns null or no images, Coronary is left empty.
            foreach (Control i in tabControl1.TabPages[0].Controls)
            {
                if (i is picbox2)
                {
                    List<Image> images = ((picbox2)i).Getimage();
                    if (images == null || images.Count < 1) { break; }
                    foreach (Image ii in images)
                    {
                        // render runs across the whole save, so names stay distinct even within
                        // one second: two images saved in the same second get the same 14-digit
                        // timestamp followed by 0 and then 1.
                        fileName = "Image\\" + "Coronary" + "_" + DateTime.Now.ToString("yyyyMMddHHmmss")  + (render++) + ".jpg";
                        ii.Save(fileName);
                        node = xd.CreateElement("Image");  //新建节点
                        node.SetAttribute("ImageFile", fileName);
                        coronary.AppendChild(node);//将子节点添加到父节点中
                    }
                    break;
                }
            }

            
            // Tabs from index 1 on are lesion/operation groups. A title that matches no lesion and
            // operation in the file is skipped, and its images are not written.
            for (int k = 1; k < tabControl1.TabCount; k++)
            {
                // Titles are "LESION-OPERATION" in upper case. Either name may itself contain '-',
                // so the title is matched against each lesion name followed by '-'.
                string title = tabControl1.TabPages[k].Text;
                XmlNodeList lesions = root.SelectNodes("Lesion");
                foreach (XmlNode x in lesions)
                {
                    // Titles were upper-cased on load, so the stored names are upper-cased to
                    // match.
                    string LesionName = ((XmlElement)x).GetAttribute("LesionName").ToUpper();
                    // If one lesion name plus '-' is a prefix of another's title, both match. With
                    // lesions A and A-B, a tab titled A-B-C is checked as operation B-C under A
                    // and as operation C under A-B.
                    if (title.StartsWith(LesionName + "-", StringComparison.Ordinal))
                    {
                        string OperationName = title.Substring(LesionName.Length + 1);
                        XmlNodeList operations = x.SelectNodes("Operation");
                        foreach (XmlNode xx in operations)
                        {
                            if (OperationName == ((XmlElement)xx).GetAttribute("OperationName").ToUpper())
                            {
                                // RemoveAll clears attributes too, so OperationName is written
                                // back straight after, in its upper-cased form.
                                xx.RemoveAll();
                                ((XmlElement)xx).SetAttribute("OperationName", OperationName);
                                foreach (Control i in tabControl1.TabPages[k].Controls)
                                {
                                    if (i is picbox2)
                                    {
                                        List<Image> images = ((picbox2)i).Getimage();
                                        foreach (Image ii1 in images)
                                        {

                                            // File names carry the upper-cased lesion and
                                            // operation names plus the shared render counter.
                                            fileName = "Image\\" + LesionName + "_" + OperationName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + (render++) + ".jpg";//输出图片的名称
                                            ii1.Save(fileName);
                                            node = xd.CreateElement("Image");  //新建节点
                                            node.SetAttribute("ImageFile", fileName);
                                            xx.AppendChild(node);//将子节点添加到父节点中
                                        }
                                        break;
                                    }

                                }
                            }
                        }
                    }
                }

            }
            // The file is written only after every image has been saved, so an exception from any
            // Save above leaves it unchanged, though JPEGs already written remain. Setting
            // DialogResult afterwards closes the form when it was opened with ShowDialog.
            xd.Save("ImageProcess.xml");
            //保存
            //以及返回给报告
            DialogResult = DialogResult.OK;

        }

        /// <summary>
        /// Shared by all five grid buttons; the size comes from the button's Name, not its Text.
        /// For btn3X3, Substring(3) gives "3X3" and Split('X') gives 3 rows and 3 columns, and
        /// every picbox2 on every tab gets that layout.
        /// </summary>
        private void btn1X1_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            string name = btn.Name;
            string key = name.Substring(3);
            string[] keys = key.Split('X');
            if(keys.Length > 1)
            {
                if( int.TryParse(keys[0],out int rows)&& int.TryParse(keys[1], out int columns))
                {
                    foreach (TabPage i in tabControl1.TabPages)
                    {
                        foreach (Control c in i.Controls)
                        {
                            if (c is picbox2)
                            {
                                picbox2 p = c as picbox2;
                                p.ResetRL(rows, columns);
                            }

                        }

                    }
                }

            }
        }

        /// <summary>
        /// Works like the grid buttons, but with sizes typed by the user: textBox1 is rows and
        /// textBox2 is columns. If either is not an integer, nothing changes. Zero or negative
        /// values are passed to ResetRL unchecked.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if(int.TryParse(textBox1.Text, out int rows) && int.TryParse(textBox2.Text, out int columns))
            {
                foreach (TabPage i in tabControl1.TabPages)
                {
                    foreach (Control c in i.Controls)
                    {
                        if (c is picbox2)
                        {
                            picbox2 p = c as picbox2;
                            p.ResetRL(rows, columns);
                        }

                    }

                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The grid buttons' names carry the sizes btn1X1_Click parses, Save is
        /// wired to button2_Click_1, and the Load event runs Images_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.panel3 = new Panel();
            this.tabControl1 = new TabControl();
            this.panel2 = new Panel();
            this.button3 = new Button();
            this.textBox2 = new TextBox();
            this.label3 = new Label();
            this.textBox1 = new TextBox();
            this.label2 = new Label();
            this.btn5X5 = new Button();
            this.btn4X4 = new Button();
            this.btn3X3 = new Button();
            this.btn2X2 = new Button();
            this.btn1X1 = new Button();
            this.button2 = new Button();
            this.button1 = new Button();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Margin = new Padding(2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(663, 581);
            this.panel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tabControl1);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(0, 32);
            this.panel3.Margin = new Padding(2);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(663, 549);
            this.panel3.TabIndex = 1;
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Margin = new Padding(2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(663, 549);
            this.tabControl1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.button3);
            this.panel2.Controls.Add(this.textBox2);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.textBox1);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.btn5X5);
            this.panel2.Controls.Add(this.btn4X4);
            this.panel2.Controls.Add(this.btn3X3);
            this.panel2.Controls.Add(this.btn2X2);
            this.panel2.Controls.Add(this.btn1X1);
            this.panel2.Controls.Add(this.button2);
            this.panel2.Controls.Add(this.button1);
            this.panel2.Dock = DockStyle.Top;
            this.panel2.Location = new Point(0, 0);
            this.panel2.Margin = new Padding(2);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(663, 32);
            this.panel2.TabIndex = 0;
            // 
            // button3
            // 
            this.button3.Dock = DockStyle.Left;
            this.button3.Location = new Point(325, 0);
            this.button3.Margin = new Padding(2);
            this.button3.Name = "button3";
            this.button3.Size = new Size(56, 32);
            this.button3.TabIndex = 65;
            this.button3.Text = "确定";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            // 
            // textBox2
            // 
            this.textBox2.Dock = DockStyle.Left;
            this.textBox2.Font = new Font("宋体", 15F);
            this.textBox2.Location = new Point(289, 0);
            this.textBox2.Margin = new Padding(2);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new Size(36, 30);
            this.textBox2.TabIndex = 64;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = DockStyle.Left;
            this.label3.Font = new Font("宋体", 20F);
            this.label3.Location = new Point(250, 0);
            this.label3.Margin = new Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(39, 27);
            this.label3.TabIndex = 63;
            this.label3.Text = "列";
            // 
            // textBox1
            // 
            this.textBox1.Dock = DockStyle.Left;
            this.textBox1.Font = new Font("宋体", 15F);
            this.textBox1.Location = new Point(214, 0);
            this.textBox1.Margin = new Padding(2);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(36, 30);
            this.textBox1.TabIndex = 62;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = DockStyle.Left;
            this.label2.Font = new Font("宋体", 20F);
            this.label2.Location = new Point(175, 0);
            this.label2.Margin = new Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(39, 27);
            this.label2.TabIndex = 61;
            this.label2.Text = "行";
            // 
            // btn5X5
            // 
            this.btn5X5.Dock = DockStyle.Left;
            this.btn5X5.Location = new Point(140, 0);
            this.btn5X5.Name = "btn5X5";
            this.btn5X5.Size = new Size(35, 32);
            this.btn5X5.TabIndex = 50;
            this.btn5X5.Text = "5X5";
            this.btn5X5.UseVisualStyleBackColor = true;
            this.btn5X5.Click += new EventHandler(this.btn1X1_Click);
            // 
            // btn4X4
            // 
            this.btn4X4.Dock = DockStyle.Left;
            this.btn4X4.Location = new Point(105, 0);
            this.btn4X4.Name = "btn4X4";
            this.btn4X4.Size = new Size(35, 32);
            this.btn4X4.TabIndex = 48;
            this.btn4X4.Text = "4X4";
            this.btn4X4.UseVisualStyleBackColor = true;
            this.btn4X4.Click += new EventHandler(this.btn1X1_Click);
            // 
            // btn3X3
            // 
            this.btn3X3.Dock = DockStyle.Left;
            this.btn3X3.Location = new Point(70, 0);
            this.btn3X3.Name = "btn3X3";
            this.btn3X3.Size = new Size(35, 32);
            this.btn3X3.TabIndex = 51;
            this.btn3X3.Text = "3X3";
            this.btn3X3.UseVisualStyleBackColor = true;
            this.btn3X3.Click += new EventHandler(this.btn1X1_Click);
            // 
            // btn2X2
            // 
            this.btn2X2.Dock = DockStyle.Left;
            this.btn2X2.Location = new Point(35, 0);
            this.btn2X2.Name = "btn2X2";
            this.btn2X2.Size = new Size(35, 32);
            this.btn2X2.TabIndex = 47;
            this.btn2X2.Text = "2X2";
            this.btn2X2.UseVisualStyleBackColor = true;
            this.btn2X2.Click += new EventHandler(this.btn1X1_Click);
            // 
            // btn1X1
            // 
            this.btn1X1.Dock = DockStyle.Left;
            this.btn1X1.Location = new Point(0, 0);
            this.btn1X1.Name = "btn1X1";
            this.btn1X1.Size = new Size(35, 32);
            this.btn1X1.TabIndex = 52;
            this.btn1X1.Text = "1X1";
            this.btn1X1.UseVisualStyleBackColor = true;
            this.btn1X1.Click += new EventHandler(this.btn1X1_Click);
            // 
            // button2
            // 
            this.button2.Dock = DockStyle.Right;
            this.button2.Location = new Point(523, 0);
            this.button2.Margin = new Padding(2);
            this.button2.Name = "button2";
            this.button2.Size = new Size(70, 32);
            this.button2.TabIndex = 1;
            this.button2.Text = "保存";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click_1);
            // 
            // button1
            // 
            this.button1.Dock = DockStyle.Right;
            this.button1.Location = new Point(593, 0);
            this.button1.Margin = new Padding(2);
            this.button1.Name = "button1";
            this.button1.Size = new Size(70, 32);
            this.button1.TabIndex = 0;
            this.button1.Text = "打开影像";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // Imagess
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(663, 581);
            this.Controls.Add(this.panel1);
            this.Margin = new Padding(2);
            this.Name = "Imagess";
            this.Text = "Images";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.Images_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
