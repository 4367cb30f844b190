/*
 * Shows a login window that saves the ID, password, home folder and language to user settings,
 * then signs in to the storage service. The constructor puts the log file paths into the log4net
 * thread context and may apply a culture from the first command-line argument. It then builds the
 * controls and fills them from saved settings. Clicking Go saves the fields, with the password
 * encrypted by DPAPI for the current user, and checks that all three text boxes are filled. It
 * then gets the service gateway from settings or by request, and requests a token. A status of 0
 * stores the token and relay addresses in the shared client profile, switches the culture and
 * opens MainForm while hiding this form.
 */
namespace EvriNia
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
    using WebStorage.OmniStore;
    using WebStorage.OmniStore.CloudApi;
    using System.Globalization;
    using System.Xml;
    using System.IO;
    using log4net;
    using log4net.Config;
    using System.Threading;
    using System.Text;
    using System.Security.Cryptography;

	public class LoginForm : System.Windows.Forms.Form
	{
        private static ILog log;

        private System.ComponentModel.IContainer components;
        private TextBox textId;
        private TextBox textPwd;
        private Label label1;
        private Label label2;
        private Button button1;
        private TextBox textBoxHome;
        /// <summary>
        /// args[0] is the program path, so a language code, if one is given, is args[1].
        /// </summary>
        private string[] args = Environment.GetCommandLineArgs();
        private ComboBox comboBox1;

		public LoginForm()
		{

            // Both log files sit under the roaming application data folder.
            string appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar + "BRIVERIACloud" + Path.DirectorySeparatorChar + "WebStorage Downloader";
            string accessLogPath = appDataFolderPath + Path.DirectorySeparatorChar + "Access.log";
            string errLogPath = appDataFolderPath + Path.DirectorySeparatorChar + "Error.log";
            ThreadContext.Properties["ListLogPath"] = accessLogPath;
            ThreadContext.Properties["FailLogPath"] = errLogPath;
            LoginForm.log = LogManager.GetLogger("LoginForm");
            ILog accessLog = LogManager.GetLogger("AccessLog");
            ILog errLog = LogManager.GetLogger("ErrLog");

            LoginForm.log.Info("LoginForm");
            accessLog.Info("LoginForm init OK");
            errLog.Error("LoginForm init NG");

            // An unknown culture name throws here; the error is only logged and the current
            // culture stays.
            if (args.Length > 1)
            {
                try
                {
                    //used to set initial language
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(args[1]);
                    EvriNia.Strings.WinFormString.Culture = new CultureInfo(args[1]);
                }
                catch (Exception e)
                {
                    LoginForm.log.Error(e.Message);
                }
            }
            // The controls must exist before loadConfig writes into them.
            InitializeComponent();
            loadConfig();
		}
        
        private void loadConfig()
        {

            String uid = EvriNia.Properties.Settings.Default.uId;
            // The stored password is decrypted first. If the ID or the decrypted password is
            // empty, no field is filled.
            String upwd = unprotectPassword(EvriNia.Properties.Settings.Default.uPwd);
            String uhome = EvriNia.Properties.Settings.Default.uHome;
            String lang = EvriNia.Properties.Settings.Default.language;
            if (!string.IsNullOrEmpty(uid) && !string.IsNullOrEmpty(upwd))
            {
                textId.Text = uid.Trim();
                textPwd.Text = upwd.Trim();
                textBoxHome.Text = uhome.Trim();
                comboBox1.Text = lang;
            }
        }

        /// <summary>
        /// Encrypts with DPAPI for the current Windows user and stores the result as Base64. Null
        /// or empty input is returned unchanged.
        /// </summary>
        private static string protectPassword(string pwd)
        {
            if (string.IsNullOrEmpty(pwd))
            {
                return pwd;
            }
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(pwd), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Reverses protectPassword. Text that is not Base64, or that this user cannot decrypt, is
        /// returned as is, so a plain-text stored value still loads.
        /// </summary>
        private static string unprotectPassword(string stored)
        {
            if (string.IsNullOrEmpty(stored))
            {
                return stored;
            }
            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException)
            {
                return stored;
            }
            catch (CryptographicException)
            {
                return stored;
            }
        }
        private void button1_Click(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // The settings are saved before validation, so an incomplete form still overwrites the
            // saved values.
            EvriNia.Properties.Settings.Default.uId = textId.Text;
            EvriNia.Properties.Settings.Default.uPwd = protectPassword(textPwd.Text);
            EvriNia.Properties.Settings.Default.uHome = textBoxHome.Text;
            EvriNia.Properties.Settings.Default.language = comboBox1.Text;
            EvriNia.Properties.Settings.Default.Save();

            if (validate())
            {
                Program.clientProfile.asusid = textId.Text;
                // The shared profile gets the clear-text password, not the encrypted one.
                Program.clientProfile.password = textPwd.Text;
                String sg = EvriNia.Properties.Settings.Default.serviceGateway;
                // The gateway is requested only when none is saved. After a successful request it
                // is saved and reused on later logins.
                if(string.IsNullOrEmpty(sg))
                {
                    XmlDocument xmlsg = ApiProxy.requestServiceGateway(Program.clientProfile);
                    if(xmlsg != null)
                    {
                        // The host name from the gateway response is given an https prefix.
                        sg = "https://" + xmlsg.DocumentElement.SelectSingleNode("servicegateway").InnerText;
                        EvriNia.Properties.Settings.Default.serviceGateway = sg;
                        EvriNia.Properties.Settings.Default.Save();
                        log.Info("Request servicegateway = " + sg);
                    }
                    else
                    {
                        log.Error("Request servicegateway Fail");
                    }
                } 
                else
                {
                    log.Info("Got Default servicegateway = " + sg);
                }
                // If no gateway could be found, nothing else happens and no message is shown.
                if(!string.IsNullOrEmpty(sg))
                {
                    Program.clientProfile.servicegateway = sg;
                    
                    XmlDocument xmlToken = ApiProxy.requestToken(Program.clientProfile);
                    if (xmlToken != null)
                    {
                        XmlElement rootToken = xmlToken.DocumentElement;
                        String status = rootToken.SelectSingleNode("status").InnerText;
                        // Status 0 is success. Status 2 or a null response shows a failure box;
                        // any other status shows nothing.
                        if (status == "0")
                        {
                            Program.clientProfile.token = rootToken.SelectSingleNode("token").InnerText;
                            Program.clientProfile.inforelay = "https://" + rootToken.SelectSingleNode("inforelay").InnerText;
                            Program.clientProfile.webrelay = "https://" + rootToken.SelectSingleNode("webrelay").InnerText;
                            try
                            {
                                // The combo box text becomes the culture. An invalid name is
                                // ignored and the current culture stays.
                                var culture = new CultureInfo(comboBox1.Text);

                                Thread.CurrentThread.CurrentCulture = culture;
                                EvriNia.Strings.WinFormString.Culture = culture;
                            }
                            catch {
                            }
                            MainForm mf = new MainForm();
                            mf.Show();
                            // This form is hidden, not closed, so it stays alive alongside
                            // MainForm.
                            this.Hide();
                        }
                        else if (status == "2")
                        {
                            MessageBox.Show("Login Fail!!");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Login Fail!!");
                    }
                 }
            }
            else
            {
                this.Cursor = Cursors.Arrow;
                MessageBox.Show("Please input before submit!!");
            }
            // The cursor is reset on every path that returns normally.
            this.Cursor = Cursors.Arrow;
        }
        private bool validate()
        {
            // All three text boxes must be non-empty; the language combo box is not checked.
            if (string.IsNullOrEmpty(textId.Text) || string.IsNullOrEmpty(textPwd.Text) || string.IsNullOrEmpty(textBoxHome.Text))
            {

                return false;
            }
            return true;
        }

        /// <summary>
        /// This empty handler is wired to the Load event in InitializeComponent.
        /// </summary>
        private void LoginForm_Load(object sender, EventArgs e)
        {

        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are released only on explicit disposal.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.textId = new System.Windows.Forms.TextBox();
            this.textPwd = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.textBoxHome = new System.Windows.Forms.TextBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // textId
            // 
            this.textId.Location = new System.Drawing.Point(133, 21);
            this.textId.Name = "textId";
            this.textId.Size = new System.Drawing.Size(154, 22);
            this.textId.TabIndex = 0;
            // 
            // textPwd
            // 
            this.textPwd.Location = new System.Drawing.Point(133, 54);
            this.textPwd.Name = "textPwd";
            this.textPwd.Size = new System.Drawing.Size(154, 22);
            this.textPwd.TabIndex = 1;
            this.textPwd.UseSystemPasswordChar = true;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(115, 19);
            this.label1.TabIndex = 3;
            this.label1.Text = "ID";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(115, 19);
            this.label2.TabIndex = 4;
            this.label2.Text = "Password";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(212, 131);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 5;
            this.button1.Text = "Go";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBoxHome
            // 
            this.textBoxHome.Location = new System.Drawing.Point(187, 91);
            this.textBoxHome.Name = "textBoxHome";
            this.textBoxHome.Size = new System.Drawing.Size(100, 22);
            this.textBoxHome.TabIndex = 6;
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "zh-TW",
            "zh-CN",
            "en-US",
            "de-DE",
            "fr-FR",
            "it-IT",
            "ru-RU",
            "es-ES",
            "ja-JP",
            "ko-KR",
            "pt-PT"});
            this.comboBox1.Location = new System.Drawing.Point(60, 91);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(121, 20);
            this.comboBox1.TabIndex = 7;
            // 
            // LoginForm
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(307, 168);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.textBoxHome);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textPwd);
            this.Controls.Add(this.textId);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.Text = "LoginForm";
            this.Load += new System.EventHandler(this.LoginForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
