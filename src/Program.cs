/*
 * Starts the desktop client by creating a per-user log folder and passing three log file paths to
 * log4net through context properties. It then fills the shared static ClientProfile from embedded
 * resources, the assembly version and a user setting, and runs one Windows Forms window. The
 * profile is set before either form is created, so forms that read Program.clientProfile see it
 * filled in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using log4net;
using log4net.Config;
using WebStorage.OmniStore;

[assembly: XmlConfigurator]

namespace EvriNia
{
    static class Program
    {
        public static ClientProfile clientProfile = null;

        private static ILog log = null;

        /// <summary>
        /// This value is evaluated once, when the type initializes. The List and Fail log names
        /// below therefore share one stamp per run, each run gets new files, and Debug.log is
        /// reused.
        /// </summary>
        public static readonly string NOW = DateTime.Now.ToString("__yyyy-MM-dd--HH-mm-ss");

        private static readonly string logpath =
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + 
            Path.DirectorySeparatorChar + "BRIVERIACloud" +
            Path.DirectorySeparatorChar + "WebStorage Downloader";

        public static readonly string DebugLogPath = 
            logpath + Path.DirectorySeparatorChar + "Debug.log";

	    public static readonly string ListLogPath = 
            logpath + Path.DirectorySeparatorChar + "List" + NOW + ".log";

	    public static readonly string FailLogPath = 
            logpath + Path.DirectorySeparatorChar + "Fail" + NOW + ".log";

        [STAThread]
        static void Main(string[] args)
        {
            if (!Directory.Exists(logpath)) 
            {
                // CreateDirectory also creates any missing parent folders, so the nested folder
                // under ApplicationData is made in one call.
                Directory.CreateDirectory(logpath);
            } 

            log4net.GlobalContext.Properties["LogPath"] = DebugLogPath;
            // ThreadContext values apply only to events logged on the thread that sets them, which
            // is the UI thread here, while LogPath is global to every thread.
            log4net.ThreadContext.Properties["ListLogPath"] = ListLogPath;
            log4net.ThreadContext.Properties["FailLogPath"] = FailLogPath;
            log = LogManager.GetLogger("Program");

            clientProfile = new ClientProfile();
            clientProfile.sid = Properties.Resources.SID;
            clientProfile.progkey = Properties.Resources.ProgKey;
            clientProfile.version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            clientProfile.isPrivate = Properties.Settings.Default.isPrivate;
            log.Info(string.Format("==========Program starts({0})==========", clientProfile.version));

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Any argument at all, whatever its value, selects the login form, and no arguments
            // opens the main form directly.
            if (args.Length > 0)
            {
                log.Info("Program starts with debug mode!!");
                Application.Run(new LoginForm());
            }
            else
            {
                log.Info("Program starts with integration mode!!");
                Application.Run(new MainForm());
            }
        }
    }
}
