/*
 * A dialog that takes a new password twice and sends it to the server through
 * Module1.GetHttpValue. It then calls Authenticate on a fresh DlgPassword with the new password
 * and closes, while a check box toggles masking of both boxes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EvvaNex
{
	public class DlgChangePassword : Form
	{
		private Button BT_CANCEL;

		private Button BT_OK;

		private Label label6;

		private TextBox TB_CONFIRM;

		private Label label5;

		private TextBox TB_NEWPASSWORD;

		private Label label4;

		private CheckBox CK_SHOWPASSWORD;

		private global::System.ComponentModel.Container components;

		public DlgChangePassword()
		{
			InitializeComponent();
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

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgChangePassword));
			BT_CANCEL = new global::System.Windows.Forms.Button();
			BT_OK = new global::System.Windows.Forms.Button();
			label6 = new global::System.Windows.Forms.Label();
			TB_CONFIRM = new global::System.Windows.Forms.TextBox();
			label5 = new global::System.Windows.Forms.Label();
			TB_NEWPASSWORD = new global::System.Windows.Forms.TextBox();
			label4 = new global::System.Windows.Forms.Label();
			CK_SHOWPASSWORD = new global::System.Windows.Forms.CheckBox();
			SuspendLayout();
			BT_CANCEL.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			BT_CANCEL.DialogResult = DialogResult.Cancel;
			BT_CANCEL.Location = new Point(321, 129);
			BT_CANCEL.Margin = new Padding(4);
			BT_CANCEL.Name = "BT_CANCEL";
			BT_CANCEL.Size = new Size(105, 35);
			BT_CANCEL.TabIndex = 20;
			BT_CANCEL.Text = "キャンセル";
			BT_CANCEL.UseVisualStyleBackColor = true;
			BT_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			BT_OK.Location = new Point(13, 129);
			BT_OK.Margin = new Padding(4);
			BT_OK.Name = "BT_OK";
			BT_OK.Size = new Size(105, 35);
			BT_OK.TabIndex = 19;
			BT_OK.Text = "保存";
			BT_OK.UseVisualStyleBackColor = true;
			BT_OK.Click += new EventHandler(BT_OK_Click);
			label6.AutoSize = true;
			label6.Location = new Point(26, 84);
			label6.Name = "label6";
			label6.Size = new Size(355, 15);
			label6.TabIndex = 18;
			label6.Text = "確認のため新パスワードは上下に同じものを入力してください";
			TB_CONFIRM.ImeMode = ImeMode.Disable;
			TB_CONFIRM.Location = new Point(97, 48);
			TB_CONFIRM.Name = "TB_CONFIRM";
			TB_CONFIRM.PasswordChar = '*';
			TB_CONFIRM.ShortcutsEnabled = false;
			TB_CONFIRM.Size = new Size(244, 22);
			TB_CONFIRM.TabIndex = 1;
			label5.AutoSize = true;
			label5.Location = new Point(24, 51);
			label5.Name = "label5";
			label5.Size = new Size(76, 15);
			label5.TabIndex = 16;
			label5.Text = "（確認用）：";
			TB_NEWPASSWORD.ImeMode = ImeMode.Disable;
			TB_NEWPASSWORD.Location = new Point(97, 20);
			TB_NEWPASSWORD.Name = "TB_NEWPASSWORD";
			TB_NEWPASSWORD.PasswordChar = '*';
			TB_NEWPASSWORD.ShortcutsEnabled = false;
			TB_NEWPASSWORD.Size = new Size(244, 22);
			TB_NEWPASSWORD.TabIndex = 0;
			label4.AutoSize = true;
			label4.Location = new Point(13, 23);
			label4.Name = "label4";
			label4.Size = new Size(87, 15);
			label4.TabIndex = 14;
			label4.Text = "新パスワード：";
			CK_SHOWPASSWORD.AutoSize = true;
			CK_SHOWPASSWORD.Location = new Point(347, 23);
			CK_SHOWPASSWORD.Name = "CK_SHOWPASSWORD";
			CK_SHOWPASSWORD.Size = new Size(80, 19);
			CK_SHOWPASSWORD.TabIndex = 21;
			CK_SHOWPASSWORD.Text = "表示する";
			CK_SHOWPASSWORD.UseVisualStyleBackColor = true;
			CK_SHOWPASSWORD.CheckedChanged += new EventHandler(CK_SHOWPASSWORD_CheckedChanged);
			AutoScaleDimensions = new SizeF(8f, 15f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(439, 177);
			Controls.Add(CK_SHOWPASSWORD);
			Controls.Add(BT_CANCEL);
			Controls.Add(BT_OK);
			Controls.Add(label6);
			Controls.Add(TB_CONFIRM);
			Controls.Add(label5);
			Controls.Add(TB_NEWPASSWORD);
			Controls.Add(label4);
			Font = new Font("MS UI Gothic", 11.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)128);
			Icon = (Icon)resources.GetObject("$this.Icon");
			Margin = new Padding(4);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "DlgChangePassword";
			StartPosition = FormStartPosition.CenterParent;
			Text = "パスワード変更";
			ResumeLayout(false);
			PerformLayout();
		}

		private void BT_OK_Click(object sender, global::System.EventArgs e)
		{
			// The checks run in order, empty first and mismatch second, and each returns with
			// focus on the box to correct, so no request is sent unless both boxes hold the same
			// non-empty text.
			if (TB_NEWPASSWORD.Text == "")
			{
				MessageBox.Show("新パスワードを入力してください", "ぴたりんクラウド");
				TB_NEWPASSWORD.Focus();
				return;
			}
			if (TB_NEWPASSWORD.Text != TB_CONFIRM.Text)
			{
				MessageBox.Show("確認用に同じパスワードを入力してください", "ぴたりんクラウド");
				TB_CONFIRM.Focus();
				return;
			}
			DlgPassword dlgPassword = new DlgPassword();
			Module1.GetHttpValue("CMD=CHANGEPASSWORD&ID=" + dlgPassword.m_strRegCloudId + "&NEWPASSWORD=" + Module1.EncodeFormValue(TB_NEWPASSWORD.Text));
			dlgPassword.Authenticate(dlgPassword.m_strRegCloudId, TB_NEWPASSWORD.Text, true);
			Close();
		}

		private void CK_SHOWPASSWORD_CheckedChanged(object sender, global::System.EventArgs e)
		{
			// Unmasking clears both boxes first, so text typed while hidden is never shown in
			// plain form; masking again keeps whatever was typed.
			if (CK_SHOWPASSWORD.Checked)
			{
				TB_NEWPASSWORD.Text = "";
				TB_NEWPASSWORD.PasswordChar = '\0';
				TB_CONFIRM.Text = "";
				TB_CONFIRM.PasswordChar = '\0';
			}
			else
			{
				TB_NEWPASSWORD.PasswordChar = '*';
				TB_CONFIRM.PasswordChar = '*';
			}
			TB_NEWPASSWORD.Focus();
		}
	}
}
