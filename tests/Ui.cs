using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Jalvelor.Tests
{
    /// <summary>
    /// Runs every UI action on one long-lived thread, and answers the modal windows the action
    /// opens (message boxes, dialogs) through a handler, so no test is left waiting.
    /// </summary>
    public static class Ui
    {
        private static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();

        static Ui()
        {
            var thread = new Thread(() => { foreach (var a in queue.GetConsumingEnumerable()) a(); });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>Runs the action on the UI thread and waits for it; its exception is rethrown.</summary>
        public static void Run(Action action)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                queue.Add(() => { try { action(); } catch (Exception e) { error = e; } finally { done.Set(); } });
                if (!done.Wait(TimeSpan.FromSeconds(120))) throw new TimeoutException("UI action did not finish");
            }
            if (error != null) throw new Exception(error.Message, error);
        }

        /// <summary>
        /// Runs the action; each modal window opened meanwhile is handed to answer (on the UI
        /// thread), which closes it. Returns the titles and texts of the windows seen.
        /// </summary>
        public static List<string> Modal(Action action, Action<Form> answer = null)
        {
            var seen = new List<string>();
            Run(() =>
            {
                var before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (before.Contains(f) || !f.Modal || !f.Visible) continue;
                        before.Add(f);
                        seen.Add(f.Text + "|" + MessageText(f) + string.Join("|", AllText(f)));
                        if (answer != null) answer(f); else f.Close();
                    }
                };
                timer.Start();
                try { action(); } finally { timer.Stop(); timer.Dispose(); }
            });
            return seen;
        }

        /// <summary>
        /// Right-clicks the box (Mono opens the menu on WM_CONTEXTMENU, which sets its SourceControl;
        /// ContextMenuStrip.Show(box, point) does not) and clicks the item. Call it on the UI thread.
        /// </summary>
        public static void Menu(PictureBox box, string item)
        {
            var m = Message.Create(box.Handle, 0x7B, box.Handle, new IntPtr(-1));
            typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(box, new object[] { m });
            var menu = box.ContextMenuStrip;
            Assert.Same(box, menu.SourceControl);
            menu.Items.Cast<ToolStripItem>().First(i => i.Text == item).PerformClick();
            menu.Close();
        }

        /// <summary>Mono's message box draws its text itself and keeps it in a private field.</summary>
        private static string MessageText(Form f)
        {
            var field = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            return field == null ? "" : field.GetValue(f) + "|";
        }

        private static IEnumerable<string> AllText(Control c)
        {
            foreach (Control child in c.Controls)
            {
                if (!string.IsNullOrEmpty(child.Text)) yield return child.Text;
                foreach (var t in AllText(child)) yield return t;
            }
        }
    }
}
