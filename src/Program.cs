/*
 * Starts the Windows Forms message loop on a single-threaded apartment thread and runs MainForm
 * until it closes.
 */
using System;
using System.Windows.Forms;

namespace ThemaG
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
