/*
 * Runs CheckupForm as the application's main window on a single-threaded apartment thread,
 * returning once the form closes.
 */
using System;
using System.Windows.Forms;

namespace selvoTra.OnCall.CheckUp
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This has to run before the first window is created, or it throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new CheckupForm());
        }
    }
}
