using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    static class Dialogs
    {
        /// <summary>
        /// Calls open, which shows a modal T and returns once it closes, and runs act on that T
        /// while it is open. What act throws closes the dialog and is thrown again here.
        /// </summary>
        public static void WhileOpen<T>(Action open, Action<T> act) where T : Form
        {
            Exception error = null;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(form => form.Visible);
                if (dialog == null)
                {
                    return;
                }
                timer.Stop();
                // Finalizes what the open dialog no longer holds but still draws with.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                try
                {
                    act(dialog);
                }
                catch (Exception ex)
                {
                    error = ex;
                    dialog.Close();
                }
            };
            timer.Start();
            open();
            timer.Dispose();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        public static void Type(Form form, string name, string text)
        {
            form.Controls[name].Text = text;
        }

        public static void Click(Form form, string name)
        {
            ((Button)form.Controls[name]).PerformClick();
        }
    }
}
