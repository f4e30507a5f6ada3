using System.Windows.Forms;

namespace um
{
    /// <summary>
    /// Started by autoupdate as it closes a running BelnoVia to update it.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            MessageBox.Show("BelnoVia is being updated and will start again.", "BelnoVia");
        }
    }
}
