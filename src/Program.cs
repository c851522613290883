/*
 * Starts the app. A "/desktop" first argument switches it to desktop mode before anything reads
 * the mode; for example, WebServerPort caches its port on first read, so the mode must already be
 * set. If another copy is already running, a message box is shown and the app exits. Otherwise the
 * main form runs on the STA thread.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace Digital_Signage
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Only an exact, case-sensitive first argument of "/desktop" counts; any other
            // argument keeps the default mode.
            if (args.Length > 0 && args[0] == "/desktop")
            {
                SettingsHelper.APP_MODE = UpdateHelper.AppMode.Desktop;
            }

            {
                var processes = Process.GetProcesses().ToList().FindAll(p => "Evverex.fyi Digital Signage".Equals(p.ProcessName));
                // More than one match is needed because this process counts itself when it has the
                // same name.
                if (processes.Count > 1)
                {
                    MessageBox.Show("This app is already running.", SettingsHelper.APP_VERSION, MessageBoxButtons.OK);
                    return;
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainProgram());
        }
    }
}
