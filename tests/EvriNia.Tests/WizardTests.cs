/*
 * Runs end-to-end tests of a restore client against local CloudServer processes. One shared Cloud
 * fixture seeds a temporary cloud tree, pre-creates files at the absolute restore location and
 * starts three servers before any test runs. LoginTests and IntegrationTests share that fixture
 * through the "cloud" collection, so xUnit does not run them in parallel. Both launch child
 * programs under mono and collect their "key=value" output lines into dictionaries to assert on.
 * The costly restore runs once and is cached in Cloud.RestoreRun, server output piles up in
 * Cloud.Log for counting, and Dispose kills the servers and deletes everything created.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace EvriNia.Tests
{
    /// <summary>
    /// A served cloud of two backed-up PCs (and one left empty) in three cloud stand-ins: 8443 is
    /// the address the configuration names, 8444 serves a home with no backup, and 8445 answers
    /// password sign-in with 504 and takes the last token.
    /// </summary>
    public sealed class Cloud : IDisposable
    {
        /// <summary>
        /// A unique temporary folder such as /tmp/evrinia-1a2b3c4d, taken from the first eight hex
        /// digits of a new GUID; its file name also serves as the tag that keeps PC names unique
        /// per fixture.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "evrinia-" + Guid.NewGuid().ToString("N").Substring(0, 8));
        /// <summary>
        /// Besides naming the cloud folders, these name absolute root folders ("/" + Alpha) that
        /// the restore writes into and Dispose deletes.
        /// </summary>
        public readonly string Alpha, Beta;
        /// <summary>
        /// Every seeded file gets this write time, so tests can compare restored times with it and
        /// note.txt matches its cloud copy.
        /// </summary>
        public readonly DateTime Stamp = new DateTime(2024, 5, 6, 7, 8, 9);
        private readonly List<Process> servers = new List<Process>();
        /// <summary>
        /// Receives every server stdout line from event threads, hence the lock on append; tests
        /// count lines ending in a file name to see how often it was fetched.
        /// </summary>
        public readonly StringBuilder Log = new StringBuilder();
        /// <summary>
        /// Filled once by LoginTests.Restore under a lock on the fixture, then reused by every
        /// later caller.
        /// </summary>
        public Dictionary<string, string> RestoreRun;
        /// <summary>
        /// Counter behind NewHome, giving user1, user2 and so on.
        /// </summary>
        private int homes;

        public Cloud()
        {
            string tag = Path.GetFileName(Dir);
            Alpha = "PC-ALPHA-" + tag;
            Beta = "PC-BETA-" + tag;
            // Seeded names carry suffixes that the tests look for without them; for example
            // big.bin.slow is asserted as big.bin of 1,000,000 bytes, and flaky.txt.failonce as
            // flaky.txt.
            Put(Alpha + "/Documents/readme.txt", "hello");
            Put(Alpha + "/Documents/report.bin", new string('r', 300000));
            Put(Alpha + "/Documents/big.bin.slow", new string('b', 1000000));
            Put(Alpha + "/Documents/cut.bin.dropsonce", new string('c', 300000));
            Put(Alpha + "/Documents/" + LongName, "cloud");
            // After the restore these two are asserted absent as old.txt and Old, and
            // "..%2Fescape.txt" must not appear as /Alpha/escape.txt but is listed as
            // "../escape.txt" in the Fail log.
            Put(Alpha + "/Documents/old.txt.deleted", "gone");
            Put(Alpha + "/Documents/..%2Fescape.txt", "out");
            Put(Alpha + "/Documents/Old.deleted/x.txt", "gone");
            Put(Alpha + "/Documents/Letters/flaky.txt.failonce", "flaky");
            Put(Alpha + "/Documents/Letters/note.txt", "same");
            Put(Alpha + "/Music/song.mp3", "la");
            Put(Beta + "/Photos/p.jpg", "pic");
            // An empty folder; the tree2 assertion expects it shown as "Album".
            Directory.CreateDirectory(Path.Combine(Dir, "cloud", Beta, "Photos", "Album.failonce"));
            // PC-EMPTY sits in both roots, yet "pcs" is expected to list only Alpha and Beta; the
            // "empty" root served on 8444 holds nothing else.
            Directory.CreateDirectory(Path.Combine(Dir, "cloud", "PC-EMPTY"));
            Directory.CreateDirectory(Path.Combine(Dir, "empty", "PC-EMPTY"));

            // Already restored: one the same as in the cloud, one that differs.
            Directory.CreateDirectory("/" + Alpha + "/Documents/Letters");
            // Same text and the same write time as the cloud copy so it counts as equal, while
            // readme and the long name hold "mine" and so differ.
            File.WriteAllText("/" + Alpha + "/Documents/Letters/note.txt", "same");
            File.SetLastWriteTime("/" + Alpha + "/Documents/Letters/note.txt", Stamp);
            File.WriteAllText("/" + Alpha + "/Documents/readme.txt", "mine");
            File.WriteAllText("/" + Alpha + "/Documents/" + LongName, "mine");

            // Shared HOME of all servers; NewHome links its .config/.mono into each user home.
            Directory.CreateDirectory(Path.Combine(Dir, "home"));
            // Each Serve call waits for its server before the next starts, so the constructor
            // returns once all three have printed their ready line or timed out.
            Serve("cloud", 8443);
            Serve("empty", 8444);
            Serve("cloud", 8445, "--last-token", "LT-42");
        }

        /// <summary>A name as long as a local file name may be, so that it cannot be renamed.</summary>
        public static readonly string LongName = new string('n', 251) + ".txt";

        private void Put(string relative, string text)
        {
            // Writes text under Dir/cloud, creating parent folders, then sets the write time to
            // Stamp.
            string path = Path.Combine(Dir, "cloud", relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            File.SetLastWriteTime(path, Stamp);
        }

        private void Serve(string root, int port, params string[] more)
        {
            // Picks the most recently written CloudServer.dll anywhere under
            // stubs/CloudServer/bin, so the latest built configuration is used; Last throws when
            // none exists.
            string dll = Directory.GetFiles(Path.Combine(Repo, "stubs", "CloudServer", "bin"), "CloudServer.dll", SearchOption.AllDirectories)
                .OrderBy(File.GetLastWriteTime).Last();
            // Paths are quoted; extra arguments go at the end, e.g. port 8445 gets "... --password
            // secret --last-token LT-42".
            ProcessStartInfo start = new ProcessStartInfo("dotnet", string.Join(" ", new[] { "\"" + dll + "\"", "--root", "\"" + Path.Combine(Dir, root) + "\"",
                "--port", port.ToString(), "--user", "alice", "--password", "secret" }.Concat(more)))
            { UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["HOME"] = Path.Combine(Dir, "home");
            Process server = Process.Start(start);
            servers.Add(server);
            using (ManualResetEvent serving = new ManualResetEvent(false))
            {
                // Logs every line, including the null that ends the stream, and signals readiness
                // on the first line starting with "Serving".
                server.OutputDataReceived += (s, e) =>
                {
                    lock (Log) Log.AppendLine(e.Data);
                    if (e.Data != null && e.Data.StartsWith("Serving")) serving.Set();
                };
                server.BeginOutputReadLine();
                // Waits at most 60 seconds; the result is not checked, so the constructor carries
                // on either way.
                serving.WaitOne(60000);
            }
        }

        private static string Repo
        {
            get
            {
                // Walks up from the test output folder to the first ancestor holding "stubs".
                // TrimEnd is needed because BaseDirectory ends in '/', and
                // GetDirectoryName("/repo/tests/bin/") would return "/repo/tests/bin" itself
                // instead of going up.
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(dir, "stubs")))
                {
                    dir = Path.GetDirectoryName(dir.TrimEnd('/'));
                }
                return dir;
            }
        }

        /// <summary>A new user home that trusts the stand-ins' certificate.</summary>
        public string NewHome()
        {
            // A fresh home per call, so what one run stores cannot leak into another.
            string home = Path.Combine(Dir, "user" + (++homes));
            Directory.CreateDirectory(Path.Combine(home, ".config"));
            // Waits for ln to finish so the link exists before the home is used.
            Process.Start(new ProcessStartInfo("ln", "-s \"" + Path.Combine(Dir, "home", ".config", ".mono") + "\" \"" + Path.Combine(home, ".config", ".mono") + "\"")
            { UseShellExecute = false }).WaitForExit();
            return home;
        }

        /// <summary>Runs one scenario of Child and returns what it printed, with "exit" its exit code.</summary>
        public Dictionary<string, string> Run(string scenario, string home, string program, string args, params string[] env)
        {
            // Runs the program from the test output folder under mono; SCENARIO and HOME select
            // behavior and the storage location.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, program) + "\" " + args)
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            start.EnvironmentVariables["SCENARIO"] = scenario;
            start.EnvironmentVariables["HOME"] = home;
            for (int i = 0; i < env.Length; i += 2)
            {
                start.EnvironmentVariables[env[i]] = env[i + 1];
            }
            Dictionary<string, string> seen = new Dictionary<string, string>();
            using (Process child = Process.Start(start))
            {
                child.OutputDataReceived += (s, e) =>
                {
                    // Only lines with '=' after their first character are kept: the key is the
                    // text before the first '=', so "a=b=c" gives a -> "b=c", and a later line
                    // with the same key overwrites.
                    int eq = e.Data == null ? -1 : e.Data.IndexOf('=');
                    if (eq > 0) lock (seen) seen[e.Data.Substring(0, eq)] = e.Data.Substring(eq + 1);
                };
                StringBuilder errors = new StringBuilder();
                child.ErrorDataReceived += (s, e) => { lock (errors) errors.AppendLine(e.Data); };
                child.BeginOutputReadLine();
                child.BeginErrorReadLine();
                // Kills the child after 120 seconds; the following untimed WaitForExit also waits
                // for the redirected output to drain, so seen is complete before ExitCode is read.
                if (!child.WaitForExit(120000))
                {
                    child.Kill();
                }
                child.WaitForExit();
                // Added last, so these overwrite any printed "exit" or "stderr" keys.
                seen["exit"] = child.ExitCode.ToString();
                seen["stderr"] = errors.ToString();
            }
            return seen;
        }

        public Dictionary<string, string> Login(string scenario, string home, params string[] env)
        {
            // Runs this test assembly itself, passing "en-US"; the scenario chooses what it does.
            return Run(scenario, home, "EvriNia.Tests.exe", "en-US", env);
        }

        public Dictionary<string, string> Integration(string scenario, string password, string gateway)
        {
            // Each call uses a fresh home. The password is not quoted and must hold no spaces; the
            // gateway is quoted, so an empty one still arrives as an empty argument.
            return Run(scenario, NewHome(), "BackupClient.exe", "--user alice --password " + password + " --last-token LT-42 --language de-DE"
                + " --gateway \"" + gateway + "\" --downloader EvriNia.Tests.exe");
        }

        public void Dispose()
        {
            // Servers are killed first, then the restored roots if present, then the temporary
            // folder.
            foreach (Process server in servers)
            {
                server.Kill();
            }
            foreach (string restored in new[] { "/" + Alpha, "/" + Beta })
            {
                if (Directory.Exists(restored))
                {
                    Directory.Delete(restored, true);
                }
            }
            Directory.Delete(Dir, true);
        }
    }

    /// <summary>
    /// xUnit creates one Cloud for every class in this collection and disposes it after their last
    /// test.
    /// </summary>
    [CollectionDefinition("cloud")]
    public class CloudCollection : ICollectionFixture<Cloud> { }

    [Collection("cloud")]
    public class LoginTests
    {
        private readonly Cloud cloud;

        public LoginTests(Cloud cloud) { this.cloud = cloud; }

        [Fact]
        public void EmptyFieldsAreRefusedAndTypedFieldsComeBackProtected()
        {
            // Both runs share this home, so the second sees what the first stored; "stored" must
            // be non-empty and free of the plain password, yet loading gives it back.
            string home = cloud.NewHome();
            var first = cloud.Login("login-save", home);
            Assert.Equal("Please input before submit!!", first["empty"]);
            Assert.False(string.IsNullOrEmpty(first["stored"]));
            Assert.DoesNotContain("secret", first["stored"]);

            var next = cloud.Login("login-load", home);
            Assert.Equal("alice", next["textId"]);
            Assert.Equal("secret", next["textPwd"]);
            Assert.Equal("de-DE", next["comboBox1"]);
        }

        [Fact]
        public void WrongPasswordFailsLogin()
        {
            Assert.Equal("Login Fail!!", cloud.Login("login-wrong", cloud.NewHome())["message"]);
        }

        [Fact]
        public void HomeWithoutBackupShowsNoBackupPageWhoseFinishEnds()
        {
            // The 8444 root has no backed-up PC, so the run should stop at page 1 and exit 0.
            var seen = cloud.Login("no-backup", cloud.NewHome(), "GATEWAY", "https://localhost:8444");
            Assert.Equal("1", seen["page"]);
            Assert.Equal("0", seen["exit"]);
        }

        /// <summary>One login-mode run, from the login through a whole restore to the report button.</summary>
        private Dictionary<string, string> Restore()
        {
            // Restores only once per fixture, and a failed run is cached too. The assertion
            // repeats on each call so every fact depending on it fails with the whole output
            // dumped as [key, value] pairs.
            lock (cloud)
            {
                if (cloud.RestoreRun == null)
                {
                    cloud.RestoreRun = cloud.Login("restore", cloud.NewHome());
                }
                Assert.True(cloud.RestoreRun.ContainsKey("success"), string.Join("\n", cloud.RestoreRun));
                return cloud.RestoreRun;
            }
        }

        [Fact]
        public void LoginCachesTheGatewayAndOpensTheWizardInTheChosenLanguage()
        {
            Assert.Equal("https://localhost:8443", Restore()["gateway"]);
            Assert.Equal("de-DE", Restore()["culture"]);
        }

        [Fact]
        public void FindListsThePcsWithFoldersAndEachPcsLiveTree()
        {
            Assert.Equal(cloud.Alpha + "," + cloud.Beta, Restore()["pcs"]);
            Assert.Equal("Documents(Letters) Music", Restore()["tree"]);
            Assert.Equal("Photos(Album)", Restore()["tree2"]);
        }

        [Fact]
        public void ChooseChecksOneSubtreeAndNeedsOne()
        {
            Assert.Equal("Documents,Letters", Restore()["checked"]);
            Assert.Equal("", Restore()["unchecked"]);
            Assert.Equal("Please Select the items", Restore()["nothing"]);
            // The review line joins the PC root and the chosen folder with '|' as printed by the
            // child.
            Assert.Equal(cloud.Alpha + "\\|/" + cloud.Alpha + "|Documents\\...", Restore()["review"]);
        }

        [Fact]
        public void RestoreSkipsTheSameRenamesTheDifferentAndRefusesEscapes()
        {
            // big, cut, readme (renamed), report and flaky come down; note is the same; escape is
            // refused; the long name has no room for a renamed copy.
            Assert.Equal("5", Restore()["success"]);
            // The two failures are the escaping name and the long name.
            Assert.Equal("2", Restore()["fail"]);
            string docs = "/" + cloud.Alpha + "/Documents";
            Assert.Equal(1000000, new FileInfo(docs + "/big.bin").Length);
            Assert.Equal("mine", File.ReadAllText(docs + "/readme.txt"));
            // The differing readme is kept and the cloud copy saved beside it with " (1)" added.
            Assert.Equal("hello", File.ReadAllText(docs + "/readme (1).txt"));
            Assert.Equal(cloud.Stamp, File.GetLastWriteTime(docs + "/report.bin"));
            Assert.False(File.Exists(docs + "/old.txt") || Directory.Exists(docs + "/Old") || File.Exists("/" + cloud.Alpha + "/escape.txt"));
            // report.bin appears once in the server log, so it was fetched a single time.
            Assert.Equal(1, Count(cloud.Log.ToString(), " report.bin"));
        }

        [Fact]
        public void PauseAndRetryRestartTheFile()
        {
            Assert.EndsWith("big.bin", Restore()["pausedAt"]);
            Assert.True(int.Parse(Restore()["countdown"]) < 60);
            Assert.Equal("flaky", File.ReadAllText("/" + cloud.Alpha + "/Documents/Letters/flaky.txt"));
            string log = cloud.Log.ToString();
            // big.bin, flaky.txt and cut.bin each appear twice, yet end up complete, as the
            // 300,000-byte check on cut.bin shows.
            Assert.Equal(2, Count(log, " big.bin"));
            Assert.Equal(2, Count(log, " flaky.txt"));
            Assert.Equal(300000, new FileInfo("/" + cloud.Alpha + "/Documents/cut.bin").Length);
            Assert.Equal(2, Count(log, " cut.bin"));
        }

        [Fact]
        public void ClosingAsksAndReportCopiesTheLogs()
        {
            Assert.Equal("Abort the Restore process?", Restore()["close"]);
            Assert.Equal("True", Restore()["open"]);
            Assert.Single(Directory.GetFiles("/" + cloud.Alpha, "List__*.log"));
            // Exactly one List log is copied, and the Fail log names the escape file with "%2F"
            // shown as '/'.
            Assert.Contains("../escape.txt", File.ReadAllText(Directory.GetFiles("/" + cloud.Alpha, "Fail__*.log").Single()));
        }

        private static int Count(string text, string part)
        {
            // TrimEnd removes a trailing '\r' before matching; the leading space in parts like "
            // report.bin" keeps names such as "myreport.bin" from counting.
            return text.Split('\n').Count(l => l.TrimEnd().EndsWith(part));
        }
    }

    [Collection("cloud")]
    public class IntegrationTests
    {
        private readonly Cloud cloud;

        public IntegrationTests(Cloud cloud) { this.cloud = cloud; }

        [Fact]
        public void StoredAccountAndLanguageSignInAndRestore()
        {
            // Uses plain http on 8443 and expects only Beta's photo restored.
            var seen = cloud.Integration("integration", "secret", "http://localhost:8443");
            Assert.Equal("de-DE", seen["culture"]);
            Assert.Equal(cloud.Alpha + "," + cloud.Beta, seen["pcs"]);
            Assert.Equal("1", seen["success"]);
            Assert.Equal("pic", File.ReadAllText("/" + cloud.Beta + "/Photos/p.jpg"));
        }

        [Fact]
        public void SignInAnswering504UsesTheLastToken()
        {
            // The 8445 server answers password sign-in with 504, so the token must come from
            // --last-token.
            Assert.Equal("LT-42", cloud.Integration("integration-504", "secret", "http://localhost:8445")["token"]);
        }

        [Fact]
        public void FailedSignInEndsAndMissingGatewayWaits()
        {
            var wrong = cloud.Integration("integration-fail", "wrong", "http://localhost:8443");
            // A wrong password shows code 2. Port 8449 has no server in this fixture, so no status
            // is shown ("null").
            Assert.Equal("Login Fail!!(2)", wrong["message"]);
            Assert.Equal("0", wrong["exit"]);
            Assert.Equal("Login Fail!!(null)", cloud.Integration("integration-fail", "secret", "http://localhost:8449")["message"]);
            // An empty gateway keeps the client on page 0, and it still exits 0.
            var none = cloud.Integration("integration-wait", "secret", "");
            Assert.Equal("0", none["page"]);
            Assert.Equal("0", none["exit"]);
        }
    }
}
