/*
 * Starts the application by showing an Imagess window modally and disposing it after it closes;
 * the process ends when Main returns.
 */
using System;
using System.Windows.Forms;

namespace com.soltalin.medical.jalvelor
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。与报告程序一样以模态方式打开报告图像窗口，保存后返回。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            using (Imagess form = new Imagess())
            {
                form.ShowDialog();
            }
        }
    }
}
