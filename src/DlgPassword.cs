/*
 * Signs a user in to the cloud service with an ID and password and keeps the result in three
 * public fields. The constructor fills those fields from the current user's registry key, and the
 * Load handler then copies the ID and password into the text boxes. Clicking 認証 checks that both
 * boxes are filled and calls Authenticate, which sends the request and reads the numeric reply.
 * Only on a successful code does the dialog close with DialogResult.OK; other codes show a message
 * and move focus back to the box to correct.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace EvvaNex
{
    public partial class DlgPassword : Form
    {
        public DlgPassword()
        {
            InitializeComponent();

            // 登録情報を読込 ("" where nothing is stored)
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Module1.strRegKey))
            {
                // These run before Load, so DlgPassword_Load finds the stored values; because the
                // fields are public, a caller can also replace them before the dialog is shown.
                m_strRegCloudId = (string)key.GetValue("CloudId", "");
                m_strRegPassword = (string)key.GetValue("Password", "");
                m_strExpireDate = (string)key.GetValue("ExpireDate", "");
            }
        }

        /// <summary>
        /// Returns the server's code: 0 signed in, 1 no such ID, 2 wrong password, 3 expired, and
        /// -1 when no answer comes. On 0 the fields take the signed-in values, and with bSave
        /// they are stored as the registration.
        /// </summary>
        public int Authenticate(string strCloudId, string strPassword, bool bSave)
        {
            int result;
            // Only the password is passed through EncodeFormValue. The reply is split into lines:
            // the first holds the code, and a second, when present, holds the expiry.
            string[] values = Module1.GetHttpValue("CMD=AUTHENTICATE&ID=" + strCloudId +
                                                   "&PASSWORD=" + Module1.EncodeFormValue(strPassword)).Split('\n');

            // A first line that is not an integer, such as an empty reply that splits to a single
            // "", gives -1.
            if (!int.TryParse(values[0], out result))
            {
                return -1;
            }

            if (result == 0)
            {
                m_strRegCloudId = strCloudId;
                m_strRegPassword = strPassword;
                // A bare "0" reply has one line, so the expiry is left as "".
                m_strExpireDate = values.Length > 1 ? values[1] : "";

                if (bSave)
                {
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Module1.strRegKey))
                    {
                        key.SetValue("CloudId", m_strRegCloudId);
                        key.SetValue("Password", m_strRegPassword);
                        key.SetValue("ExpireDate", m_strExpireDate);
                    }
                }
            }

            return result;
        }

        private void DlgPassword_Load(object sender, EventArgs e)
        {
            TB_CLOUDID.Text = m_strRegCloudId;
            TB_PASSWORD.Text = m_strRegPassword;
        }

        private void BT_OK_Click(object sender, EventArgs e)
        {
            if (TB_CLOUDID.Text == "")
            {
                MessageBox.Show("IDを入力してください", "ぴたりんクラウド");
                TB_CLOUDID.Focus();
                return;
            }

            if (TB_PASSWORD.Text == "")
            {
                MessageBox.Show("パスワードを入力してください", "ぴたりんクラウド");
                TB_PASSWORD.Focus();
                return;
            }

            int result;

            // bSave is false here, so a successful sign-in updates the public fields but leaves
            // the registry as it was.
            result = Authenticate(TB_CLOUDID.Text, TB_PASSWORD.Text, false);

            // Codes other than 0 to 3, including -1, show no message and keep the dialog open.
            if (result == 0)
            {
                // ＯＫ
                DialogResult = DialogResult.OK;

                Close();
            }
            else if (result == 1)
            {
                MessageBox.Show("正しいクラウドIDを入力してください", "ぴたりんクラウド");
                TB_CLOUDID.Focus();
            }
            else if (result == 2)
            {
                MessageBox.Show("正しいパスワードを入力してください", "ぴたりんクラウド");
                TB_PASSWORD.Focus();
            }
            else if (result == 3)
            {
                MessageBox.Show("クラウドIDの利用期限が過ぎています。再度申し込みを行ってください", "ぴたりんクラウド");
                TB_CLOUDID.Focus();
            }
        }

        private void CK_SHOWPASSWORD_CheckedChanged(object sender, EventArgs e)
        {
            if (CK_SHOWPASSWORD.Checked)
            {
                // The box is cleared before the mask is removed, so a loaded or typed password is
                // never shown in plain text. Unchecking only restores the mask.
                TB_PASSWORD.Text = "";
                TB_PASSWORD.PasswordChar = '\0';
            }
            else
            {
                TB_PASSWORD.PasswordChar = '*';
            }

            TB_PASSWORD.Focus();
        }
    }
}
