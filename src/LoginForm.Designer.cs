#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Excel4Cytetia
{
    public class LoginForm : global::System.Windows.Forms.Form
    {


		private static bool ValidationCallback(
			  object sender
			, System.Security.Cryptography.X509Certificates.X509Certificate certificate
			, System.Security.Cryptography.X509Certificates.X509Chain chain
			, System.Net.Security.SslPolicyErrors sslPolicyErrors)
		{
			return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
		}

		private Excel4Cytetia.Logic.AccountService accountService;
		public Excel4Cytetia.CytetiaSvc.Cytetia cytetiaClient;
		public string userId;

		private void SetControlState(bool savePass)
		{
			cbSavePass.Checked =
				rbMonth.Enabled =
				rbWeek.Enabled =
				rbIndefintely.Enabled = savePass;
		}

		private int RememberPasswordForInitialValue;
		private bool ReenterCredentialsInitialValue = Excel4Cytetia.Logic.CytetiaAccounts.HighSecurity;
		private bool passwordChanged;
		private ManageAccountsForm selectAccount;

		public LoginForm()
		{
			FormInit(Excel4Cytetia.Logic.CytetiaAccounts.DefaultService);
		}

		public LoginForm(Excel4Cytetia.Logic.AccountService service, bool hideMultiAccount = false)
		{
			FormInit(service);

			if (hideMultiAccount)
			{
				pictureBox2.Visible = chkMultiAccount.Visible = lnkMultiAccount.Visible = false;
			}
		}

		private void FormInit(Excel4Cytetia.Logic.AccountService service)
		{
			if (System.Configuration.ConfigurationManager.AppSettings["IgnoreSSLErrors"] != null)
			{
				System.Net.ServicePointManager.ServerCertificateValidationCallback =
					ValidationCallback;
			}
			InitializeComponent();


			pictureBox1.MouseHover += (object sender, EventArgs arguments) =>
				toolTip1.Show("Checked - When you double click 'View in ObviVel' you'll have to re-enter your credentials on the browser if you aren't already logged in.\n"
						+ "          This is more secure because if even someone uses your saved credentials on Excel they can't access your ObviVel account.\n"
						+ "Unchecked - You'll be logged to ObviVel automatically when you double click 'View in ObviVel'."
						, pictureBox1, 0, 20);
			pictureBox1.MouseLeave += (object sender, EventArgs arguments) => toolTip1.Hide(pictureBox1);
			pictureBox2.MouseHover += (object sender, EventArgs arguments) =>
				toolTip1.Show("Enable this option if you have several ObviVel accounts and want to aggregate data from both in reports.",
						pictureBox2, 0, 20);
			pictureBox2.MouseLeave += (object sender, EventArgs arguments) => toolTip1.Hide(pictureBox2);
			pictureBox3.MouseHover += (object sender, EventArgs arguments) => toolTip1.Show("If you login with Federated Authentication (often referred to as Single Sign On, SSO) – use this option."
				, pictureBox3, 0, 20);
			pictureBox3.MouseLeave += (object sender, EventArgs arguments) => toolTip1.Hide(pictureBox3);

			Init(service);
		}


		private void SetFedAuthLabel()
		{
			lblOrgNumber.Text = (chkConnectFA.Checked && accountService.OrganizationNumber > 0 && !String.IsNullOrEmpty(accountService.Name)) ? "(" + accountService.Name + ")": "";
		}


		private void Init(Excel4Cytetia.Logic.AccountService service)
		{
			accountService = service;
			chkMultiAccount.Checked = Excel4Cytetia.Logic.CytetiaAccounts.EnableMultipleAccounts;

			tbUser.Text = service.UserName;
			txtProxyUser.Text = Excel4Cytetia.Properties.Settings.Default.ProxyUser;

			cbHighSecurity.Checked = Excel4Cytetia.Logic.CytetiaAccounts.HighSecurity;

			int PasswordForInterval;
			if (!int.TryParse(Excel4Cytetia.Logic.CytetiaAccounts.RememberPasswordFor, out PasswordForInterval))
			{
				PasswordForInterval = 7; // default is 7 days
			}

			RememberPasswordForInitialValue = PasswordForInterval;

			switch (PasswordForInterval)
			{
				case 7:
					rbWeek.Checked = true;
					break;
				case 30:
					rbMonth.Checked = true;
					break;
				default:
					rbIndefintely.Checked = true;
					break;
			}

			string initialPassword = service.Password;


			SetControlState(Excel4Cytetia.Logic.CytetiaAccounts.RememberPassword);
			if (!String.IsNullOrEmpty(service.SecuritySetOn))
			{
				try
				{
					var securityDate = DateTime.Parse(service.SecuritySetOn);
					var days = ((DateTime.Today - securityDate.Date).Days);
					if (PasswordForInterval == 0 || (days >= 0 && days <= PasswordForInterval))
					{
						tbPassword.Text = initialPassword;
						txtProxyPassword.Text = Utils.Decrypt(Excel4Cytetia.Properties.Settings.Default.ProxyPassword);
						passwordChanged = false;
						tbPassword.Enabled = false;
						btnChangePassword.Visible = true;
					}
				}
				catch
				{
				}
			}
			else
			{
				tbPassword.Text = "";
				tbPassword.Enabled = true;
			}
			chkConnectFA.Checked = service.UseFederatedAuth;
			SetFedAuthLabel();

			if (!service.UseFederatedAuth && string.IsNullOrEmpty(tbPassword.Text))
				EnableChangePassword();

			if (Excel4Cytetia.Properties.Settings.Default.UseProxy)
			{
				cbProxy.Checked = true;
				tbProxy.Text = Excel4Cytetia.Properties.Settings.Default.Proxy;
			}

			var sRemap = new System.Uri(Excel4Cytetia.Properties.Settings.Default.Excel4Cytetia_CytetiaSvc_Cytetia);
		}

		private void btn_OK_Click(object sender, EventArgs e)
		{
			if (chkConnectFA.Checked == false)
			{
				if (string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(Password))
				{
					MessageBox.Show("First fill in your user name and password.", "Login");
					return;
				}

				if (!String.IsNullOrEmpty(errorProvider1.GetError(tbUser)) || !String.IsNullOrEmpty(errorProvider1.GetError(tbPassword)))
					return;


				accountService.UserName = tbUser.Text;
			}
			else if (accountService.OrganizationNumber == 0 || string.IsNullOrEmpty(accountService.OauthToken))
			{
				SetFederatedAuth();
				return;
			}

			Cursor = Cursors.WaitCursor;

			try
			{
				Excel4Cytetia.Properties.Settings.Default.Proxy = cbProxy.Checked ? tbProxy.Text : String.Empty;
				Excel4Cytetia.Properties.Settings.Default.UseProxy = cbProxy.Checked;
				Excel4Cytetia.Properties.Settings.Default.ProxyUser = txtProxyUser.Text;

				if (accountService.account == null)
				{
					accountService.account = new Excel4Cytetia.Logic.LoginComponent(accountService);
				}

				var loginResponse = accountService.account.Login(
					tbUser.Text,
					tbPassword.Text,
					Excel4Cytetia.Properties.Settings.Default.UseProxy,
					Excel4Cytetia.Properties.Settings.Default.Proxy,
					Excel4Cytetia.Properties.Settings.Default.ProxyUser,
					txtProxyPassword.Text, chkConnectFA.Checked
					);


				if (loginResponse.ResultCode == Excel4Cytetia.Logic.LoginComponent.LoginResults.Update)
				{
					var mandatory = loginResponse.LoginResult.ClientVersionInfo.MustUpgrade;

					var dr = MessageBox.Show(this, loginResponse.Message, "ObviVel Client",
						mandatory ? MessageBoxButtons.OKCancel : MessageBoxButtons.YesNo,
						mandatory ? MessageBoxIcon.Warning : MessageBoxIcon.Information,
						MessageBoxDefaultButton.Button1);

					if (dr == DialogResult.OK || dr == DialogResult.Yes)
					{
						System.Diagnostics.Process.Start(loginResponse.LoginResult.ClientVersionInfo.Url);
						Application.Exit();
					}
					if (mandatory) return;
				}
				// A declined optional update goes on as a successful login.
				if (loginResponse.ResultCode == Excel4Cytetia.Logic.LoginComponent.LoginResults.Error)
				{
					MessageBox.Show(loginResponse.Message, "Error!");
					DialogResult = DialogResult.None;
				}
				else
				{
					DialogResult = DialogResult.OK;
					accountService.Id = loginResponse.OrgId;
					accountService.Name = loginResponse.OrgName;
					accountService.UserDisplayName = loginResponse.UserDisplayName;
					accountService.UseFederatedAuth = chkConnectFA.Checked;

					if (cbSavePass.Checked)
					{
						accountService.Password = tbPassword.Text;
						Excel4Cytetia.Properties.Settings.Default.ProxyPassword = Utils.Encrypt(txtProxyPassword.Text);
					}
					else
					{
						accountService.Password = String.Empty;
						Excel4Cytetia.Properties.Settings.Default.ProxyPassword = String.Empty;
					}
				}

				Excel4Cytetia.Logic.CytetiaAccounts.HighSecurity = cbHighSecurity.Checked;
				if (passwordChanged)
				{
					accountService.SecuritySetOn = DateTime.Now.ToString();
				}

				Excel4Cytetia.Logic.CytetiaAccounts.RememberPassword = cbSavePass.Checked;

				Excel4Cytetia.Logic.CytetiaAccounts.RememberPasswordFor =
					(rbIndefintely.Checked ? 0 : rbMonth.Checked ? 30 : 7).ToString();
			}
			finally
			{
				Excel4Cytetia.Properties.Settings.Default.Save();
				Excel4Cytetia.Logic.CytetiaAccounts.EnableMultipleAccounts = chkMultiAccount.Checked;
				Excel4Cytetia.Logic.CytetiaAccounts.Save(null);

				Cursor = Cursors.Default;
			}
		}

		void LoginForm_Activated(object sender, EventArgs e)
		{
			if (this.tbUser.Text != "")
				this.tbPassword.Focus();
		}

		public string Username { get { return tbUser.Text; } }
		public string Password { get { return tbPassword.Text; } }

		private void btn_cancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void linkForgotUName_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("https://app.cytetia.com/Cytetia/Pages/Service/ForgotLoginName.aspx");
		}

		private void linkForgotPass_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("https://app.cytetia.com/Cytetia/Pages/Service/ForgotPassword.aspx");
		}

		private void cbProxy_CheckedChanged(object sender, EventArgs e)
		{
			lblProxyPassword.Visible = lblPRoxyUser.Visible = txtProxyPassword.Visible = txtProxyUser.Visible = tbProxy.Enabled = cbProxy.Checked;
		}

		private void cbHighSecurity_CheckedChanged(object sender, EventArgs e)
		{
			if (!cbHighSecurity.Checked && !passwordChanged && ReenterCredentialsInitialValue)
			{
				var dr = MessageBox.Show("You'll have to re-enter your password. Continue?", "Disable Re-enter credentials"
					, MessageBoxButtons.OKCancel);


				if (dr == System.Windows.Forms.DialogResult.OK)
				{
					EnableChangePassword(Focus: true);
				}
				else
				{
					cbHighSecurity.Checked = true;
				}
			}
		}

		private void cbSavePass_CheckedChanged(object sender, EventArgs e)
		{
			SetControlState(cbSavePass.Checked);
		}

		private void rbMonth_Click(object sender, EventArgs e)
		{
			if (!passwordChanged && RememberPasswordForInitialValue == 7 && rbMonth.Enabled)
			{
				if (MessageBox.Show("You'll have to re-enter your password. Continue?", "Remember password"
					, MessageBoxButtons.OKCancel) != DialogResult.OK)
				{
					rbWeek.Checked = true;
				}
				else
					EnableChangePassword(Focus: true);
			}
		}

		private void rbIndefintely_Click(object sender, EventArgs e)
		{
			if (!passwordChanged && RememberPasswordForInitialValue > 0 && rbIndefintely.Enabled)
			{
				if (MessageBox.Show("You'll have to re-enter your password. Continue?", "Remember password"
					, MessageBoxButtons.OKCancel) != DialogResult.OK)
				{
					if (RememberPasswordForInitialValue == 30)
						rbMonth.Checked = true;
					else
						rbWeek.Checked = true;
				}
				else
					EnableChangePassword(Focus: true);
			}
		}

		private void tbPassword_TextChanged(object sender, EventArgs e)
		{
			this.passwordChanged = true;
		}

		private void btnChangePassword_Click(object sender, EventArgs e)
		{
			EnableChangePassword(Focus: true);
		}

		private void tbUser_TextChanged(object sender, EventArgs e)
		{
			EnableChangePassword();
		}

		private void EnableChangePassword(bool Focus = false)
		{
			this.tbPassword.Text = "";
			this.tbPassword.Enabled = true;
			this.btnChangePassword.Visible = false;
			if (Focus)
				tbPassword.Focus();
		}

		private void btnManageAccounts_Click(object sender, EventArgs e)
		{
			if (selectAccount == null)
			{
				selectAccount = new ManageAccountsForm();
			}

			if (selectAccount.ShowDialog() == DialogResult.OK)
			{
				Excel4Cytetia.Logic.AccountService acc = selectAccount.SelectedAccount;
				if (acc != null)
				{
					accountService = acc;
					Init(acc);

					if (!string.IsNullOrEmpty(acc.Password))
					{
						btn_OK_Click(null, null);
					}
				}
			}
		}

		private void lnkMultiAccount_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (!chkMultiAccount.Checked)
			{
				chkMultiAccount.Checked = true;
				Excel4Cytetia.Logic.CytetiaAccounts.EnableMultipleAccounts = true;
			}

			if (selectAccount == null)
			{
				selectAccount = new ManageAccountsForm();
			}

			if (selectAccount.ShowDialog() == DialogResult.OK)
			{
				Excel4Cytetia.Logic.AccountService acc = selectAccount.SelectedAccount;
				if (acc != null)
				{
					accountService = acc;
					if (!acc.account.IsLoggedIn)
					{
						Init(acc);

						if (!string.IsNullOrEmpty(acc.Password))
						{
							btn_OK_Click(null, null);
						}
					}
					else
					{
						Close();
					}
				}
			}
		}

		private void tbUser_Validating(object sender, CancelEventArgs e)
		{
			if (!chkConnectFA.Checked && Excel4Cytetia.Logic.CytetiaAccounts.accounts.Any(ac => (ac.UserName == tbUser.Text) && !ReferenceEquals(ac, accountService)))
			{
				errorProvider1.SetError(tbUser, "This user name was already user for a different account");
				return;
			}
			if (!chkConnectFA.Checked && string.IsNullOrEmpty(tbUser.Text))
			{
				errorProvider1.SetError(tbUser, "User name cannot be empty");
				return;
			}
			errorProvider1.SetError(tbUser, string.Empty);
		}

		private void tbPassword_Validating(object sender, CancelEventArgs e)
		{
			if (!chkConnectFA.Checked && string.IsNullOrEmpty(tbPassword.Text))
			{
				errorProvider1.SetError(tbPassword, "Password cannot be empty");
				return;
			}
			errorProvider1.SetError(tbPassword, string.Empty);
		}

		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			SetFederatedAuth();
		}

		private void SetFederatedAuth()
		{
			if (!chkConnectFA.Checked)
			{
				chkConnectFA.Checked = true;
				Application.DoEvents();
			}
			using (var org = new OrganizationID())
			{
				// Default OrganzationID to the id we already detected
				org.OrgID = accountService.OrganizationNumber;

				if (org.ShowDialog() == DialogResult.OK)
				{
					var SSO = new SSOAuth();
					SSO.OrgID = org.OrgID;
					var result = SSO.ShowDialog();
					SSO.Dispose();
					Application.DoEvents();
					if (result == DialogResult.OK)
					{
						var token = SSO.Token;
						accountService.OauthToken = token;
						accountService.UseFederatedAuth = true;

						accountService.account.OAuthToken = token;
						accountService.account.UseFederatedAuth = true;
						accountService.account.APISession = SSO.APIKey;

						accountService.account.OrganizationNumber = accountService.OrganizationNumber = org.OrgID;

						btn_OK_Click(null, null);
					}
				}
				else
				{
					// User pressed cancel
					chkConnectFA.Checked = false;
				}
			}
		}

		private void chkConnectFA_CheckedChanged(object sender, EventArgs e)
		{
			if (chkConnectFA.Checked)
			{
				errorProvider1.SetError(tbPassword, "");
				errorProvider1.SetError(tbUser, "");
				btnChangePassword.Visible = false;
				tbPassword.Text = tbUser.Text = "";
				tbPassword.Enabled = tbUser.Enabled = false;
			}
			else
			{
				tbPassword.Enabled = tbUser.Enabled = true;
			}
			SetFedAuthLabel();
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Excel4Cytetia.LoginForm));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbUser = new System.Windows.Forms.TextBox();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.linkForgotPass = new System.Windows.Forms.LinkLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnChangePassword = new System.Windows.Forms.Button();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lnkMultiAccount = new System.Windows.Forms.LinkLabel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.chkMultiAccount = new System.Windows.Forms.CheckBox();
            this.txtProxyPassword = new System.Windows.Forms.TextBox();
            this.txtProxyUser = new System.Windows.Forms.TextBox();
            this.lblProxyPassword = new System.Windows.Forms.Label();
            this.lblPRoxyUser = new System.Windows.Forms.Label();
            this.rbIndefintely = new System.Windows.Forms.RadioButton();
            this.rbMonth = new System.Windows.Forms.RadioButton();
            this.rbWeek = new System.Windows.Forms.RadioButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.cbHighSecurity = new System.Windows.Forms.CheckBox();
            this.tbProxy = new System.Windows.Forms.TextBox();
            this.cbProxy = new System.Windows.Forms.CheckBox();
            this.cbSavePass = new System.Windows.Forms.CheckBox();
            this.chkConnectFA = new System.Windows.Forms.CheckBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.lblOrgNumber = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "User name";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Password";
            // 
            // tbUser
            // 
            this.tbUser.Location = new System.Drawing.Point(84, 11);
            this.tbUser.Name = "tbUser";
            this.tbUser.Size = new System.Drawing.Size(209, 20);
            this.tbUser.TabIndex = 10;
            this.tbUser.TextChanged += new System.EventHandler(this.tbUser_TextChanged);
            this.tbUser.Validating += new System.ComponentModel.CancelEventHandler(this.tbUser_Validating);
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(84, 37);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(209, 20);
            this.tbPassword.TabIndex = 20;
            this.tbPassword.TextChanged += new System.EventHandler(this.tbPassword_TextChanged);
            this.tbPassword.Validating += new System.ComponentModel.CancelEventHandler(this.tbPassword_Validating);
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(261, 323);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 90;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(342, 323);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 100;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // linkForgotPass
            // 
            this.linkForgotPass.AutoSize = true;
            this.linkForgotPass.Location = new System.Drawing.Point(13, 302);
            this.linkForgotPass.Name = "linkForgotPass";
            this.linkForgotPass.Size = new System.Drawing.Size(114, 13);
            this.linkForgotPass.TabIndex = 190;
            this.linkForgotPass.TabStop = true;
            this.linkForgotPass.Text = "Forgot your password?";
            this.linkForgotPass.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkForgotPass_LinkClicked);
            // 
            // btnChangePassword
            // 
            this.btnChangePassword.Location = new System.Drawing.Point(299, 36);
            this.btnChangePassword.Name = "btnChangePassword";
            this.btnChangePassword.Size = new System.Drawing.Size(64, 21);
            this.btnChangePassword.TabIndex = 30;
            this.btnChangePassword.Text = "Change";
            this.btnChangePassword.UseVisualStyleBackColor = true;
            this.btnChangePassword.Visible = false;
            this.btnChangePassword.Click += new System.EventHandler(this.btnChangePassword_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lnkMultiAccount);
            this.groupBox1.Controls.Add(this.pictureBox2);
            this.groupBox1.Controls.Add(this.chkMultiAccount);
            this.groupBox1.Controls.Add(this.txtProxyPassword);
            this.groupBox1.Controls.Add(this.txtProxyUser);
            this.groupBox1.Controls.Add(this.lblProxyPassword);
            this.groupBox1.Controls.Add(this.lblPRoxyUser);
            this.groupBox1.Controls.Add(this.rbIndefintely);
            this.groupBox1.Controls.Add(this.rbMonth);
            this.groupBox1.Controls.Add(this.rbWeek);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.cbHighSecurity);
            this.groupBox1.Controls.Add(this.tbProxy);
            this.groupBox1.Controls.Add(this.cbProxy);
            this.groupBox1.Controls.Add(this.cbSavePass);
            this.groupBox1.Location = new System.Drawing.Point(16, 86);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(401, 213);
            this.groupBox1.TabIndex = 198;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Global Login Settings";
            // 
            // lnkMultiAccount
            // 
            this.lnkMultiAccount.AutoSize = true;
            this.lnkMultiAccount.Location = new System.Drawing.Point(71, 21);
            this.lnkMultiAccount.Name = "lnkMultiAccount";
            this.lnkMultiAccount.Size = new System.Drawing.Size(89, 13);
            this.lnkMultiAccount.TabIndex = 212;
            this.lnkMultiAccount.TabStop = true;
            this.lnkMultiAccount.Text = "multiple accounts";
            this.lnkMultiAccount.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkMultiAccount_LinkClicked);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::Excel4Cytetia.Properties.Resources.qm;
            this.pictureBox2.Location = new System.Drawing.Point(368, 21);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(17, 15);
            this.pictureBox2.TabIndex = 210;
            this.pictureBox2.TabStop = false;
            // 
            // chkMultiAccount
            // 
            this.chkMultiAccount.AutoSize = true;
            this.chkMultiAccount.Location = new System.Drawing.Point(15, 19);
            this.chkMultiAccount.Name = "chkMultiAccount";
            this.chkMultiAccount.Size = new System.Drawing.Size(59, 17);
            this.chkMultiAccount.TabIndex = 211;
            this.chkMultiAccount.Text = "Enable";
            this.chkMultiAccount.UseVisualStyleBackColor = true;
            // 
            // txtProxyPassword
            // 
            this.txtProxyPassword.Location = new System.Drawing.Point(155, 176);
            this.txtProxyPassword.Name = "txtProxyPassword";
            this.txtProxyPassword.PasswordChar = '*';
            this.txtProxyPassword.Size = new System.Drawing.Size(209, 20);
            this.txtProxyPassword.TabIndex = 209;
            this.txtProxyPassword.Visible = false;
            // 
            // txtProxyUser
            // 
            this.txtProxyUser.Location = new System.Drawing.Point(155, 151);
            this.txtProxyUser.Name = "txtProxyUser";
            this.txtProxyUser.Size = new System.Drawing.Size(209, 20);
            this.txtProxyUser.TabIndex = 208;
            this.txtProxyUser.Visible = false;
            // 
            // lblProxyPassword
            // 
            this.lblProxyPassword.AutoSize = true;
            this.lblProxyPassword.Location = new System.Drawing.Point(46, 179);
            this.lblProxyPassword.Name = "lblProxyPassword";
            this.lblProxyPassword.Size = new System.Drawing.Size(82, 13);
            this.lblProxyPassword.TabIndex = 207;
            this.lblProxyPassword.Text = "Proxy Password";
            this.lblProxyPassword.Visible = false;
            // 
            // lblPRoxyUser
            // 
            this.lblPRoxyUser.AutoSize = true;
            this.lblPRoxyUser.Location = new System.Drawing.Point(45, 151);
            this.lblPRoxyUser.Name = "lblPRoxyUser";
            this.lblPRoxyUser.Size = new System.Drawing.Size(87, 13);
            this.lblPRoxyUser.TabIndex = 206;
            this.lblPRoxyUser.Text = "Proxy User name";
            this.lblPRoxyUser.Visible = false;
            // 
            // rbIndefintely
            // 
            this.rbIndefintely.AutoSize = true;
            this.rbIndefintely.Location = new System.Drawing.Point(177, 70);
            this.rbIndefintely.Name = "rbIndefintely";
            this.rbIndefintely.Size = new System.Drawing.Size(138, 17);
            this.rbIndefintely.TabIndex = 202;
            this.rbIndefintely.Text = "Until password changes";
            this.rbIndefintely.UseVisualStyleBackColor = true;
            this.rbIndefintely.Click += new System.EventHandler(this.rbIndefintely_Click);
            // 
            // rbMonth
            // 
            this.rbMonth.AutoSize = true;
            this.rbMonth.Location = new System.Drawing.Point(106, 70);
            this.rbMonth.Name = "rbMonth";
            this.rbMonth.Size = new System.Drawing.Size(62, 17);
            this.rbMonth.TabIndex = 201;
            this.rbMonth.Text = "30 days";
            this.rbMonth.UseVisualStyleBackColor = true;
            this.rbMonth.Click += new System.EventHandler(this.rbMonth_Click);
            // 
            // rbWeek
            // 
            this.rbWeek.AutoSize = true;
            this.rbWeek.Checked = true;
            this.rbWeek.Location = new System.Drawing.Point(36, 70);
            this.rbWeek.Name = "rbWeek";
            this.rbWeek.Size = new System.Drawing.Size(56, 17);
            this.rbWeek.TabIndex = 200;
            this.rbWeek.TabStop = true;
            this.rbWeek.Text = "7 days";
            this.rbWeek.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Excel4Cytetia.Properties.Resources.qm;
            this.pictureBox1.Location = new System.Drawing.Point(368, 95);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(17, 15);
            this.pictureBox1.TabIndex = 198;
            this.pictureBox1.TabStop = false;
            // 
            // cbHighSecurity
            // 
            this.cbHighSecurity.AutoSize = true;
            this.cbHighSecurity.Checked = true;
            this.cbHighSecurity.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbHighSecurity.Location = new System.Drawing.Point(15, 93);
            this.cbHighSecurity.Name = "cbHighSecurity";
            this.cbHighSecurity.Size = new System.Drawing.Size(240, 17);
            this.cbHighSecurity.TabIndex = 203;
            this.cbHighSecurity.Text = "Re-enter credentials to view in ObviVel";
            this.cbHighSecurity.UseVisualStyleBackColor = true;
            this.cbHighSecurity.CheckedChanged += new System.EventHandler(this.cbHighSecurity_CheckedChanged);
            // 
            // tbProxy
            // 
            this.tbProxy.Enabled = false;
            this.tbProxy.Location = new System.Drawing.Point(85, 125);
            this.tbProxy.Name = "tbProxy";
            this.tbProxy.Size = new System.Drawing.Size(279, 20);
            this.tbProxy.TabIndex = 205;
            // 
            // cbProxy
            // 
            this.cbProxy.AutoSize = true;
            this.cbProxy.Location = new System.Drawing.Point(14, 125);
            this.cbProxy.Name = "cbProxy";
            this.cbProxy.Size = new System.Drawing.Size(55, 17);
            this.cbProxy.TabIndex = 204;
            this.cbProxy.Text = "Proxy:";
            this.cbProxy.UseVisualStyleBackColor = true;
            this.cbProxy.CheckedChanged += new System.EventHandler(this.cbProxy_CheckedChanged);
            // 
            // cbSavePass
            // 
            this.cbSavePass.AutoSize = true;
            this.cbSavePass.Location = new System.Drawing.Point(14, 47);
            this.cbSavePass.Name = "cbSavePass";
            this.cbSavePass.Size = new System.Drawing.Size(156, 17);
            this.cbSavePass.TabIndex = 199;
            this.cbSavePass.Text = "Remember my password for";
            this.cbSavePass.UseVisualStyleBackColor = true;
            this.cbSavePass.CheckedChanged += new System.EventHandler(this.cbSavePass_CheckedChanged);
            // 
            // chkConnectFA
            // 
            this.chkConnectFA.AutoSize = true;
            this.chkConnectFA.Location = new System.Drawing.Point(16, 63);
            this.chkConnectFA.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.chkConnectFA.Name = "chkConnectFA";
            this.chkConnectFA.Padding = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.chkConnectFA.Size = new System.Drawing.Size(48, 23);
            this.chkConnectFA.TabIndex = 199;
            this.chkConnectFA.Text = "Use";
            this.chkConnectFA.UseVisualStyleBackColor = true;
            this.chkConnectFA.CheckedChanged += new System.EventHandler(this.chkConnectFA_CheckedChanged);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(61, 63);
            this.linkLabel1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Padding = new System.Windows.Forms.Padding(3, 5, 0, 3);
            this.linkLabel1.Size = new System.Drawing.Size(129, 21);
            this.linkLabel1.TabIndex = 200;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Federated Authentication";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // lblOrgNumber
            // 
            this.lblOrgNumber.Location = new System.Drawing.Point(190, 63);
            this.lblOrgNumber.Margin = new System.Windows.Forms.Padding(3);
            this.lblOrgNumber.Name = "lblOrgNumber";
            this.lblOrgNumber.Padding = new System.Windows.Forms.Padding(3, 6, 3, 0);
            this.lblOrgNumber.Size = new System.Drawing.Size(190, 21);
            this.lblOrgNumber.TabIndex = 201;
            this.lblOrgNumber.Text = "(Fed)";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::Excel4Cytetia.Properties.Resources.qm;
            this.pictureBox3.Location = new System.Drawing.Point(384, 70);
            this.pictureBox3.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(16, 16);
            this.pictureBox3.TabIndex = 211;
            this.pictureBox3.TabStop = false;
            // 
            // LoginForm
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(440, 358);
            this.Controls.Add(this.chkConnectFA);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.lblOrgNumber);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnChangePassword);
            this.Controls.Add(this.linkForgotPass);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.tbUser);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LoginForm";
            this.Text = "Login with ObviVel credentials";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbUser;
		private System.Windows.Forms.TextBox tbPassword;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_cancel;
		private System.Windows.Forms.LinkLabel linkForgotPass;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button btnChangePassword;
		private System.Windows.Forms.ErrorProvider errorProvider1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.LinkLabel lnkMultiAccount;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.CheckBox chkMultiAccount;
		private System.Windows.Forms.TextBox txtProxyPassword;
		private System.Windows.Forms.TextBox txtProxyUser;
		private System.Windows.Forms.Label lblProxyPassword;
		private System.Windows.Forms.Label lblPRoxyUser;
		private System.Windows.Forms.RadioButton rbIndefintely;
		private System.Windows.Forms.RadioButton rbMonth;
		private System.Windows.Forms.RadioButton rbWeek;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.CheckBox cbHighSecurity;
		private System.Windows.Forms.TextBox tbProxy;
		private System.Windows.Forms.CheckBox cbProxy;
		private System.Windows.Forms.CheckBox cbSavePass;
		private System.Windows.Forms.CheckBox chkConnectFA;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.Label lblOrgNumber;
		private System.Windows.Forms.PictureBox pictureBox3;
	}
}
