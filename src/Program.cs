using System;
using System.Windows.Forms;

namespace Downtime_Logs_System
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The application starts at the login screen, and the main window is opened from
            // there.
            Application.Run(new login());
        }
    }
}
