using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace LANRIZO
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                AppDomain.CurrentDomain.UnhandledException += 
                new UnhandledExceptionEventHandler(AppException);

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new BKForm());
            }
            catch(Exception x)
            {
                MessageBox.Show(x.ToString(), "OpusFSI FSIBKCTRL Program");
            }
        }

        static void AppException(object sender, UnhandledExceptionEventArgs e)
        {
            // Each kill failure is swallowed on its own, so the other copies are still killed and
            // the error handler never throws a second exception.
            try
            {
                // Kills every FSIBKCTRL process, this one included, so an unhandled error on any
                // thread ends all running copies.
                foreach(Process p in Process.GetProcessesByName("FSIBKCTRL"))
                {
                    try { p.Kill(); }
                    catch { }
                }
            }
            catch { }
        }
    }
}
