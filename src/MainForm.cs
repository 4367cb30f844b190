/*
 * Runs a restore wizard that logs in to a cloud storage service, lets the user pick a backed-up
 * computer and one folder from its tree, then a local fixed drive, and downloads that folder under
 * drive\computer-name. Startup reads the profile from registry and WMI on a separate thread, then
 * initWaiting on the UI thread requests a token, lists the backed-up computers and opens the
 * matching page of wizardPages1, whose tab indexes are the PAGE_ constants. A worker thread walks
 * the chosen folder with downloadFolder and fetches each file through downloadFile. downloadFile
 * blocks on downloadSignal until Completed, a resume click or the retry countdown releases it.
 * State passes between these steps through instance fields, DownloadSettings and
 * Program.clientProfile, and control changes from the worker and transfer threads go through
 * Invoke-based helpers. The report page shows success and failure counts and copies the log files
 * next to the restored data.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Net;

using WebStorage;
using WebStorage.OmniStore.CloudApi;
using EvriNia.Win32;
using EvriNia.L;
using EvriNia.Strings;
using EvriNia.UserControl;
using WebStorage.Utility;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using log4net;
using EvriNia.GoogleAnalytics;
using System.Diagnostics;

namespace EvriNia
{
    /// <summary>
    /// The form carries its designer code as well: InitializeComponent and the control fields sit
    /// at the end. Navigation happens by code selecting tab indexes of wizardPages1.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// log gets culture errors, profile debug lines and retry traces. aLog and eLog are not
        /// readonly because gotoProgressPage fetches them again once the report file paths are set.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("MainForm");
        private static log4net.ILog aLog = log4net.LogManager.GetLogger("AccessLog");
        private static log4net.ILog eLog = log4net.LogManager.GetLogger("ErrLog");
        /// <summary>
        /// Hands control between the download worker and the WebClient callbacks or UI handlers.
        /// Each Set releases one WaitOne and resets itself. A Set with no thread waiting stays in
        /// effect until the next WaitOne, which then returns at once.
        /// </summary>
        private static AutoResetEvent downloadSignal = new AutoResetEvent(false);

        /// <summary>
        /// Parameterless delegate so ThreadAsyncCall can queue initWaiting onto the UI thread with
        /// BeginInvoke.
        /// </summary>
        private delegate void CheckStatus();

        public MainForm()
        {          
            // args is filled by its field initializer, which runs before this body.
            // GetCommandLineArgs puts the program path first, so a length of 1 means no arguments.
            // Only in that case are the saved language and, later, the saved profile used.
            if (args.Length <= 1){
                string culture = RegistryHandler.getString("UserLanguage");
                // An unknown culture name makes CultureInfo throw. The error is logged and the
                // default culture stays.
                try
                {
                    if (!String.IsNullOrEmpty(culture))
                    {
                        Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(culture);
                        // WinFormString takes its own culture, so the localized texts set in
                        // MainForm_Load follow the saved language too.
                        WinFormString.Culture = new System.Globalization.CultureInfo(culture);
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex.Message);
                }
            }
            
            InitializeComponent();
            // Built once here and reused by ThreadAsyncCall.
            chkstat = new CheckStatus(initWaiting);
            TopMost = true;
        }

        private CheckStatus chkstat;
        /// <summary>
        /// Raised by Completed for local IO errors so downloadFolder calls downloadFile again for
        /// the same item. It is cleared on success and after each file's retry loop.
        /// </summary>
        private bool isNeedToRetry = false;
        /// <summary>
        /// Machine id from WMI. It is the key used to read the saved user id, password and last
        /// token from the registry.
        /// </summary>
        private String pcid;

        // Asynchronouse call to get timestamp and acl
        private void ThreadAsyncCall()
        {
            pcid = WmiHandler.GetPcId();
            // Without arguments the profile comes from the registry and settings. With arguments
            // it is left untouched here.
            if (args.Length <= 1){
                Program.clientProfile.asusid   = RegistryHandler.GetUid(pcid);
                Program.clientProfile.password = RegistryHandler.GetPwd(pcid);
                // Kept for initWaiting, which uses it as the token when the gateway answers 504.
                Program.clientProfile.lastToken = RegistryHandler.GetLTINFO(pcid, Program.clientProfile.asusid);
                Program.clientProfile.isPrivate = EvriNia.Properties.Settings.Default.isPrivate;

                var sergateway = RegistryHandler.getString("serviceGatewayURL");
                // A gateway saved with plain http is moved to https, keeping the rest of the
                // value.
                if (sergateway.StartsWith(HTTP))
                {
                    sergateway = HTTPS + sergateway.Substring(HTTP.Length);
                }
                Program.clientProfile.servicegateway = sergateway;
            }
            try
            { 
                // Queues initWaiting on the UI thread and returns, so this thread ends right away.
                this.BeginInvoke(chkstat);
            }
            catch (InvalidOperationException)
            {
                //if the form close before thread function execute
            }
        }


        /// <summary>
        /// Tab indexes of wizardPages1, matching the order in which InitializeComponent adds the
        /// pages. The user page, added last at index 7, has no constant.
        /// </summary>
        private const int PAGE_WAIT = 0;
        private const int PAGE_NONE = 1;
        private const int PAGE_PC = 2;
        private const int PAGE_DRIVE = 3;
        private const int PAGE_REVIEW = 4;
        private const int PAGE_PROGRESS = 5;
        private const int PAGE_REPORT = 6;

        /// <summary>
        /// Type filter that getFolderItemList passes to BrowseFolder. downloadFolderTree and
        /// downloadFolder pass null instead.
        /// </summary>
        private const String FOLDER = "FOLDER"; // type
        private const String HTTP = "http://";
        private const String HTTPS = "https://";
        private const Int32 KB = 1024;
        /// <summary>
        /// Equals 1024 × 1024. It is used to show byte counts as megabytes with two decimals, e.g.
        /// 5242880 bytes shows as 5.00.
        /// </summary>
        private const Int32 MB = 1048576;
        /// <summary>
        /// Cap on the lines kept in the progress list. Once it is passed, listAdd drops the oldest
        /// line.
        /// </summary>
        private const Int32 MAXLIST = 150;
        /// <summary>
        /// Start of the retry countdown. timerRetry ticks every 1000 ms, so about 60 seconds pass
        /// before the retry fires on its own.
        /// </summary>
        private const Int32 CNTDN = 60;

        /// <summary>
        /// Any argument beyond the program path skips the saved language, the registry profile and
        /// the login. It also enables the page-jump keys and the retry-panel clicks on the file bar
        /// and label.
        /// </summary>
        private String[] args = Environment.GetCommandLineArgs();

        /// <summary>
        /// Reports the restore's start, the no-data case and completion through Fetch.
        /// </summary>
        private GifImage google = new GifImage();// Google Analytics

        private void MainForm_Load(object sender, EventArgs e)
        {
            google.Fetch("Restore Begins", "/Restore/Begin/");

            // KeyPreview lets MainForm_KeyDown see digit keys before the focused control does.
            if (args.Length > 1){
                KeyPreview= true;
            }
        
            // Localized texts replace the designer placeholders. The culture chosen in the
            // constructor already applies here.
            this.Text = WinFormString.restore_setting_window;
            labelWait.Text = WinFormString.restore_searching;         
            buttonWaitNext.Text = WinFormString.Button_Cancel;

            label7.Text = WinFormString.restore_searching_none;//Unable to connect to the cloud...
            label6.Text = WinFormString.restore_start_backup;//If you want to backup...
            buttonNoBackupClose.Text = WinFormString.Button_Finish;

            label1.Text = WinFormString.restore_12;
            buttonBackupNext.Text = WinFormString.Button_Next;

            label3.Text = WinFormString.restore_07;
            buttonDriveNext.Text = WinFormString.Button_Next;
            buttonDrivePrev.Text = WinFormString.Button_Back;

            label2.Text = WinFormString.restore_10;
            label10.Text = WinFormString.restore_review_backup_pc;
            label11.Text = WinFormString.restore_review_path;
            label12.Text = WinFormString.restore_reminder;
            buttonConfirmNext.Text = WinFormString.restore_start;
            buttonConfirmPrev.Text = WinFormString.Button_Back;
                            
            labelFile.Text = WinFormString.restore_in_processing;
            
            labelRetry.Text = WinFormString.restore_network_error;
            linkLabelRetryNow.Text = WinFormString.restore_network_trynow;
            button1.Text = WinFormString.Button_Cancel;

            label13.Text = WinFormString.restore_finish_window;
            label14.Text = WinFormString.restore_succeed;
            label15.Text = WinFormString.restore_failed;
            label16.Text = WinFormString.restore_finish_backup_reminder;
            buttonReportGo.Text = WinFormString.restore_report;
            TopMost = false;
            // Registry and WMI reads run off the UI thread. The thread then hands control back to
            // initWaiting through BeginInvoke, which needs the window handle that Load has.
            new Thread(new ThreadStart(ThreadAsyncCall)).Start();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing from the progress page needs OK in the cancel prompt. Any other answer keeps
            // the form open and the download running.
            if (wizardPages1.SelectedIndex == PAGE_PROGRESS)
            {
                if (DialogResult.OK != MessageBox.Show(EvriNia.Strings.WinFormString.restore_cancel_alert, EvriNia.Strings.WinFormString.restore_setting_window, MessageBoxButtons.OKCancel))
                {
                    e.Cancel = true;
                    return;
                }
            }
            else if (wizardPages1.SelectedIndex == PAGE_REPORT)
            {
                // On the report page the list and fail logs are copied into the restore folder.
                // File.Copy throws when the destination already exists; that error and any other
                // copy error are swallowed, and closing goes on.
                try
                {
                    File.Copy(Program.ListLogPath, localRestoreRoot + Path.DirectorySeparatorChar + "List" + Program.NOW + ".log");
                    File.Copy(Program.FailLogPath, localRestoreRoot + Path.DirectorySeparatorChar + "Fail" + Program.NOW + ".log");
                }
                catch
                {
                }
            }           
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Environment.Exit ends the process even while a started thread, which is a foreground
            // thread by default, is still running.
            Environment.Exit(Environment.ExitCode);
        }

        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // Digits 1 to 7 jump straight to pages 0 to 6. KeyPreview, set only for a run with
            // arguments, routes these keys here.
            if (e.KeyCode == Keys.D1)
            {
                wizardPages1.SelectedIndex = PAGE_WAIT;
            }
            if (e.KeyCode == Keys.D2)
            {
                wizardPages1.SelectedIndex = PAGE_NONE;
            }
            if (e.KeyCode == Keys.D3)
            {
                wizardPages1.SelectedIndex = PAGE_PC;
            }
            if (e.KeyCode == Keys.D4)
            {
                wizardPages1.SelectedIndex = PAGE_DRIVE;
            }
            if (e.KeyCode == Keys.D5)
            {
                wizardPages1.SelectedIndex = PAGE_REVIEW;
            }
            if (e.KeyCode == Keys.D6)
            {
                wizardPages1.SelectedIndex = PAGE_PROGRESS;
            }
            if (e.KeyCode == Keys.D7)
            {
                wizardPages1.SelectedIndex = PAGE_REPORT;
            }
        }

        /// <summary>
        /// Runs on the UI thread once ThreadAsyncCall has loaded the profile. Without arguments it
        /// logs in first: a login failure shows a message and closes the form, and an empty gateway
        /// leaves the wait page showing. It then lists the backed-up computers and picks the next
        /// page from how many there are.
        /// </summary>
        private void initWaiting()
        {
            XmlDocument xdoc;
            XmlElement root;
            String status;
            // Get Profile from StartParam, Registry or Setting
            if (args.Length <= 1)
            {
                if (!string.IsNullOrEmpty(Program.clientProfile.servicegateway))
                {
                    xdoc = ApiProxy.requestToken(Program.clientProfile);
                    if (xdoc != null)
                    {
                        root = xdoc.DocumentElement;
                        status = root.SelectSingleNode("status").InnerText;
                        if (status == "0"){
                            Program.clientProfile.token = root.SelectSingleNode("token").InnerText;
                            Program.clientProfile.inforelay = HTTPS + root.SelectSingleNode("inforelay").InnerText;
                            Program.clientProfile.webrelay = HTTPS + root.SelectSingleNode("webrelay").InnerText;
                        }
                        else if (status == "504"){
                            // The reply on this path carries no token. Once this second call
                            // returns "0", lastToken from the registry becomes the token.
                            xdoc = ApiProxy.requestTokenToken(Program.clientProfile);
                            if (xdoc != null)
                            {
                                root = xdoc.DocumentElement;
                                status = root.SelectSingleNode("status").InnerText;
                                if (status == "0")
                                {
                                    Program.clientProfile.inforelay = HTTPS + root.SelectSingleNode("inforelay").InnerText;
                                    Program.clientProfile.webrelay = HTTPS + root.SelectSingleNode("webrelay").InnerText;
                                    Program.clientProfile.token = Program.clientProfile.lastToken;
                                }
                                else
                                {
                                    MessageBox.Show("Login Fail!!(" + status + ")");
                                    this.Close();
                                    return;
                                }
                            }
                            else
                            {
                                MessageBox.Show("Login Fail!!(null)");
                                this.Close();
                                return;
                            }
                        }
                        else{
                            MessageBox.Show("Login Fail!!(" + status + ")");
                            this.Close();
                            return;
                        }
                    }
                    else{
                        MessageBox.Show("Login Fail!!(null)");
                        this.Close();
                        return;
                    }
                }
                else{ // !string.IsNullOrEmpty(servicegateway)
                    // With no gateway saved, nothing is requested and the wait page stays up until
                    // Cancel.
                    return;
                }
            }
            log.Debug("Servicegateway =" + Program.clientProfile.servicegateway);
            // The token itself stays out of the log; only whether it is set is written.
            log.Debug("token =" + (String.IsNullOrEmpty(Program.clientProfile.token) ? "(empty)" : "(set)"));
            log.Debug("inforelay =" + Program.clientProfile.inforelay);
            log.Debug("webrelay =" + Program.clientProfile.webrelay);

            // uHome from settings names the folder whose subfolders are listed as the backed-up
            // computers. When it is empty, the fixed id "-3" is used.
            String rootFolderId = Properties.Settings.Default.uHome;
            if (String.IsNullOrEmpty(rootFolderId))
            {
                rootFolderId = "-3";
            }
            this.PClist = getBackupPCList(rootFolderId);
            if (this.PClist == null)
            { // no-device or failed to getBackupPCList
                return;
            }
            // Zero computers opens the no-backup page. With one computer it is preselected, so
            // gotoGetBackupPage can build its tree at once. With two or more, cloudBackupPC is
            // left as it is, and a choice in the combo box rebuilds the tree.
            switch (PClist.Count)
            {
                case 0: // restore none 
                    google.Fetch("Restore None", "/Restore/None/");
                    wizardPages1.SelectTab(PAGE_NONE);
                    break;
                case 1: // restore 1 PC
                    DownloadSettings.cloudBackupPC = this.PClist[0];
                    gotoGetBackupPage();
                    break;
                default: // restore 2+ PCs
                    gotoGetBackupPage();
                    break;
            }
        }

        /// <summary>
        /// Cancel on the wait page ends the application without a prompt.
        /// </summary>
        private void buttonWaitNext_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void buttonNoBackupClose_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Computers found by getBackupPCList. It holds those with at least one subfolder, plus
        /// those whose subfolder browse got no usable reply.
        /// </summary>
        private List<FolderItem> PClist;

        /// <summary>
        /// Lists the folders under fid as computers and browses each one for its subfolders. A
        /// computer with no subfolders is dropped, and a failed sub-browse keeps the computer
        /// without subs. A failed root browse gives null. Example: root holds A with two subfolders
        /// and B with none, so the result is [A] with A.subs set.
        /// </summary>
        private List<FolderItem> getBackupPCList(String fid)
        {
            List<FolderItem> removelist = new List<FolderItem>();

            List<FolderItem> fList = getFolderItemList(fid);
            if (fList != null)
            {
                List<FolderItem> subList;
                foreach (FolderItem fi in fList)
                {
                    subList = getFolderItemList(fi.id);
                    if (subList != null)
                    { // get subfolder list
                        if (subList.Count == 0)
                        {// should be excluded
                            removelist.Add(fi);
                        }
                        else
                        {   // link to root folderItem
                            fi.subs = subList;
                        }
                    }
                }
                // Removal happens after the loop because changing fList while foreach walks it
                // throws InvalidOperationException.
                foreach (FolderItem fi in removelist)
                {
                    fList.Remove(fi);
                }
            }

            return fList;
        }

        /// <summary>
        /// Returns null for no reply or a status other than "0". A "0" reply with no folder nodes
        /// gives an empty list, and getBackupPCList treats the two cases differently.
        /// </summary>
        private List<FolderItem> getFolderItemList(String fid)
        {
            List<FolderItem> fioList = null;
            XmlDocument xdoc = ApiProxy.BrowseFolder(fid, FOLDER, Program.clientProfile);
            if (xdoc != null)
            {
                XmlElement root = xdoc.DocumentElement;

                String status = root.SelectSingleNode("status").InnerText;
                if (status == "0")
                {
                    fioList = new List<FolderItem>();

                    XmlNodeList xnl = root.SelectNodes("folder");
                    foreach (XmlNode xn in xnl)
                    {
                        fioList.Add(new FolderItem(xn.SelectSingleNode("id").InnerText, xn.SelectSingleNode("rawfoldername").InnerText, xn.SelectSingleNode("treesize").InnerText));
                    }
                }
            }

            return fioList;
        }

        private void gotoGetBackupPage()
        {
            // The tree is built anew, so the next Next looks the checked root up again.
            isShow = false;
            IsGetRoot = false;
            treeView1.Nodes.Clear();
            if (DownloadSettings.cloudBackupPC != null)
            {
                // treeKey never changes, so this passes the "0" that marks the top call of
                // downloadFolderTree.
                downloadFolderTree(DownloadSettings.cloudBackupPC.id, treeKey.ToString());
            }
            initBackupToList();
            wizardPages1.SelectTab(PAGE_PC);
        }


        /// <summary>
        /// Binds anonymous Text/Value pairs. With DisplayMember and ValueMember set by name,
        /// SelectedValue returns the folder id string that the Next and combo handlers cast.
        /// </summary>
        private void initBackupToList()
        {
            comboBoxPC.DisplayMember = "Text";
            comboBoxPC.ValueMember = "Value";
            ArrayList pcItems = new ArrayList();
            foreach (var fi in PClist)
            {
                pcItems.Add(new { Text = fi.disp, Value = fi.id });
            }
            comboBoxPC.DataSource = pcItems;
        }

        /// <summary>
        /// Moves on only when at least one tree node is checked. The checked root found by
        /// ShowCheckFolder fills GetRootID and GetRootName, which DownloadTask uses. The computer
        /// is taken from the combo box again on each click.
        /// </summary>
        private void buttonBackupNext_Click(object sender, EventArgs e)
        {
            // Both are cleared here because CollectCheckedNodes only adds.
            CheckFolderList.Clear();
            checkedCount = 0;//歸零
            CollectCheckedNodes(treeView1.Nodes);
            // The root is looked up only while isShow is false. isShow is cleared again when
            // nothing was checked, and when the computer page is shown again.
            if (!isShow)
            {
                ShowCheckFolder("", treeView1.Nodes);
                isShow = true;
            }
            String selectedPcId = (String)comboBoxPC.SelectedValue;
            foreach (FolderItem fi in PClist)
            {
                if (fi.id == selectedPcId)
                {
                    DownloadSettings.cloudBackupPC = fi;
                    break;
                }
            }
            // checkedCount covers the root and all its checked descendants, e.g. 3 for a folder
            // with two subfolders. Only whether it is zero matters.
            if (checkedCount > 0)
            { 
                doChoosenPC();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(EvriNia.Strings.WinFormString.msg_restore_select_item);
                isShow = false;
            }
        }

        /// <summary>
        /// Skips the drive page when there is exactly one fixed drive. With none or several, the
        /// drive page opens; with none its list is empty.
        /// </summary>
        private void doChoosenPC()
        {
            ArrayList drives = new ArrayList();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.DriveType == DriveType.Fixed)
                {
                    drives.Add(drive.Name);
                }
            }
            if (drives.Count == 1)
            {
                DownloadSettings.driveNew = (String)drives[0];
                doChoosenDrive();
            }
            else
            {
                gotoGetDrivePage();
            }
        }

        private void gotoGetDrivePage()
        {
            initDriveToList();
            wizardPages1.SelectTab(PAGE_DRIVE);
        }

        /// <summary>
        /// Fills DriveList with fixed-drive roots such as "C:\", used as both text and value.
        /// gotoConfirmPage reads its count to choose the Back target, and labelBackupPC shows the
        /// computer name with a trailing backslash.
        /// </summary>
        private void initDriveToList()
        {
            labelBackupPC.Text = DownloadSettings.cloudBackupPC.disp + "\\";
                
            comboLocalDrives.DisplayMember = "Text";
            comboLocalDrives.ValueMember = "Value";

            DriveList = new ArrayList();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.DriveType == DriveType.Fixed)
                {
                    DriveList.Add(new { Text = drive.Name, Value = drive.Name });
                }
            }
            comboLocalDrives.DataSource = DriveList;
        }

        private ArrayList DriveList;

        private void buttonDriveNext_Click(object sender, EventArgs e)
        {
            // SelectedValue is the drive root string, which is later joined with the computer
            // name.
            DownloadSettings.driveNew = (String)comboLocalDrives.SelectedValue;
            doChoosenDrive();
        }

        /// <summary>
        /// isShow guards the root lookup in the Next handler. IsGetRoot stops ShowCheckFolder once
        /// a root is found. GetRootID and GetRootName hold the folder id and name that DownloadTask
        /// restores.
        /// </summary>
        private bool isShow = false;
        private bool IsGetRoot = false;
        private String GetRootID = "";
        private String GetRootName = "";
        /// <summary>
        /// Walks the tree in order and takes the first checked node as the restore root. Its name
        /// plus "\..." is shown on the drive and review pages, e.g. "Documents\...". The check
        /// handler keeps at most one checked subtree, so that node is the top of the subtree.
        /// Children are visited only while no root has been found.
        /// </summary>
        private void ShowCheckFolder(String parentPath, TreeNodeCollection Nodes)
        {
            foreach (TreeNode node in Nodes)
            {                
                String newPath = node.Text + "\\...";
                if (node.Checked)
                {
                    IsGetRoot = true;
                    label22.Text = newPath;
                    label23.Text = newPath;
                    GetRootID = node.Name;
                    GetRootName = node.Text;                    
                }
                if (node.Nodes.Count > 0)
                {
                    if (!IsGetRoot)
                    {
                        ShowCheckFolder(newPath, node.Nodes);                        
                    }
                }               
            }
        }

        /// <summary>
        /// Back from the drive page rebuilds the tree, so the earlier check is gone and must be
        /// made again.
        /// </summary>
        private void buttonDrivePrev_Click(object sender, EventArgs e)
        {
            gotoGetBackupPage();
        }

        private void doChoosenDrive()
        {
            gotoConfirmPage();            
        }

        private void gotoGetUserPage()
        {
            initUserDisplay();
            wizardPages1.SelectTab(PAGE_REVIEW);
        }

        /// <summary>
        /// Lists the cloud user folders from DownloadSettings.userOrg and shows this machine's
        /// Documents folder path.
        /// </summary>
        private void initUserDisplay()
        {
            foreach (FolderItem fi in DownloadSettings.userOrg)
            {
                listBoxCloudUs.Items.Add(fi.disp);
            }
            labelLocalUs.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        private void buttonUserNext_Click(object sender, EventArgs e)
        {
            gotoProgressPage();
        }

        /// <summary>
        /// Drive root joined with the computer name, e.g. "D:\" and "Office" give "D:\Office". It
        /// is also where the logs are copied and the folder opened at the end.
        /// </summary>
        private String localRestoreRoot;

        /// <summary>
        /// Fixes the restore root and the report paths, then starts DownloadTask on a new thread
        /// and shows the progress page. The report names carry a timestamp in the form yyyy-MM-dd
        /// HHmmss, so each run writes new files.
        /// </summary>
        private void gotoProgressPage()
        {
            localRestoreRoot = Path.Combine(DownloadSettings.driveNew, DownloadSettings.cloudBackupPC.disp);
            string newTime = string.Format("{0:yyyy-MM-dd HHmmss}", DateTime.Now);
            GlobalContext.Properties["FailLogPath"] = localRestoreRoot + Path.DirectorySeparatorChar + "Fail Report - " + newTime + ".txt";
            GlobalContext.Properties["ListLogPath"] = localRestoreRoot + Path.DirectorySeparatorChar + "Report - " + newTime + ".txt";
            eLog = LogManager.GetLogger("ErrLog");
            aLog = LogManager.GetLogger("AccessLog");

            // The worker starts before the page switch. Its UI updates go through Invoke, so they
            // wait until this handler returns.
            new Thread(new ThreadStart(DownloadTask)).Start();

            wizardPages1.SelectTab(PAGE_PROGRESS);
        }

        // main funtion
        private void DownloadTask()
        {
            // Both checks must hold: the computer name may not lead out of the drive, and the root
            // name may not lead out of the restore root. A root name of ".." resolves to the drive
            // itself and is refused. An empty name is refused too, because destRoot then equals
            // localRestoreRoot.
            String destRoot = Path.Combine(localRestoreRoot, GetRootName);
            if (IsInsideFolder(DownloadSettings.driveNew, localRestoreRoot) && IsInsideFolder(localRestoreRoot, destRoot))
            {
                downloadFolder(GetRootID, destRoot);
            }
            else
            {
                eLog.Error("Invalid folder name: " + GetRootName);
            }

            // Runs on either branch, so a refused name still ends on the report page, with no
            // files counted.
            doProcessed();
        }


        /// <summary>
        /// True only when path resolves strictly below baseFolder. The base gets one trailing
        /// separator, so "D:\Office2" is not inside "D:\Office", and a folder is not inside itself.
        /// A drive root such as "D:\" stays "D:\". The comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(String baseFolder, String path)
        {
            String basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            String fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Never assigned again, so its text is always "0".
        /// </summary>
        private int treeKey = 0;
        /// <summary>
        /// Filled by CollectCheckedNodes, which also adds each checked node's id to
        /// CheckFolderList.
        /// </summary>
        private int checkedCount = 0;
        private String rootIDString;
        private List<String> CheckFolderList = new List<string>();

        /// <summary>
        /// Fills treeView1 from the cloud folder tree, skipping folders flagged isorigdeleted. Node
        /// Name holds the folder id, which the Find below and GetRootID rely on. rootKey "0" marks
        /// the top call, whose folders become root nodes. Deeper calls find their parent node by id
        /// anywhere in the tree. A folder whose browse gets no reply is left without children; every
        /// other call ends by clearing all checks.
        /// </summary>
        public void downloadFolderTree(String sourceFolderId, String rootKey)
        {
            Cursor.Current = Cursors.WaitCursor;
            XmlDocument xdoc = ApiProxy.BrowseFolder(sourceFolderId, null, Program.clientProfile);
            if (xdoc == null)
            {
                Cursor.Current = Cursors.Default;
                return;
            }
            XmlElement root = xdoc.DocumentElement;

            XmlNodeList xnl = root.SelectNodes("folder");

            // i numbers the folders kept at this level from 1, and each child call gets rootKey
            // plus i, e.g. "0" gives "01", "02". Only the top call ever equals "0".
            int i = 0;
            foreach (XmlNode xn in xnl)
            {
                // Folders flagged deleted are skipped and do not advance i.
                if ("1" != xn.SelectSingleNode("isorigdeleted").InnerText)
                {
                    i++;
                    string newFId = xn.SelectSingleNode("id").InnerText;
                    string newFName = xn.SelectSingleNode("rawfoldername").InnerText;
                    if (rootKey == "0")
                    {
                        // The key is the folder id, so Find can locate this node in the deeper
                        // calls.
                        treeView1.Nodes.Add(newFId, newFName);
                        downloadFolderTree(newFId, rootKey + i.ToString());
                    }
                    else
                    {
                        // The parent is looked up by id over the whole tree each time. When no
                        // node has that id, the folder and its subtree are left out.
                        TreeNode[] tNode = treeView1.Nodes.Find(sourceFolderId, true);
                        if (tNode.Length > 0)
                        {
                            // The child is added through SelectedNode, so building the tree also
                            // moves the selection and focus.
                            treeView1.SelectedNode = tNode[0];
                            treeView1.Focus();
                            treeView1.SelectedNode.Nodes.Add(newFId, newFName);
                            downloadFolderTree(newFId, rootKey + i.ToString());
                        }
                    }
                }
            }
            // Checks changed in code raise AfterCheck with action Unknown, which
            // treeView1_AfterCheck ignores.
            UncheckAllNodes(treeView1.Nodes);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Checks every node in nodes and all their descendants. The check handler calls it on the
        /// children of a node the user checked.
        /// </summary>
        public void CheckAllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = true;
                CheckChildren(node, true);
            }
        }

        public void UncheckAllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = false;
                CheckChildren(node, false);
            }
        }

        /// <summary>
        /// Depth first: each child's subtree is set before the child itself.
        /// </summary>
        private void CheckChildren(TreeNode rootNode, bool isChecked)
        {
            foreach (TreeNode node in rootNode.Nodes)
            {
                CheckChildren(node, isChecked);
                node.Checked = isChecked;
            }
        }

        /// <summary>
        /// Counts checked nodes into checkedCount and collects their ids. Callers clear both first.
        /// </summary>
        private void CollectCheckedNodes(TreeNodeCollection nodes)
        {
            // Pre-order walk that descends into every node, checked or not.
            foreach (TreeNode node in nodes)
            {
                if (node.Checked)
                {
                    checkedCount++;
                    CheckFolderList.Add(node.Name);                    
                }
                if (node.Nodes.Count > 0)
                {
                    CollectCheckedNodes(node.Nodes);
                }
            }
        }

        /// <summary>
        /// Checks each ancestor of node, up to a node with no parent.
        /// </summary>
        private void CheckParent(TreeNode node)
        {
            if (node.Parent != null)
            {
                node.Parent.Checked = true;
                CheckParent(node.Parent);
            }
        }

        /// <summary>
        /// Runs on the worker thread and recreates the cloud folder under destFolder. The files of
        /// this folder come first, one at a time, then each subfolder by recursion. A failed browse
        /// leaves the created folder empty and returns.
        /// </summary>
        public void downloadFolder(String sourceFolderId, String destFolder)
        {
            if (!Directory.Exists(destFolder))
            {
                Directory.CreateDirectory(destFolder);
                aLog.Info("Create Folder: " + destFolder);
            }
            XmlDocument xdoc = ApiProxy.BrowseFolder(sourceFolderId, null, Program.clientProfile);
            if (xdoc == null){
                return;
            }

            XmlElement root = xdoc.DocumentElement;
            XmlNodeList xnl_f = root.SelectNodes("file");            
            foreach (XmlNode xn in xnl_f)
            {
                // Files flagged deleted are skipped. Names that would resolve outside destFolder
                // count as failures and are logged.
                if ("1" != xn.SelectSingleNode("isorigdeleted").InnerText)
                {
                    string fileId = xn.SelectSingleNode("id").InnerText;
                    string filename = xn.SelectSingleNode("rawfilename").InnerText;
                    string fsize = xn.SelectSingleNode("size").InnerText;
                    string ftime = xn.SelectSingleNode("createdtime").InnerText;
                    String filePath = Path.Combine(destFolder, filename);
                    if (!IsInsideFolder(destFolder, filePath))
                    {
                        failCount++;
                        eLog.Error("Invalid file name: " + filename);
                        continue;
                    }
                    FileInfo fi = new FileInfo(filePath);
                    // Direct-download address built from the web relay, the session token, the
                    // resource SID and the file id. FileItem holds it together with the target
                    // FileInfo and the reported size and created time.
                    String fileUrl = Program.clientProfile.webrelay + "/webrelay/directdownload/" + Program.clientProfile.token + "/?dis=" + EvriNia.Properties.Resources.SID + "&fi=" + fileId;
                    fiNow = new FileItem(fileId,fi,fileUrl,fsize,ftime);
                    // An existing local file with the same time and length as the cloud copy
                    // counts as already restored, and its size still goes into the total bar. For
                    // any other existing file, the download goes to the name that getAutoRename
                    // returns.
                    if (fi.Exists)
                    {
                        if (fi.LastWriteTime == fiNow.time && fi.Length == fiNow.size)
                        {
                            totalBytes += fiNow.size;                        
                            ControlText(labelTotal, (Convert.ToDouble(totalBytes) / MB).ToString("0.00") + "/" + (Convert.ToDouble(DownloadSettings.cloudBackupPC.treesize) / MB).ToString("0.00") + " MB's");
                            // Percent of the computer's whole tree size, e.g. 50 MB done of 200 MB
                            // gives 25.
                            progressValue(progressBarTotal, (Int32)((totalBytes) * 100 / DownloadSettings.cloudBackupPC.treesize));
                            continue;
                        }
                        String rename = FileHandler.getAutoRename(fi);
                        fiNow.fileInfo = new FileInfo(rename);
                    }
                    
                    // downloadFile returns after one attempt. Completed raises isNeedToRetry for
                    // local IO errors, and the loop repeats with the same fiNow, under a new name
                    // if the target was locked.
                    downloadFile();
                    while (isNeedToRetry)
                    {
                        downloadFile();
                    }
                    isNeedToRetry = false;
                }
            }

            // Subfolders come after all files. Names leading outside destFolder are logged and
            // skipped without counting as failures.
            XmlNodeList xnl_fd = root.SelectNodes("folder");
            foreach (XmlNode xn in xnl_fd)
            {
                if ("1" != xn.SelectSingleNode("isorigdeleted").InnerText)
                {
                    string newFolderId = xn.SelectSingleNode("id").InnerText;
                    string newFolderName = xn.SelectSingleNode("rawfoldername").InnerText;
                    string newFolder = Path.Combine(destFolder, newFolderName);
                    if (!IsInsideFolder(destFolder, newFolder))
                    {
                        eLog.Error("Invalid folder name: " + newFolderName);
                        continue;
                    }
                    downloadFolder(newFolderId, newFolder);
                }            
            }
        }

        /// <summary>
        /// The current transfer, kept so the pause button can cancel it.
        /// </summary>
        private WebClient webClient;
        private Stopwatch sw = new Stopwatch();

        /// <summary>
        /// Starts one asynchronous transfer of fiNow and waits on downloadSignal. The WebClient
        /// is disposed only after the wait ends. A restart after a pause or network error recurses
        /// into a new WebClient.
        /// </summary>
        private void downloadFile()
        {
            ControlText(this.labelFile, fiNow.fileInfo.FullName);
            using (webClient = new WebClient())
            {
                // The session cookie from the profile goes with the request.
                webClient.Headers.Add("Cookie", Program.clientProfile.cookie);
                // Handlers are wired on each new WebClient. This worker thread has no UI
                // synchronization context, so the events run on other threads, which is why the
                // Invoke helpers are used.
                webClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(Completed);
                webClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(ProgressChanged);

                try
                {
                    Uri url = new Uri(fiNow.url);
                    sw.Start();
                    // fiNow goes in as the user state, so Completed gets the same item back in
                    // e.UserState.
                    webClient.DownloadFileAsync(url, fiNow.fileInfo.FullName, fiNow);// state is a object
                    listAdd(String.Format(WinFormString.restore_in_processing, fiNow.fileInfo.Name));
                    aLog.Info("Downloading File: " + fiNow.fileInfo.FullName);
                    // Blocks the worker until Completed, the resume click or the retry timer sets
                    // the signal.
                    downloadSignal.WaitOne();
                    // canceled is set by a pause or a network error. The file is then fetched
                    // again from the start by a nested call.
                    if (fiNow.canceled)
                    {
                        fiNow.canceled = false;
                        downloadFile();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Runs for each progress event. Only a changed percentage is sent to the UI, which keeps
        /// the Invoke calls few. totaltext keeps the full size in megabytes.
        /// </summary>
        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            try
            {
                if (progressBarFile.Value != e.ProgressPercentage)
                {
                    progressValue(progressBarFile, e.ProgressPercentage);
                }
                totaltext = (Convert.ToDouble(e.TotalBytesToReceive) / MB).ToString("0.00") + " Mb's";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Runs when a WebClient transfer ends. Success and a local error set downloadSignal. A
        /// pause or a network error flags a restart and waits for the user or the timer to release
        /// the worker.
        /// </summary>
        private void Completed(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                // The item's own size is added: progress events run on other threads and may
                // come after this one.
                FileItem fi = (FileItem)e.UserState;
                totalBytes += fi.size;
                ControlText(labelTotal, (Convert.ToDouble(totalBytes) / MB).ToString("0.00") + "/" + (Convert.ToDouble(DownloadSettings.cloudBackupPC.treesize) / MB).ToString("0.00") + " MB's");
                progressValue(progressBarTotal, (Int32)((totalBytes) * 100 / DownloadSettings.cloudBackupPC.treesize));
                // Refresh comes first so the FileInfo sees the finished file; the cloud created
                // time then becomes its last write time. downloadFolder's skip check compares that
                // time on a later run.
                fi.fileInfo.Refresh();
                fi.fileInfo.LastWriteTime = fi.time;
                successCount++;
                isNeedToRetry = false;
                log.Info("isNeedToRetry = " + isNeedToRetry.ToString());
                // Releases the worker only after the counters and the file time are set.
                downloadSignal.Set();
                sw.Reset();
            }
            else if (e.Cancelled)
            {
                log.Info("isNeedToRetry = " + isNeedToRetry.ToString());
                // After a pause the worker stays blocked. The resume click sets the signal, and
                // downloadFile restarts this file.
                fiNow.canceled = true;
            }
            else
            {
                // A socket error inside, directly or under an IOException, is a network error.
                if (e.Error.InnerException != null && !(e.Error.InnerException.GetBaseException() is System.Net.Sockets.SocketException))
                {
                    Exception inner = e.Error.InnerException;
                    // PathTooLongException is an IOException, so it is tested first. It counts as
                    // a failure and the file is not tried again.
                    if (inner is PathTooLongException)
                    {
                        failCount++;
                        eLog.Error("");
                    }
                    else if (inner is IOException)
                    {
                        // Every other IOException, whether disk full, access denied, locked or
                        // unknown, marks the file for another attempt. Only the locked case
                        // changes the target name.
                        isNeedToRetry = true;
                        log.Info(inner.GetType());
                        // The Win32 code taken from the exception chooses between the log lines
                        // and the rename.
                        Int64 win32 = FileHandler.getWin32ErrorCode(inner);
                        if (FileHandler.isOutOfDiskSpace(win32))
                        {
                            eLog.Error(inner.Message + "\t" + ((FileItem)e.UserState).fileInfo.Name);
                        }
                        else if (FileHandler.isAccessDenied(win32))
                        {
                            eLog.Error(inner.Message + "\t" + ((FileItem)e.UserState).fileInfo.Name);
                        }
                        else if (FileHandler.isLocked(win32))
                        {
                            // A locked target is retried under an auto-renamed path, by the loop in
                            // downloadFolder once the worker is released below.
                            sw.Reset();
                            fiNow = (FileItem)e.UserState;
                            String newName = FileHandler.getAutoRename(fiNow.fileInfo);
                            fiNow.fileInfo = new FileInfo(newName);
                        }
                        else
                        {
                            eLog.Error(inner.Message + "\t" + ((FileItem)e.UserState).fileInfo.Name);
                        }
                    }
                    // The worker retries the file when isNeedToRetry is raised, and goes on to the
                    // next one otherwise.
                    downloadSignal.Set();
                }
                else if (e.Error is System.Net.WebException)
                {
                    // A network error, an HTTP error status or a broken connection, shows the retry
                    // panel. The worker restarts this file when the countdown ends or Retry now is
                    // clicked.
                    fiNow.canceled = true;
                    showRetry();
                    log.Info(e);
                }
                log.Info("isNeedToRetry = " + isNeedToRetry.ToString());
            }
        }

        /// <summary>
        /// WinForms timers tick through the UI message loop, so a call from another thread is
        /// marshalled there.
        /// </summary>
        private void TimerRun(System.Windows.Forms.Timer timer, bool run)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate { if (run) { timer.Start(); } else { timer.Stop(); } }));
            }
            else
            {
                if (run)
                {
                    timer.Start();
                }
                else
                {
                    timer.Stop();
                }
            }
        }

        /// <summary>
        /// Sets the text on the UI thread. From another thread, Invoke waits until the UI has
        /// applied the change, so the caller goes on only afterwards. ControlLocation,
        /// ControlVisible, progressValue and wizardSelectPages follow the same pattern.
        /// </summary>
        private void ControlText(Control label, string msg)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate { label.Text = msg; }));
            }
            else
            {
                label.Text = msg;
            }
        }

        private void ControlLocation(Control label, Point loc)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate { label.Location = loc; }));
            }
            else
            {
                label.Location = loc;
            }
        }

        private void ControlVisible(Control label, bool val)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate { label.Visible = val; }));
            }
            else
            {
                label.Visible = val;
            }
        }

        /// <summary>
        /// Callers pass percentages, from 0 to 100, which is the bar's default range.
        /// </summary>
        private void progressValue(ProgressBar progress, Int32 value)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate { progress.Value = value; }));
            }
            else
            {
                progress.Value = value;
            }
        }

        /// <summary>
        /// Inserts at the top so the newest line shows first. Past MAXLIST the bottom, oldest line
        /// is removed, e.g. the 151st insert drops one line to keep 150.
        /// </summary>
        private void listAdd(String value)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate 
                { 
                    listBox1.Items.Insert(0,value);
                    if (listBox1.Items.Count > MAXLIST)
                    {
                        listBox1.Items.RemoveAt(listBox1.Items.Count - 1);
                    }
                }));
            }
            else
            {
                listBox1.Items.Insert(0,value);
                if (listBox1.Items.Count > MAXLIST)
                {
                    listBox1.Items.RemoveAt(listBox1.Items.Count - 1);
                }
            }
        }

        /// <summary>
        /// True while a transfer is stopped by the pause button; each click flips it.
        /// </summary>
        private bool paused = false;
        /// <summary>
        /// Pause cancels the running WebClient; Completed then flags the item and leaves the worker
        /// waiting. Resume sets the signal, and downloadFile restarts the same file from the start.
        /// </summary>
        private void pictureBox10_Click(object sender, EventArgs e)
        {
            if (!paused)
            {
                webClient.CancelAsync();
                pictureBox10.BackgroundImage = EvriNia.Properties.Resources.start;
            }
            else
            {
                downloadSignal.Set();
                sw.Reset();
                pictureBox10.BackgroundImage = EvriNia.Properties.Resources.pause;
            }
            paused = !paused;
        }

        /// <summary>
        /// With arguments, clicking the file bar opens the retry panel with no error behind it.
        /// labelRetry_Click switches back.
        /// </summary>
        private void progressBarFile_Click(object sender, EventArgs e)
        {
            if (args.Length > 1)
            {
                showRetry();
            }
        }

        /// <summary>
        /// Starts the countdown at CNTDN and puts the error panel in place of the process panel.
        /// The link goes 10 pixels right of the label, e.g. a label at X 20 that is 47 wide puts it
        /// at X 77.
        /// </summary>
        private void showRetry()
        {
            TimerRun(timerRetry, true);
            ControlText(labelRetry, String.Format(EvriNia.Strings.WinFormString.restore_network_error, CNTDN));
            ControlLocation(linkLabelRetryNow, new System.Drawing.Point(labelRetry.Location.X + labelRetry.Size.Width + 10, labelRetry.Location.Y));
            ControlLocation(panelWebError, panelProcess.Location);
            ControlVisible(panelProcess, false);
            ControlVisible(panelWebError, true);
        }

        private void labelRetry_Click(object sender, EventArgs e)
        {
            if (args.Length > 1)
            {
                showProgress();
            }
        }

        /// <summary>
        /// Stops the countdown and resets it for the next error, then shows the process panel
        /// again. It does not release the worker; tryNow does.
        /// </summary>
        private void showProgress()
        {
            TimerRun(timerRetry, false);
            cntdn = CNTDN;
            ControlVisible(panelProcess, true);
            ControlVisible(panelWebError, false);
        }
        private int cntdn = CNTDN;
        private void timerRetry_Tick(object sender, EventArgs e)
        {
            // Decrements before formatting, so the first tick shows 59 and the 60th tick reaches 0
            // and retries.
            labelRetry.Text = String.Format(EvriNia.Strings.WinFormString.restore_network_error, cntdn = cntdn - 1);
            linkLabelRetryNow.Location = new System.Drawing.Point(labelRetry.Location.X + labelRetry.Size.Width + 10, labelRetry.Location.Y);
            if (cntdn <= 0)
            {
                tryNow();
            }
        }

        /// <summary>
        /// Stops the timer first so no further tick fires. The signal then lets the blocked worker
        /// restart the file, since Completed set its canceled flag.
        /// </summary>
        private void tryNow()
        {
            timerRetry.Stop();
            showProgress();
            downloadSignal.Set();
            sw.Reset();
        }

        private void linkLabelRetryNow_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            tryNow();
        }

        private String downloadSpeed;
        private String totaltext;

        /// <summary>
        /// Bytes of finished or skipped files, added up by the worker and by Completed.
        /// </summary>
        private long totalBytes;
        /// <summary>
        /// Files refused for their name or failing with a too-long path, shown on the report page.
        /// </summary>
        private long failCount;
        /// <summary>
        /// Files downloaded in this run; files skipped as already restored are not counted.
        /// </summary>
        private long successCount;

        private void doProcessed()
        {
            gotoFinishPage();
        }

        /// <summary>
        /// DriveList is still null when the drive page was skipped for a single fixed drive, so it
        /// is built here for its count. Back goes to the drive page when there were several drives,
        /// otherwise to the computer page when there were several computers. It is hidden when
        /// there was neither choice.
        /// </summary>
        private void gotoConfirmPage()
        {
            if (DriveList == null)
            {
                initDriveToList();
            }
            if (DriveList.Count > 1)
            {
                buttonConfirmPrev.Click += new System.EventHandler(this.buttonConfirmPrev1_Click);
            }
            else if (PClist.Count > 1)
            {
                buttonConfirmPrev.Click += new System.EventHandler(this.buttonConfirmPrev2_Click);
            }
            else
            {
                buttonConfirmPrev.Visible = false;
            }
            label8.Text = DownloadSettings.cloudBackupPC.disp + "\\";
            // Plain concatenation gives the same path as localRestoreRoot when driveNew is a root
            // such as "D:\".
            label9.Text = DownloadSettings.driveNew + DownloadSettings.cloudBackupPC.disp;
            wizardPages1.SelectTab(PAGE_REVIEW);
        }

        private void buttonConfirmPrev1_Click(object sender, EventArgs e)
        {
            gotoGetDrivePage();
        }

        private void buttonConfirmPrev2_Click(object sender, EventArgs e)
        {
            gotoGetBackupPage();
        }

        private void buttonConfirmNext_Click(object sender, EventArgs e)
        {
            gotoProgressPage();
        }

        private FileItem fiNow;

        /// <summary>
        /// Called on the worker thread at the end of DownloadTask, so it uses the Invoke-based
        /// helpers.
        /// </summary>
        private void gotoFinishPage()
        {
            ControlText(label14, String.Format(EvriNia.Strings.WinFormString.restore_succeed, successCount.ToString()));
            ControlText(label15, String.Format(EvriNia.Strings.WinFormString.restore_failed, failCount.ToString()));
            wizardSelectPages(wizardPages1, PAGE_REPORT);
            google.Fetch("Restore Completed", "/Restore/Completed/");
        }

        private void wizardSelectPages(WizardPages wizardPages, Int32 page)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate { wizardPages.SelectTab(page); }));
            }
            else
            {
                wizardPages.SelectTab(page);
            }
        }

        /// <summary>
        /// Copies the logs into the restore folder, opens that folder, then closes. Close reaches
        /// FormClosing on the report page, which tries the same copies again; any error there is
        /// ignored too.
        /// </summary>
        private void buttonReportGo_Click(object sender, EventArgs e)
        {

            try
            {
                File.Copy(Program.ListLogPath, localRestoreRoot + Path.DirectorySeparatorChar + "List" + Program.NOW + ".log");
                File.Copy(Program.FailLogPath, localRestoreRoot + Path.DirectorySeparatorChar + "Fail" + Program.NOW + ".log");
            }
            catch
            {
            }
            
            // A computer name that DownloadTask rejected names no restored folder to open.
            if (IsInsideFolder(DownloadSettings.driveNew, localRestoreRoot))
            {
                System.Diagnostics.Process.Start(localRestoreRoot);
            }
                
            this.Close();
            System.Environment.Exit(0);
        }

        /// <summary>
        /// Each new choice sets cloudBackupPC and rebuilds the folder tree with no node checked.
        /// </summary>
        private void comboBoxPC_SelectedIndexChanged(object sender, EventArgs e)
        {
            String selectedPcId = (String)comboBoxPC.SelectedValue;
            foreach (FolderItem fi in PClist)
            {
                if (fi.id == selectedPcId)
                {
                    DownloadSettings.cloudBackupPC = fi;
                    break;
                }
            }
            treeView1.Nodes.Clear();
            if (DownloadSettings.cloudBackupPC != null)
            {
                downloadFolderTree(DownloadSettings.cloudBackupPC.id, treeKey.ToString());
            }
        }

        /// <summary>
        /// Only user clicks and keys act here. Changes made in code arrive with action Unknown and
        /// are ignored, which also keeps this handler's own changes from recursing. Checking a node
        /// clears every other node and checks its whole subtree; unchecking any node clears the
        /// tree. At most one checked subtree remains, which ShowCheckFolder relies on.
        /// </summary>
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (TreeViewAction.Unknown != e.Action)
            {
                if (e.Node.Checked)
                {
                    UncheckOtherNodes(e, treeView1.Nodes);                    
                    CheckAllNodes(e.Node.Nodes);
                }
                else 
                {
                    UncheckAllNodes(treeView1.Nodes);                    
                }
            }
        }

        /// <summary>
        /// Clears every node except e.Node, including its children. The handler checks those again
        /// right after.
        /// </summary>
        private void UncheckOtherNodes(TreeViewEventArgs e,TreeNodeCollection Nodes)
        {
            foreach (TreeNode node in Nodes)
            {
                UncheckOtherNodes(e,node.Nodes);
                if (node != e.Node)
                {                
                    node.Checked = false;
                }
            }
        }

        /// <summary>
        /// Close on the progress page goes through the cancel prompt in FormClosing.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Pages are added to wizardPages1 in the order the PAGE_ constants
        /// follow, and the event handlers are wired here. Most texts set here are placeholders that
        /// MainForm_Load replaces.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.timerRetry = new System.Windows.Forms.Timer(this.components);
            this.wizardPages1 = new WizardPages();
            this.tabPageWait = new System.Windows.Forms.TabPage();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.buttonWaitNext = new System.Windows.Forms.Button();
            this.labelWait = new System.Windows.Forms.Label();
            this.progressBar3 = new System.Windows.Forms.ProgressBar();
            this.tabPageNone = new System.Windows.Forms.TabPage();
            this.label18 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.buttonNoBackupClose = new System.Windows.Forms.Button();
            this.tabPageBackup = new System.Windows.Forms.TabPage();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.label19 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.buttonBackupNext = new System.Windows.Forms.Button();
            this.comboBoxPC = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPageDrive = new System.Windows.Forms.TabPage();
            this.label23 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.buttonDrivePrev = new System.Windows.Forms.Button();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.labelBackupPC = new System.Windows.Forms.Label();
            this.buttonDriveNext = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.comboLocalDrives = new System.Windows.Forms.ComboBox();
            this.tabPageReview = new System.Windows.Forms.TabPage();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.buttonConfirmPrev = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.pictureBox8 = new System.Windows.Forms.PictureBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonConfirmNext = new System.Windows.Forms.Button();
            this.tabPageProgress = new System.Windows.Forms.TabPage();
            this.pictureBox10 = new System.Windows.Forms.PictureBox();
            this.panelWebError = new System.Windows.Forms.Panel();
            this.linkLabelRetryNow = new System.Windows.Forms.LinkLabel();
            this.labelRetry = new System.Windows.Forms.Label();
            this.panelProcess = new System.Windows.Forms.Panel();
            this.progressBarFile = new System.Windows.Forms.ProgressBar();
            this.labelFile = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.labelTotal = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.progressBarTotal = new System.Windows.Forms.ProgressBar();
            this.tabPageReport = new System.Windows.Forms.TabPage();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.pictureBox9 = new System.Windows.Forms.PictureBox();
            this.buttonReportGo = new System.Windows.Forms.Button();
            this.tabPageUser = new System.Windows.Forms.TabPage();
            this.listBoxCloudUs = new System.Windows.Forms.ListBox();
            this.labelLocalUs = new System.Windows.Forms.Label();
            this.buttonUserNext = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.wizardPages1.SuspendLayout();
            this.tabPageWait.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabPageNone.SuspendLayout();
            this.tabPageBackup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.tabPageDrive.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.tabPageReview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
            this.tabPageProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).BeginInit();
            this.panelWebError.SuspendLayout();
            this.panelProcess.SuspendLayout();
            this.tabPageReport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).BeginInit();
            this.tabPageUser.SuspendLayout();
            this.SuspendLayout();
            // 
            // timerRetry
            // 
            this.timerRetry.Interval = 1000;
            this.timerRetry.Tick += new System.EventHandler(this.timerRetry_Tick);
            // 
            // wizardPages1
            // 
            this.wizardPages1.Controls.Add(this.tabPageWait);
            this.wizardPages1.Controls.Add(this.tabPageNone);
            this.wizardPages1.Controls.Add(this.tabPageBackup);
            this.wizardPages1.Controls.Add(this.tabPageDrive);
            this.wizardPages1.Controls.Add(this.tabPageReview);
            this.wizardPages1.Controls.Add(this.tabPageProgress);
            this.wizardPages1.Controls.Add(this.tabPageReport);
            this.wizardPages1.Controls.Add(this.tabPageUser);
            this.wizardPages1.Location = new System.Drawing.Point(3, 2);
            this.wizardPages1.Name = "wizardPages1";
            this.wizardPages1.SelectedIndex = 0;
            this.wizardPages1.Size = new System.Drawing.Size(553, 434);
            this.wizardPages1.TabIndex = 3;
            // 
            // tabPageWait
            // 
            this.tabPageWait.Controls.Add(this.pictureBox1);
            this.tabPageWait.Controls.Add(this.buttonWaitNext);
            this.tabPageWait.Controls.Add(this.labelWait);
            this.tabPageWait.Controls.Add(this.progressBar3);
            this.tabPageWait.Location = new System.Drawing.Point(4, 22);
            this.tabPageWait.Name = "tabPageWait";
            this.tabPageWait.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageWait.Size = new System.Drawing.Size(545, 408);
            this.tabPageWait.TabIndex = 0;
            this.tabPageWait.Text = "wait";
            this.tabPageWait.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
            this.pictureBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox1.Location = new System.Drawing.Point(28, 41);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(85, 85);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // buttonWaitNext
            // 
            this.buttonWaitNext.Location = new System.Drawing.Point(423, 378);
            this.buttonWaitNext.Name = "buttonWaitNext";
            this.buttonWaitNext.Size = new System.Drawing.Size(95, 23);
            this.buttonWaitNext.TabIndex = 4;
            this.buttonWaitNext.Text = ">>";
            this.buttonWaitNext.UseVisualStyleBackColor = true;
            this.buttonWaitNext.Click += new System.EventHandler(this.buttonWaitNext_Click);
            // 
            // labelWait
            // 
            this.labelWait.Location = new System.Drawing.Point(139, 75);
            this.labelWait.Name = "labelWait";
            this.labelWait.Size = new System.Drawing.Size(379, 47);
            this.labelWait.TabIndex = 1;
            this.labelWait.Text = ".....";
            // 
            // progressBar3
            // 
            this.progressBar3.Location = new System.Drawing.Point(18, 141);
            this.progressBar3.Name = "progressBar3";
            this.progressBar3.Size = new System.Drawing.Size(510, 23);
            this.progressBar3.Step = 2;
            this.progressBar3.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar3.TabIndex = 0;
            // 
            // tabPageNone
            // 
            this.tabPageNone.Controls.Add(this.label18);
            this.tabPageNone.Controls.Add(this.label6);
            this.tabPageNone.Controls.Add(this.label7);
            this.tabPageNone.Controls.Add(this.buttonNoBackupClose);
            this.tabPageNone.Location = new System.Drawing.Point(4, 22);
            this.tabPageNone.Name = "tabPageNone";
            this.tabPageNone.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageNone.Size = new System.Drawing.Size(545, 408);
            this.tabPageNone.TabIndex = 1;
            this.tabPageNone.Text = "none";
            this.tabPageNone.UseVisualStyleBackColor = true;
            // 
            // label18
            // 
            this.label18.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label18.Location = new System.Drawing.Point(28, 355);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(490, 2);
            this.label18.TabIndex = 9;
            this.label18.Text = "label18";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(41, 72);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(448, 94);
            this.label6.TabIndex = 3;
            this.label6.Text = "You can open backup function from backup info setting, in order to backs up your important files in the cloud.";
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label7.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label7.Location = new System.Drawing.Point(25, 25);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(493, 47);
            this.label7.TabIndex = 1;
            this.label7.Text = "You don't have backed-up data!";
            // 
            // buttonNoBackupClose
            // 
            this.buttonNoBackupClose.Location = new System.Drawing.Point(423, 379);
            this.buttonNoBackupClose.Name = "buttonNoBackupClose";
            this.buttonNoBackupClose.Size = new System.Drawing.Size(95, 23);
            this.buttonNoBackupClose.TabIndex = 0;
            this.buttonNoBackupClose.Text = "Close";
            this.buttonNoBackupClose.UseVisualStyleBackColor = true;
            this.buttonNoBackupClose.Click += new System.EventHandler(this.buttonNoBackupClose_Click);
            // 
            // tabPageBackup
            // 
            this.tabPageBackup.Controls.Add(this.treeView1);
            this.tabPageBackup.Controls.Add(this.label19);
            this.tabPageBackup.Controls.Add(this.pictureBox2);
            this.tabPageBackup.Controls.Add(this.buttonBackupNext);
            this.tabPageBackup.Controls.Add(this.comboBoxPC);
            this.tabPageBackup.Controls.Add(this.label1);
            this.tabPageBackup.Location = new System.Drawing.Point(4, 22);
            this.tabPageBackup.Name = "tabPageBackup";
            this.tabPageBackup.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageBackup.Size = new System.Drawing.Size(545, 408);
            this.tabPageBackup.TabIndex = 2;
            this.tabPageBackup.Text = "Backup";
            this.tabPageBackup.UseVisualStyleBackColor = true;
            // 
            // treeView1
            // 
            this.treeView1.CheckBoxes = true;
            this.treeView1.Location = new System.Drawing.Point(50, 152);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(454, 190);
            this.treeView1.TabIndex = 22;
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            // 
            // label19
            // 
            this.label19.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label19.Location = new System.Drawing.Point(28, 354);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(490, 2);
            this.label19.TabIndex = 9;
            this.label19.Text = "label19";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackgroundImage = EvriNia.Properties.Resources.PC;
            this.pictureBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox2.Location = new System.Drawing.Point(50, 96);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(42, 50);
            this.pictureBox2.TabIndex = 8;
            this.pictureBox2.TabStop = false;
            // 
            // buttonBackupNext
            // 
            this.buttonBackupNext.Location = new System.Drawing.Point(423, 378);
            this.buttonBackupNext.Name = "buttonBackupNext";
            this.buttonBackupNext.Size = new System.Drawing.Size(95, 23);
            this.buttonBackupNext.TabIndex = 5;
            this.buttonBackupNext.Text = ">>";
            this.buttonBackupNext.UseVisualStyleBackColor = true;
            this.buttonBackupNext.Click += new System.EventHandler(this.buttonBackupNext_Click);
            // 
            // comboBoxPC
            // 
            this.comboBoxPC.FormattingEnabled = true;
            this.comboBoxPC.Location = new System.Drawing.Point(100, 110);
            this.comboBoxPC.Name = "comboBoxPC";
            this.comboBoxPC.Size = new System.Drawing.Size(121, 20);
            this.comboBoxPC.TabIndex = 1;
            this.comboBoxPC.SelectedIndexChanged += new System.EventHandler(this.comboBoxPC_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Bold);
            this.label1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label1.Location = new System.Drawing.Point(25, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(493, 59);
            this.label1.TabIndex = 2;
            this.label1.Text = "請選擇要取回的備份電腦名稱";
            // 
            // tabPageDrive
            // 
            this.tabPageDrive.Controls.Add(this.label23);
            this.tabPageDrive.Controls.Add(this.label20);
            this.tabPageDrive.Controls.Add(this.buttonDrivePrev);
            this.tabPageDrive.Controls.Add(this.pictureBox5);
            this.tabPageDrive.Controls.Add(this.pictureBox4);
            this.tabPageDrive.Controls.Add(this.pictureBox3);
            this.tabPageDrive.Controls.Add(this.labelBackupPC);
            this.tabPageDrive.Controls.Add(this.buttonDriveNext);
            this.tabPageDrive.Controls.Add(this.label3);
            this.tabPageDrive.Controls.Add(this.comboLocalDrives);
            this.tabPageDrive.Location = new System.Drawing.Point(4, 22);
            this.tabPageDrive.Name = "tabPageDrive";
            this.tabPageDrive.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageDrive.Size = new System.Drawing.Size(545, 408);
            this.tabPageDrive.TabIndex = 3;
            this.tabPageDrive.Text = "Drive";
            this.tabPageDrive.UseVisualStyleBackColor = true;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(101, 135);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(14, 12);
            this.label23.TabIndex = 23;
            this.label23.Text = "...";
            // 
            // label20
            // 
            this.label20.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label20.Location = new System.Drawing.Point(28, 355);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(490, 2);
            this.label20.TabIndex = 11;
            this.label20.Text = "label20";
            // 
            // buttonDrivePrev
            // 
            this.buttonDrivePrev.Location = new System.Drawing.Point(322, 379);
            this.buttonDrivePrev.Name = "buttonDrivePrev";
            this.buttonDrivePrev.Size = new System.Drawing.Size(95, 23);
            this.buttonDrivePrev.TabIndex = 10;
            this.buttonDrivePrev.Text = "button1";
            this.buttonDrivePrev.UseVisualStyleBackColor = true;
            this.buttonDrivePrev.Click += new System.EventHandler(this.buttonDrivePrev_Click);
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackgroundImage = EvriNia.Properties.Resources.folder;
            this.pictureBox5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox5.Location = new System.Drawing.Point(344, 93);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(50, 50);
            this.pictureBox5.TabIndex = 9;
            this.pictureBox5.TabStop = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackgroundImage = EvriNia.Properties.Resources.arror4_7;
            this.pictureBox4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox4.Location = new System.Drawing.Point(201, 96);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(100, 50);
            this.pictureBox4.TabIndex = 8;
            this.pictureBox4.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackgroundImage = EvriNia.Properties.Resources.PC;
            this.pictureBox3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox3.Location = new System.Drawing.Point(50, 96);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(42, 50);
            this.pictureBox3.TabIndex = 7;
            this.pictureBox3.TabStop = false;
            // 
            // labelBackupPC
            // 
            this.labelBackupPC.AutoSize = true;
            this.labelBackupPC.Location = new System.Drawing.Point(100, 110);
            this.labelBackupPC.Name = "labelBackupPC";
            this.labelBackupPC.Size = new System.Drawing.Size(14, 12);
            this.labelBackupPC.TabIndex = 6;
            this.labelBackupPC.Text = "...";
            // 
            // buttonDriveNext
            // 
            this.buttonDriveNext.Location = new System.Drawing.Point(423, 379);
            this.buttonDriveNext.Name = "buttonDriveNext";
            this.buttonDriveNext.Size = new System.Drawing.Size(95, 23);
            this.buttonDriveNext.TabIndex = 5;
            this.buttonDriveNext.Text = ">>";
            this.buttonDriveNext.UseVisualStyleBackColor = true;
            this.buttonDriveNext.Click += new System.EventHandler(this.buttonDriveNext_Click);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Bold);
            this.label3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label3.Location = new System.Drawing.Point(25, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(493, 59);
            this.label3.TabIndex = 3;
            this.label3.Text = "這台電腦上的磁碟";
            // 
            // comboLocalDrives
            // 
            this.comboLocalDrives.FormattingEnabled = true;
            this.comboLocalDrives.Location = new System.Drawing.Point(397, 107);
            this.comboLocalDrives.Name = "comboLocalDrives";
            this.comboLocalDrives.Size = new System.Drawing.Size(121, 20);
            this.comboLocalDrives.TabIndex = 1;
            // 
            // tabPageReview
            // 
            this.tabPageReview.Controls.Add(this.label22);
            this.tabPageReview.Controls.Add(this.label21);
            this.tabPageReview.Controls.Add(this.buttonConfirmPrev);
            this.tabPageReview.Controls.Add(this.label12);
            this.tabPageReview.Controls.Add(this.label11);
            this.tabPageReview.Controls.Add(this.label10);
            this.tabPageReview.Controls.Add(this.label9);
            this.tabPageReview.Controls.Add(this.pictureBox6);
            this.tabPageReview.Controls.Add(this.pictureBox7);
            this.tabPageReview.Controls.Add(this.pictureBox8);
            this.tabPageReview.Controls.Add(this.label8);
            this.tabPageReview.Controls.Add(this.label2);
            this.tabPageReview.Controls.Add(this.buttonConfirmNext);
            this.tabPageReview.Location = new System.Drawing.Point(4, 22);
            this.tabPageReview.Name = "tabPageReview";
            this.tabPageReview.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageReview.Size = new System.Drawing.Size(545, 408);
            this.tabPageReview.TabIndex = 6;
            this.tabPageReview.Text = "confirm";
            this.tabPageReview.UseVisualStyleBackColor = true;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(79, 135);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(14, 12);
            this.label22.TabIndex = 22;
            this.label22.Text = "...";
            // 
            // label21
            // 
            this.label21.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label21.Location = new System.Drawing.Point(24, 354);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(490, 2);
            this.label21.TabIndex = 20;
            this.label21.Text = "label21";
            // 
            // buttonConfirmPrev
            // 
            this.buttonConfirmPrev.Location = new System.Drawing.Point(318, 378);
            this.buttonConfirmPrev.Name = "buttonConfirmPrev";
            this.buttonConfirmPrev.Size = new System.Drawing.Size(95, 23);
            this.buttonConfirmPrev.TabIndex = 19;
            this.buttonConfirmPrev.Text = "button1";
            this.buttonConfirmPrev.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.ForeColor = System.Drawing.Color.Red;
            this.label12.Location = new System.Drawing.Point(37, 314);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(450, 51);
            this.label12.TabIndex = 18;
            this.label12.Text = "label12";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(305, 72);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(161, 12);
            this.label11.TabIndex = 17;
            this.label11.Text = "請選擇要取回的備份電腦名稱";
            this.label11.Visible = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(41, 72);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(161, 12);
            this.label10.TabIndex = 16;
            this.label10.Text = "請選擇要取回的備份電腦名稱";
            this.label10.Visible = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(391, 113);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(14, 12);
            this.label9.TabIndex = 15;
            this.label9.Text = "...";
            // 
            // pictureBox6
            // 
            this.pictureBox6.BackgroundImage = EvriNia.Properties.Resources.PC;
            this.pictureBox6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox6.Location = new System.Drawing.Point(335, 96);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(50, 50);
            this.pictureBox6.TabIndex = 14;
            this.pictureBox6.TabStop = false;
            // 
            // pictureBox7
            // 
            this.pictureBox7.BackgroundImage = EvriNia.Properties.Resources.arror4_7;
            this.pictureBox7.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox7.Location = new System.Drawing.Point(229, 96);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(100, 50);
            this.pictureBox7.TabIndex = 13;
            this.pictureBox7.TabStop = false;
            // 
            // pictureBox8
            // 
            this.pictureBox8.BackgroundImage = EvriNia.Properties.Resources.PC;
            this.pictureBox8.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox8.Location = new System.Drawing.Point(28, 96);
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.Size = new System.Drawing.Size(42, 50);
            this.pictureBox8.TabIndex = 12;
            this.pictureBox8.TabStop = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(78, 110);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(14, 12);
            this.label8.TabIndex = 11;
            this.label8.Text = "...";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label2.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label2.Location = new System.Drawing.Point(25, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(502, 47);
            this.label2.TabIndex = 10;
            this.label2.Text = "You don't have backed-up data!";
            // 
            // buttonConfirmNext
            // 
            this.buttonConfirmNext.Location = new System.Drawing.Point(419, 378);
            this.buttonConfirmNext.Name = "buttonConfirmNext";
            this.buttonConfirmNext.Size = new System.Drawing.Size(95, 23);
            this.buttonConfirmNext.TabIndex = 9;
            this.buttonConfirmNext.Text = ">>";
            this.buttonConfirmNext.UseVisualStyleBackColor = true;
            this.buttonConfirmNext.Click += new System.EventHandler(this.buttonConfirmNext_Click);
            // 
            // tabPageProgress
            // 
            this.tabPageProgress.Controls.Add(this.pictureBox10);
            this.tabPageProgress.Controls.Add(this.panelWebError);
            this.tabPageProgress.Controls.Add(this.panelProcess);
            this.tabPageProgress.Controls.Add(this.button1);
            this.tabPageProgress.Controls.Add(this.labelTotal);
            this.tabPageProgress.Controls.Add(this.listBox1);
            this.tabPageProgress.Controls.Add(this.progressBarTotal);
            this.tabPageProgress.Location = new System.Drawing.Point(4, 22);
            this.tabPageProgress.Name = "tabPageProgress";
            this.tabPageProgress.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageProgress.Size = new System.Drawing.Size(545, 408);
            this.tabPageProgress.TabIndex = 5;
            this.tabPageProgress.Text = "progress";
            this.tabPageProgress.UseVisualStyleBackColor = true;
            // 
            // pictureBox10
            // 
            this.pictureBox10.BackgroundImage = EvriNia.Properties.Resources.pause;
            this.pictureBox10.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox10.Location = new System.Drawing.Point(469, 47);
            this.pictureBox10.Name = "pictureBox10";
            this.pictureBox10.Size = new System.Drawing.Size(49, 46);
            this.pictureBox10.TabIndex = 12;
            this.pictureBox10.TabStop = false;
            this.pictureBox10.Click += new System.EventHandler(this.pictureBox10_Click);
            // 
            // panelWebError
            // 
            this.panelWebError.Controls.Add(this.linkLabelRetryNow);
            this.panelWebError.Controls.Add(this.labelRetry);
            this.panelWebError.Location = new System.Drawing.Point(7, 322);
            this.panelWebError.Name = "panelWebError";
            this.panelWebError.Size = new System.Drawing.Size(460, 48);
            this.panelWebError.TabIndex = 11;
            this.panelWebError.Visible = false;
            // 
            // linkLabelRetryNow
            // 
            this.linkLabelRetryNow.AutoSize = true;
            this.linkLabelRetryNow.Location = new System.Drawing.Point(113, 18);
            this.linkLabelRetryNow.Name = "linkLabelRetryNow";
            this.linkLabelRetryNow.Size = new System.Drawing.Size(55, 12);
            this.linkLabelRetryNow.TabIndex = 4;
            this.linkLabelRetryNow.TabStop = true;
            this.linkLabelRetryNow.Text = "linkLabel1";
            this.linkLabelRetryNow.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelRetryNow_LinkClicked);
            // 
            // labelRetry
            // 
            this.labelRetry.AutoSize = true;
            this.labelRetry.Location = new System.Drawing.Point(20, 18);
            this.labelRetry.Name = "labelRetry";
            this.labelRetry.Size = new System.Drawing.Size(47, 12);
            this.labelRetry.TabIndex = 3;
            this.labelRetry.Text = "下載至..";
            this.labelRetry.Click += new System.EventHandler(this.labelRetry_Click);
            // 
            // panelProcess
            // 
            this.panelProcess.Controls.Add(this.progressBarFile);
            this.panelProcess.Controls.Add(this.labelFile);
            this.panelProcess.Location = new System.Drawing.Point(7, 6);
            this.panelProcess.Name = "panelProcess";
            this.panelProcess.Size = new System.Drawing.Size(460, 48);
            this.panelProcess.TabIndex = 10;
            // 
            // progressBarFile
            // 
            this.progressBarFile.Location = new System.Drawing.Point(22, 20);
            this.progressBarFile.Name = "progressBarFile";
            this.progressBarFile.Size = new System.Drawing.Size(433, 18);
            this.progressBarFile.TabIndex = 3;
            this.progressBarFile.Click += new System.EventHandler(this.progressBarFile_Click);
            // 
            // labelFile
            // 
            this.labelFile.AutoSize = true;
            this.labelFile.Location = new System.Drawing.Point(20, 5);
            this.labelFile.Name = "labelFile";
            this.labelFile.Size = new System.Drawing.Size(47, 12);
            this.labelFile.TabIndex = 2;
            this.labelFile.Text = "下載至..";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(423, 378);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(95, 23);
            this.button1.TabIndex = 9;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // labelTotal
            // 
            this.labelTotal.Location = new System.Drawing.Point(26, 81);
            this.labelTotal.Name = "labelTotal";
            this.labelTotal.Size = new System.Drawing.Size(398, 22);
            this.labelTotal.TabIndex = 5;
            this.labelTotal.Text = "%";
            this.labelTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 12;
            this.listBox1.Location = new System.Drawing.Point(28, 114);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(486, 256);
            this.listBox1.TabIndex = 3;
            // 
            // progressBarTotal
            // 
            this.progressBarTotal.Location = new System.Drawing.Point(28, 60);
            this.progressBarTotal.Name = "progressBarTotal";
            this.progressBarTotal.Size = new System.Drawing.Size(434, 18);
            this.progressBarTotal.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBarTotal.TabIndex = 2;
            // 
            // tabPageReport
            // 
            this.tabPageReport.Controls.Add(this.label17);
            this.tabPageReport.Controls.Add(this.label16);
            this.tabPageReport.Controls.Add(this.label15);
            this.tabPageReport.Controls.Add(this.label14);
            this.tabPageReport.Controls.Add(this.label13);
            this.tabPageReport.Controls.Add(this.pictureBox9);
            this.tabPageReport.Controls.Add(this.buttonReportGo);
            this.tabPageReport.Location = new System.Drawing.Point(4, 22);
            this.tabPageReport.Name = "tabPageReport";
            this.tabPageReport.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageReport.Size = new System.Drawing.Size(545, 408);
            this.tabPageReport.TabIndex = 7;
            this.tabPageReport.Text = "report";
            this.tabPageReport.UseVisualStyleBackColor = true;
            // 
            // label17
            // 
            this.label17.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label17.Location = new System.Drawing.Point(28, 354);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(490, 2);
            this.label17.TabIndex = 8;
            this.label17.Text = "label17";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(77, 310);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(368, 47);
            this.label16.TabIndex = 7;
            this.label16.Text = "label16";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(121, 112);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(39, 12);
            this.label15.TabIndex = 6;
            this.label15.Text = "label15";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(121, 74);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(39, 12);
            this.label14.TabIndex = 5;
            this.label14.Text = "label14";
            // 
            // label13
            // 
            this.label13.Font = new System.Drawing.Font("PMingLiU", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.label13.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label13.Location = new System.Drawing.Point(25, 25);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(493, 46);
            this.label13.TabIndex = 4;
            this.label13.Text = "You don't have backed-up data!";
            // 
            // pictureBox9
            // 
            this.pictureBox9.BackgroundImage = EvriNia.Properties.Resources.VV;
            this.pictureBox9.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox9.Location = new System.Drawing.Point(32, 74);
            this.pictureBox9.Name = "pictureBox9";
            this.pictureBox9.Size = new System.Drawing.Size(60, 50);
            this.pictureBox9.TabIndex = 3;
            this.pictureBox9.TabStop = false;
            // 
            // buttonReportGo
            // 
            this.buttonReportGo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReportGo.AutoSize = true;
            this.buttonReportGo.Location = new System.Drawing.Point(423, 378);
            this.buttonReportGo.Name = "buttonReportGo";
            this.buttonReportGo.Size = new System.Drawing.Size(95, 23);
            this.buttonReportGo.TabIndex = 1;
            this.buttonReportGo.Text = "Close";
            this.buttonReportGo.UseVisualStyleBackColor = true;
            this.buttonReportGo.Click += new System.EventHandler(this.buttonReportGo_Click);
            // 
            // tabPageUser
            // 
            this.tabPageUser.Controls.Add(this.listBoxCloudUs);
            this.tabPageUser.Controls.Add(this.labelLocalUs);
            this.tabPageUser.Controls.Add(this.buttonUserNext);
            this.tabPageUser.Controls.Add(this.label4);
            this.tabPageUser.Controls.Add(this.label5);
            this.tabPageUser.Location = new System.Drawing.Point(4, 22);
            this.tabPageUser.Name = "tabPageUser";
            this.tabPageUser.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUser.Size = new System.Drawing.Size(545, 408);
            this.tabPageUser.TabIndex = 4;
            this.tabPageUser.Text = "User";
            this.tabPageUser.UseVisualStyleBackColor = true;
            // 
            // listBoxCloudUs
            // 
            this.listBoxCloudUs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBoxCloudUs.FormattingEnabled = true;
            this.listBoxCloudUs.ItemHeight = 12;
            this.listBoxCloudUs.Location = new System.Drawing.Point(57, 54);
            this.listBoxCloudUs.Name = "listBoxCloudUs";
            this.listBoxCloudUs.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.listBoxCloudUs.Size = new System.Drawing.Size(446, 72);
            this.listBoxCloudUs.TabIndex = 11;
            // 
            // labelLocalUs
            // 
            this.labelLocalUs.AutoSize = true;
            this.labelLocalUs.Location = new System.Drawing.Point(55, 157);
            this.labelLocalUs.Name = "labelLocalUs";
            this.labelLocalUs.Size = new System.Drawing.Size(33, 12);
            this.labelLocalUs.TabIndex = 10;
            this.labelLocalUs.Text = "label8";
            // 
            // buttonUserNext
            // 
            this.buttonUserNext.Location = new System.Drawing.Point(433, 367);
            this.buttonUserNext.Name = "buttonUserNext";
            this.buttonUserNext.Size = new System.Drawing.Size(95, 23);
            this.buttonUserNext.TabIndex = 8;
            this.buttonUserNext.Text = ">>";
            this.buttonUserNext.UseVisualStyleBackColor = true;
            this.buttonUserNext.Click += new System.EventHandler(this.buttonUserNext_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(55, 145);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(185, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "將改為這台電腦上的使用者的路徑";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(55, 33);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(137, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "備份電腦上的使用者路徑";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(556, 437);
            this.Controls.Add(this.wizardPages1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "WebStorage Downloader";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.wizardPages1.ResumeLayout(false);
            this.tabPageWait.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabPageNone.ResumeLayout(false);
            this.tabPageBackup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.tabPageDrive.ResumeLayout(false);
            this.tabPageDrive.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.tabPageReview.ResumeLayout(false);
            this.tabPageReview.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
            this.tabPageProgress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).EndInit();
            this.panelWebError.ResumeLayout(false);
            this.panelWebError.PerformLayout();
            this.panelProcess.ResumeLayout(false);
            this.panelProcess.PerformLayout();
            this.tabPageReport.ResumeLayout(false);
            this.tabPageReport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).EndInit();
            this.tabPageUser.ResumeLayout(false);
            this.tabPageUser.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ComboBox comboBoxPC;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Its SelectedIndex and SelectTab carry all page navigation.
        /// </summary>
        private WizardPages wizardPages1;
        private System.Windows.Forms.TabPage tabPageWait;
        private System.Windows.Forms.TabPage tabPageNone;
        private System.Windows.Forms.TabPage tabPageBackup;
        private System.Windows.Forms.TabPage tabPageDrive;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboLocalDrives;
        private System.Windows.Forms.TabPage tabPageUser;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TabPage tabPageProgress;
        private System.Windows.Forms.ProgressBar progressBar3;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.ProgressBar progressBarTotal;
        private System.Windows.Forms.Label labelWait;
        private System.Windows.Forms.Button buttonWaitNext;
        private System.Windows.Forms.Button buttonNoBackupClose;
        private System.Windows.Forms.Button buttonBackupNext;
        private System.Windows.Forms.Button buttonDriveNext;
        private System.Windows.Forms.Button buttonUserNext;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label labelLocalUs;
        private System.Windows.Forms.ListBox listBoxCloudUs;
        private System.Windows.Forms.Label labelTotal;
        private System.Windows.Forms.TabPage tabPageReview;
        private System.Windows.Forms.Button buttonConfirmNext;
        private System.Windows.Forms.TabPage tabPageReport;
        private System.Windows.Forms.Button buttonReportGo;
        private System.Windows.Forms.Label labelBackupPC;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.PictureBox pictureBox8;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.PictureBox pictureBox9;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button buttonDrivePrev;
        private System.Windows.Forms.Button buttonConfirmPrev;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel panelWebError;
        private System.Windows.Forms.Label labelRetry;
        private System.Windows.Forms.Panel panelProcess;
        private System.Windows.Forms.ProgressBar progressBarFile;
        private System.Windows.Forms.Label labelFile;
        /// <summary>
        /// Interval of 1000 ms; it drives the retry countdown.
        /// </summary>
        private System.Windows.Forms.Timer timerRetry;
        private System.Windows.Forms.PictureBox pictureBox10;
        private System.Windows.Forms.LinkLabel linkLabelRetryNow;
        /// <summary>
        /// Check-box tree of the chosen computer's folders; each node's Name is the folder id.
        /// </summary>
        private System.Windows.Forms.TreeView treeView1;
        /// <summary>
        /// label22 and label23 show the chosen root on the review and drive pages.
        /// </summary>
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
    }
}
