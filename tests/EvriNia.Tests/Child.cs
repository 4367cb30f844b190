/*
 * Runs the downloader's Program.Main on the starting thread, so its windows and message loop live
 * there, while a background thread runs one private static scenario method that steers those
 * windows. Every read or action goes through a form's Invoke, which waits for the UI thread, or
 * BeginInvoke, which does not, so a modal dialog that an action opens can still be answered.
 * Controls, fields and handlers are reached by reflection on their private names. The exit code is
 * 3 when the scenario throws and 4 when a wait passes 60 seconds; otherwise it is 0, from a
 * scenario's own Environment.Exit or from Main's return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EvriNia.Properties;

namespace EvriNia.Tests
{
    /// <summary>
    /// Started by the tests as a program: runs the downloader's own Program.Main with this
    /// process's arguments, while a second thread plays the user of the scenario named by the
    /// SCENARIO variable and prints what it sees as key=value lines.
    /// </summary>
    public static class Child
    {
        public static int Main(string[] args)
        {
            string scenario = Environment.GetEnvironmentVariable("SCENARIO");
            new Thread(() =>
            {
                try
                {
                    // A hyphen in the scenario name becomes an underscore, so "login-save" finds
                    // login_save. An unset SCENARIO or an unknown name throws here and ends in
                    // exit code 3.
                    typeof(Child).GetMethod(scenario.Replace("-", "_"), BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
                }
                catch (Exception e)
                {
                    // Reflection's Invoke wraps what the scenario throws in a
                    // TargetInvocationException, so the inner exception is the one printed.
                    Say("error", e.InnerException ?? e);
                    Environment.Exit(3);
                }
            }) { IsBackground = true }.Start();
            // The args array is wrapped in an object[] so Program.Main receives it as its one
            // parameter. Its return value is dropped.
            typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
            return 0;
        }

        /// <summary>
        /// These are SelectedIndex values of the wizardPages1 tab control, which WaitPage polls.
        /// </summary>
        private const int PAGE_NONE = 1, PAGE_PC = 2, PAGE_REVIEW = 4, PAGE_PROGRESS = 5, PAGE_REPORT = 6;

        // ---- scenarios ----

        private static void login_save()
        {
            Form login = Wait<LoginForm>();
            // The first click comes with the fields still empty, and its message box is printed
            // under "empty".
            Click(Field<Button>(login, "button1"));
            Answer("OK", "empty");
            Fill(login, "alice", "secret", "", "de-DE");
            Click(Field<Button>(login, "button1"));
            Answer("OK");
            Say("stored", Settings.Default.uPwd);
            Environment.Exit(0);
        }

        private static void login_load()
        {
            Form login = Wait<LoginForm>();
            foreach (string name in new[] { "textId", "textPwd", "textBoxHome", "comboBox1" })
            {
                // Each of the four login fields is printed with whatever value the form loaded
                // into it.
                Say(name, Ui(() => Field<Control>(login, name).Text));
            }
            Environment.Exit(0);
        }

        private static void login_wrong()
        {
            Form login = Wait<LoginForm>();
            Fill(login, "alice", "wrong", "-3", "en-US");
            Click(Field<Button>(login, "button1"));
            Answer("OK");
            Environment.Exit(0);
        }

        private static void no_backup()
        {
            Form login = Wait<LoginForm>();
            // The gateway setting is replaced from the GATEWAY variable before sign-in is clicked.
            Settings.Default.serviceGateway = Environment.GetEnvironmentVariable("GATEWAY");
            Fill(login, "alice", "secret", "-3", "en-US");
            Click(Field<Button>(login, "button1"));
            Form main = Wait<MainForm>();
            WaitPage(main, PAGE_NONE);
            Say("page", PAGE_NONE);
            // This scenario never calls Exit, so the process ends through Main's return 0 once
            // Program.Main returns.
            Click(Field<Button>(main, "buttonNoBackupClose"));
        }

        private static void restore()
        {
            Form login = Wait<LoginForm>();
            Fill(login, "alice", "secret", "-3", "de-DE");
            Click(Field<Button>(login, "button1"));
            Form main = Wait<MainForm>();
            WaitPage(main, PAGE_PC);
            Say("gateway", Settings.Default.serviceGateway);
            Say("culture", EvriNia.Strings.WinFormString.Culture);
            Say("pcs", PcNames(main));
            TreeView tree = Field<TreeView>(main, "treeView1");
            Say("tree", Tree(tree.Nodes));
            // Index 1 shows the second PC's tree for tree2; the next line switches back to the
            // first PC before nodes are checked.
            Ui(() => Field<ComboBox>(main, "comboBoxPC").SelectedIndex = 1);
            Say("tree2", Ui(() => Tree(tree.Nodes)));
            Ui(() => Field<ComboBox>(main, "comboBoxPC").SelectedIndex = 0);

            UserCheck(main, "Music", true);
            UserCheck(main, "Documents", true);
            Say("checked", Checked(tree));
            UserCheck(main, "Letters", false);
            Say("unchecked", Checked(tree));
            Click(Field<Button>(main, "buttonBackupNext"));
            // Next, with the selection left at this point, must open a message box, and its text
            // is printed under "nothing".
            Answer("OK", "nothing");
            UserCheck(main, "Music", true);
            Click(Field<Button>(main, "buttonBackupNext"));
            WaitPage(main, PAGE_REVIEW);
            // The scenario goes back once and checks Documents again, so the review labels reflect
            // that second selection.
            Click(Field<Button>(main, "buttonConfirmPrev"));
            WaitPage(main, PAGE_PC);
            UserCheck(main, "Documents", true);
            Click(Field<Button>(main, "buttonBackupNext"));
            WaitPage(main, PAGE_REVIEW);
            Say("review", Ui(() => string.Join("|", new[] { "label8", "label9", "label22" }.Select(l => Field<Label>(main, l).Text))));

            Click(Field<Button>(main, "buttonConfirmNext"));
            WaitPage(main, PAGE_PROGRESS);
            Until(() => Field<Label>(main, "labelFile").Text.EndsWith("big.bin"), "big.bin named");
            Until(() => Field<ProgressBar>(main, "progressBarFile").Value > 0, "big.bin started");
            // The handler is called directly on the UI thread while big.bin is being fetched.
            // After one second the shown file name is printed as pausedAt.
            Ui(() => Call(main, "pictureBox10_Click", null, EventArgs.Empty));
            Thread.Sleep(1000);
            Say("pausedAt", Ui(() => Field<Label>(main, "labelFile").Text));
            Click(() => main.Close());
            // Closing the window must ask first; Cancel is pressed, and open prints whether the
            // form survived.
            Answer("Cancel", "close");
            Say("open", Ui(() => main.Visible && !main.IsDisposed));
            Ui(() => Call(main, "pictureBox10_Click", null, EventArgs.Empty));

            Until(() => Field<Panel>(main, "panelWebError").Visible, "retry panel");
            Thread.Sleep(2500);
            // After 2.5 s of the retry panel, the private cntdn counter is printed.
            Say("countdown", Ui(() => Field<int>(main, "cntdn")));
            // Retry is forced twice, each time after the error panel has shown, before the report
            // page is awaited.
            Click(() => Call(main, "linkLabelRetryNow_LinkClicked", null, null));
            Until(() => Field<Panel>(main, "panelWebError").Visible, "second retry panel");
            Click(() => Call(main, "linkLabelRetryNow_LinkClicked", null, null));
            WaitPage(main, PAGE_REPORT);
            Say("success", Field<long>(main, "successCount"));
            Say("fail", Field<long>(main, "failCount"));
            Say("report", Ui(() => Field<Label>(main, "label14").Text + "|" + Field<Label>(main, "label15").Text));
            Click(Field<Button>(main, "buttonReportGo"));
            string restored = Field<string>(main, "localRestoreRoot");
            // The report button must leave Fail__*.log files in the restore folder within the 60 s
            // wait.
            Until(() => System.IO.Directory.GetFiles(restored, "Fail__*.log").Length > 0, "logs copied");
            Environment.Exit(0);
        }

        private static void integration()
        {
            Form main = Wait<MainForm>();
            WaitPage(main, PAGE_PC);
            Say("culture", EvriNia.Strings.WinFormString.Culture);
            Say("pcs", PcNames(main));
            Ui(() => Field<ComboBox>(main, "comboBoxPC").SelectedIndex = 1);
            UserCheck(main, "Photos", true);
            Click(Field<Button>(main, "buttonBackupNext"));
            WaitPage(main, PAGE_REVIEW);
            Click(Field<Button>(main, "buttonConfirmNext"));
            WaitPage(main, PAGE_REPORT);
            Say("success", Field<long>(main, "successCount"));
            Environment.Exit(0);
        }

        private static void integration_504()
        {
            Form main = Wait<MainForm>();
            WaitPage(main, PAGE_PC);
            Say("token", Program.clientProfile.token);
            Environment.Exit(0);
        }

        private static void integration_fail()
        {
            Wait<MainForm>();
            // The message box that appears once MainForm is up is answered with OK, and no Exit
            // follows.
            Answer("OK");
        }

        private static void integration_wait()
        {
            Form main = Wait<MainForm>();
            Thread.Sleep(3000);
            // After 3 s the current page index is printed, whatever page it is, before
            // buttonWaitNext is clicked.
            Say("page", Ui(() => Field<TabControl>(main, "wizardPages1").SelectedIndex));
            Click(Field<Button>(main, "buttonWaitNext"));
        }

        // ---- what the user does and sees ----

        private static void Fill(Form login, string id, string pwd, string home, string language)
        {
            // All four fields are set in one UI call, so the form never sees them half filled.
            Ui(() =>
            {
                Field<TextBox>(login, "textId").Text = id;
                Field<TextBox>(login, "textPwd").Text = pwd;
                Field<TextBox>(login, "textBoxHome").Text = home;
                Field<ComboBox>(login, "comboBox1").Text = language;
            });
        }

        /// <summary>Checks or clears a node as a mouse click does.</summary>
        private static void UserCheck(Form main, string text, bool check)
        {
            Ui(() =>
            {
                TreeView tree = Field<TreeView>(main, "treeView1");
                // First throws when no node has that text. Ui does not catch this, so the scenario
                // fails with exit code 3.
                TreeNode node = All(tree.Nodes).First(n => n.Text == text);
                node.Checked = check;
                // Setting Checked in code reports TreeViewAction.Unknown to AfterCheck, so the
                // handler is called again with ByMouse to take its user-click path.
                Call(main, "treeView1_AfterCheck", tree, new TreeViewEventArgs(node, TreeViewAction.ByMouse));
            });
        }

        private static string PcNames(Form main)
        {
            return Ui(() =>
            {
                ComboBox combo = Field<ComboBox>(main, "comboBoxPC");
                // GetItemText gives each PC the text the combo box shows for it.
                return string.Join(",", combo.Items.Cast<object>().Select(combo.GetItemText));
            });
        }

        private static string Tree(TreeNodeCollection nodes)
        {
            // The tree is flattened to text. For example, node A with children B and C, followed
            // by D, gives "A(B C) D".
            return string.Join(" ", nodes.Cast<TreeNode>().Select(n => n.Text + (n.Nodes.Count > 0 ? "(" + Tree(n.Nodes) + ")" : "")));
        }

        private static string Checked(TreeView tree)
        {
            return Ui(() => string.Join(",", All(tree.Nodes).Where(n => n.Checked).Select(n => n.Text)));
        }

        private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            // The walk is depth first, and each parent comes before its children.
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
        }

        private static void WaitPage(Form main, int page)
        {
            Until(() => Field<TabControl>(main, "wizardPages1").SelectedIndex == page, "page " + page);
        }

        /// <summary>Waits for a message box, says its message under the key and presses the named button.</summary>
        private static void Answer(string button, string key = "message")
        {
            Form box = null;
            // The assignment inside the lambda keeps the found dialog in box. Its text is read
            // from the dialog's private msgbox_text field.
            Until(() => (box = Forms().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"))) != null, "message box");
            Say(key, Ui(() => (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box)));
            // The button is pressed through BeginInvoke, because pressing it ends the dialog's own
            // loop and this thread must not wait on that.
            Click(Ui(() => box.Controls.OfType<Button>().First(b => b.Text == button)));
            // The handle goes once the dialog's own message loop has ended.
            Until(() => !box.IsHandleCreated, "message box closed");
        }

        // ---- plumbing ----

        private static void Say(string key, object value)
        {
            Console.WriteLine(key + "=" + value);
            // The flush sends each line out at once, so a following Environment.Exit or a hang
            // loses nothing already said.
            Console.Out.Flush();
        }

        private static Form[] Forms()
        {
            return Application.OpenForms.Cast<Form>().ToArray();
        }

        private static Form Wait<T>() where T : Form
        {
            Form found = null;
            // Only a form whose handle exists counts, because Invoke needs a handle.
            Until(() => (found = Forms().OfType<T>().FirstOrDefault(f => f.IsHandleCreated)) != null, typeof(T).Name);
            return found;
        }

        private static void Until(Func<bool> condition, string what)
        {
            string last = "";
            // The condition is polled every 100 ms for up to 60 s. InvalidOperationException, such
            // as "no window yet", counts as not yet, and its message is kept for the report.
            for (DateTime end = DateTime.Now.AddSeconds(60); DateTime.Now < end; Thread.Sleep(100))
            {
                try
                {
                    if (Ui(condition))
                    {
                        return;
                    }
                }
                catch (InvalidOperationException e)
                {
                    last = e.Message;
                }
            }
            // The timeout line names each open form with + when it has a handle and - when not,
            // e.g. "timeout page 5  MainForm+".
            Say("timeout", what + " " + last + " " + string.Join(",", Forms().Select(f => f.GetType().Name + (f.IsHandleCreated ? "+" : "-"))));
            Environment.Exit(4);
        }

        private static T Ui<T>(Func<T> read)
        {
            // Any form with a handle serves, since Invoke runs the delegate on the thread that
            // owns that handle and blocks until it returns.
            Form host = Forms().FirstOrDefault(f => f.IsHandleCreated);
            if (host == null)
            {
                throw new InvalidOperationException("no window yet");
            }
            return (T)host.Invoke(read);
        }

        private static void Ui(Action action)
        {
            Ui<object>(() => { action(); return null; });
        }

        /// <summary>Acts without waiting, as a click does, so a message box it opens can be answered.</summary>
        private static void Click(Action action)
        {
            // BeginInvoke returns at once, and the action runs later on the UI thread.
            Forms().First(f => f.IsHandleCreated).BeginInvoke(action);
        }

        private static void Click(Button button)
        {
            Click(() => button.PerformClick());
        }

        private static T Field<T>(object target, string name)
        {
            // Only private instance fields are found. The cast must match the field type exactly
            // for value types, so successCount is read as long.
            return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        private static void Call(object target, string method, params object[] args)
        {
            // Exceptions from the handler arrive wrapped in a TargetInvocationException.
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }
    }
}
