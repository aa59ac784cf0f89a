/*
 * Edits outgoing mail settings kept under the current user's registry key named by
 * Module1.strRegKey. The constructor loads stored values into the public fields, and the Load
 * event copies those fields into the controls. Save validates the controls, writes them back to
 * the fields and the registry, and closes with OK, so the public fields then hold the saved
 * values.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net.Mail;
using System.Windows.Forms;
using Microsoft.Win32;

namespace EvvaNex
{
	public partial class DlgMailSettings : Form
	{
		public string m_strAddress;

		public string m_strHost;

		public string m_strPort;

		public string m_strPswd;

		public bool m_bAutoBcc;

		private CheckBox CK_AUTO_BCC;

		public string m_strUserid;

		private TextBox TB_PORT;

		private TextBox TB_HOST;

		private TextBox TB_PSWD;

		private TextBox TB_USERID;

		private TextBox TB_ADDRESS;

		private Button BT_CANCEL;

		private Button BT_SAVE;

		private Label label10;

		private Label label9;

		private Label label8;

		private Label label4;

		private global::System.ComponentModel.Container components;

		public DlgMailSettings()
		{
			InitializeComponent();
			LoadData();
		}

		private void DisposeComponents()
		{
			if (components != null)
			{
				components.Dispose();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeComponents();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		/// <summary>
		/// Splits on commas and lets the MailAddress constructor validate each piece, catching its
		/// exceptions, including those for an empty piece, as false. With bMultiple false, two
		/// comma-separated addresses give two pieces and fail before any parsing.
		/// </summary>
		public bool MailAddressCheck(string strAddress, bool bMultiple)
		{
			try
			{
				string[] addresses = strAddress.Split(',');
				if (!bMultiple && addresses.Length != 1)
				{
					return false;
				}
				foreach (string address in addresses)
				{
					new MailAddress(address);
				}
			}
			catch (SystemException)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Reads the settings stored for the user; a field with nothing stored keeps its value.
		/// </summary>
		private void LoadData()
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Module1.strRegKey))
			{
				// The fields start as null and false, so with nothing stored the strings stay null
				// and auto-BCC stays off.
				m_strAddress = (string)key.GetValue("MailAddress", m_strAddress);
				m_strHost = (string)key.GetValue("MailHost", m_strHost);
				m_strPort = (string)key.GetValue("MailPort", m_strPort);
				m_strUserid = (string)key.GetValue("MailUserid", m_strUserid);
				m_strPswd = (string)key.GetValue("MailPswd", m_strPswd);
				// The flag is stored as the integer 1 or 0, matching what BT_SAVE_Click writes.
				m_bAutoBcc = (int)key.GetValue("MailAutoBcc", m_bAutoBcc ? 1 : 0) != 0;
			}
		}

		/// <summary>
		/// Each check returns early and moves focus to the box to mend; valid settings are stored
		/// and the dialog closes with OK.
		/// </summary>
		private void BT_SAVE_Click(object sender, global::System.EventArgs e)
		{
			int iPort;
			if (!MailAddressCheck(TB_ADDRESS.Text, false))
			{
				MessageBox.Show("正しい送信者メールアドレスを入力してください", "メール設定");
				TB_ADDRESS.Focus();
				return;
			}
			if (TB_HOST.Text == "")
			{
				MessageBox.Show("SMTPサーバを入力してください", "メール設定");
				TB_HOST.Focus();
				return;
			}
			// Any value int.TryParse accepts passes, including zero or negative numbers; the user
			// ID and password are saved without checks.
			if (!int.TryParse(TB_PORT.Text, out iPort))
			{
				MessageBox.Show("ポートは数字で入力してください", "メール設定");
				TB_PORT.Focus();
				return;
			}
			m_strAddress = TB_ADDRESS.Text;
			m_strHost = TB_HOST.Text;
			m_strPort = TB_PORT.Text;
			m_strUserid = TB_USERID.Text;
			m_strPswd = TB_PSWD.Text;
			m_bAutoBcc = CK_AUTO_BCC.Checked;
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Module1.strRegKey))
			{
				key.SetValue("MailAddress", m_strAddress);
				key.SetValue("MailHost", m_strHost);
				key.SetValue("MailPort", m_strPort);
				key.SetValue("MailUserid", m_strUserid);
				key.SetValue("MailPswd", m_strPswd);
				key.SetValue("MailAutoBcc", m_bAutoBcc ? 1 : 0);
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgMailSettings));
			TB_PORT = new global::System.Windows.Forms.TextBox();
			TB_HOST = new global::System.Windows.Forms.TextBox();
			TB_PSWD = new global::System.Windows.Forms.TextBox();
			TB_USERID = new global::System.Windows.Forms.TextBox();
			TB_ADDRESS = new global::System.Windows.Forms.TextBox();
			BT_CANCEL = new global::System.Windows.Forms.Button();
			BT_SAVE = new global::System.Windows.Forms.Button();
			label10 = new global::System.Windows.Forms.Label();
			label9 = new global::System.Windows.Forms.Label();
			label8 = new global::System.Windows.Forms.Label();
			label4 = new global::System.Windows.Forms.Label();
			CK_AUTO_BCC = new global::System.Windows.Forms.CheckBox();
			SuspendLayout();
			TB_PORT.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			TB_PORT.ImeMode = ImeMode.Disable;
			TB_PORT.Location = new Point(379, 41);
			TB_PORT.Name = "TB_PORT";
			TB_PORT.Size = new Size(58, 22);
			TB_PORT.TabIndex = 60;
			TB_PORT.Text = "25";
			TB_HOST.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			TB_HOST.ImeMode = ImeMode.Disable;
			TB_HOST.Location = new Point(146, 41);
			TB_HOST.Name = "TB_HOST";
			TB_HOST.Size = new Size(227, 22);
			TB_HOST.TabIndex = 59;
			TB_HOST.Text = "smtp.mail.example";
			TB_PSWD.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			TB_PSWD.ImeMode = ImeMode.Disable;
			TB_PSWD.Location = new Point(146, 99);
			TB_PSWD.Name = "TB_PSWD";
			TB_PSWD.PasswordChar = '*';
			TB_PSWD.Size = new Size(290, 22);
			TB_PSWD.TabIndex = 62;
			TB_PSWD.Text = "PASSWORD";
			TB_USERID.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			TB_USERID.ImeMode = ImeMode.Disable;
			TB_USERID.Location = new Point(146, 70);
			TB_USERID.Name = "TB_USERID";
			TB_USERID.Size = new Size(290, 22);
			TB_USERID.TabIndex = 61;
			TB_USERID.Text = "sender@mail.example";
			TB_ADDRESS.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			TB_ADDRESS.ImeMode = ImeMode.Disable;
			TB_ADDRESS.Location = new Point(146, 12);
			TB_ADDRESS.Margin = new Padding(4);
			TB_ADDRESS.Name = "TB_ADDRESS";
			TB_ADDRESS.Size = new Size(290, 22);
			TB_ADDRESS.TabIndex = 56;
			TB_ADDRESS.Text = "sender@mail.example";
			BT_CANCEL.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			BT_CANCEL.DialogResult = DialogResult.Cancel;
			BT_CANCEL.Location = new Point(327, 177);
			BT_CANCEL.Name = "BT_CANCEL";
			BT_CANCEL.Size = new Size(109, 38);
			BT_CANCEL.TabIndex = 71;
			BT_CANCEL.Text = "キャンセル";
			BT_CANCEL.UseVisualStyleBackColor = true;
			BT_SAVE.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			BT_SAVE.Location = new Point(8, 177);
			BT_SAVE.Name = "BT_SAVE";
			BT_SAVE.Size = new Size(109, 38);
			BT_SAVE.TabIndex = 70;
			BT_SAVE.Text = "保存";
			BT_SAVE.UseVisualStyleBackColor = true;
			BT_SAVE.Click += new EventHandler(BT_SAVE_Click);
			label10.AutoSize = true;
			label10.Location = new Point(5, 44);
			label10.Name = "label10";
			label10.Size = new Size(132, 15);
			label10.TabIndex = 66;
			label10.Text = "SMTPサーバ／ポート";
			label9.AutoSize = true;
			label9.Location = new Point(43, 102);
			label9.Name = "label9";
			label9.Size = new Size(94, 15);
			label9.TabIndex = 65;
			label9.Text = "送信パスワード";
			label8.AutoSize = true;
			label8.Location = new Point(50, 73);
			label8.Name = "label8";
			label8.Size = new Size(87, 15);
			label8.TabIndex = 64;
			label8.Text = "送信ユーザID";
			label4.AutoSize = true;
			label4.Location = new Point(7, 15);
			label4.Margin = new Padding(4, 0, 4, 0);
			label4.Name = "label4";
			label4.Size = new Size(130, 15);
			label4.TabIndex = 63;
			label4.Text = "送信者メールアドレス";
			CK_AUTO_BCC.AutoSize = true;
			CK_AUTO_BCC.Checked = true;
			CK_AUTO_BCC.CheckState = CheckState.Checked;
			CK_AUTO_BCC.Location = new Point(71, 140);
			CK_AUTO_BCC.Name = "CK_AUTO_BCC";
			CK_AUTO_BCC.Size = new Size(313, 19);
			CK_AUTO_BCC.TabIndex = 72;
			CK_AUTO_BCC.Text = "送信者メールアドレスを自動的にBCCに設定する";
			CK_AUTO_BCC.UseVisualStyleBackColor = true;
			AutoScaleDimensions = new SizeF(8f, 15f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(449, 228);
			Controls.Add(CK_AUTO_BCC);
			Controls.Add(TB_PORT);
			Controls.Add(TB_HOST);
			Controls.Add(TB_PSWD);
			Controls.Add(TB_USERID);
			Controls.Add(TB_ADDRESS);
			Controls.Add(BT_CANCEL);
			Controls.Add(BT_SAVE);
			Controls.Add(label10);
			Controls.Add(label9);
			Controls.Add(label8);
			Controls.Add(label4);
			Font = new Font("MS UI Gothic", 11.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Icon = (Icon)resources.GetObject("$this.Icon");
			Margin = new Padding(4);
			Name = "DlgMailSettings";
			SizeGripStyle = SizeGripStyle.Hide;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "メール設定";
			Load += new EventHandler(DlgMailSettings_Load);
			ResumeLayout(false);
			PerformLayout();
		}

		private void DlgMailSettings_Load(object sender, global::System.EventArgs e)
		{
			// Runs when the form loads, after the constructor's LoadData, so these values replace
			// the designer's sample texts and the checked box; a null field shows as an empty box.
			TB_ADDRESS.Text = m_strAddress;
			TB_HOST.Text = m_strHost;
			TB_PORT.Text = m_strPort;
			TB_PSWD.Text = m_strPswd;
			TB_USERID.Text = m_strUserid;
			CK_AUTO_BCC.Checked = m_bAutoBcc;
		}
	}
}
