// Stand-in for the backup client, the host program that starts the downloader on the user's PC.
// It stores an account, its last token, a language and the service gateway for this PC where
// the downloader's RegistryHandler reads them, then starts the downloader with no argument and
// passes on its exit code.
//
//   mono BackupClient.exe --user ID --password PWD [--last-token T] [--language de-DE]
//        [--gateway http://localhost:8443] [--service yostore] [--downloader EvriNia.exe]
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using EvriNia.L;
using Microsoft.Win32;
using WebStorage.Utility;

namespace BackupClient
{
    static class Program
    {
        static int Main(string[] args)
        {
            Dictionary<string, string> options = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                options[args[i].TrimStart('-')] = args[i + 1];
            }
            string pcid = WmiHandler.GetPcId();
            string user = options["user"];
            string appKey = "Software\\OBSAZA\\OmniStore\\" + Option(options, "service", "yostore");
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(appKey))
            {
                key.SetValue("UserLanguage", Option(options, "language", ""));
                key.SetValue("USERID", Encrypt(user, pcid));
                key.SetValue("USERPASSWORD", Encrypt(options["password"], pcid));
                key.SetValue("serviceGatewayURL", Option(options, "gateway", "http://localhost:8443"));
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(appKey + "\\" + user))
            {
                key.SetValue("LTINFO", Encrypt(Option(options, "last-token", ""), pcid));
            }
            string downloader = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Option(options, "downloader", "EvriNia.exe"));
            using (Process process = Process.Start(new ProcessStartInfo(downloader) { UseShellExecute = false }))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        private static string Option(Dictionary<string, string> options, string name, string fallback)
        {
            string value;
            return options.TryGetValue(name, out value) ? value : fallback;
        }

        /// <summary>The form that RegistryHandler.GetPcidDecoded reverses.</summary>
        private static string Encrypt(string text, string pcid)
        {
            return "Encrypt:" + SimpleEncrypt.StringEncrypt(SimpleEncrypt.StringEncrypt(text), pcid);
        }
    }
}
