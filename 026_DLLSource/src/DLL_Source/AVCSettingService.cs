/*
 * Starts the hidden service window and lets only one copy run at a time, using a named mutex.
 */
namespace AVCSettingService
{
    using System;
    using System.Windows.Forms;
    using System.IO.Ports;
    using AVCSettingsAtx;
    using System.Threading;


    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool createNew = true;
            // createNew comes back false when another process already owns a mutex with this name.
            Mutex m = new Mutex(true, "AVCSettingService", out createNew);

            if (createNew == false || m == null)
            {
                m.Close();
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Runs the message loop on the STA thread that the form's clipboard calls need.
            Application.Run(new AVCSettingService.Form1());

            m.ReleaseMutex();
        }
    }
}
