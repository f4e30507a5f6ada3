/*
 * Starts autoupdate.exe with the product version as its argument, without waiting for it, then
 * runs the main BelnoVia window.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace BelnoVia
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Process.Start("autoupdate.exe", Application.ProductVersion);
            Application.Run(new FormBelnoVia());
        }
    }
}
