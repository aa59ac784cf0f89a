using System;
using System.Windows.Forms;

namespace EvvaNex
{
    public partial class DlgPassword : Form
    {
        private void DlgPassword_Load(object sender, EventArgs e)
        {
            // The caller sets these public fields before showing the dialog to prefill the inputs.
            TB_CLOUDID.Text = m_strRegCloudId;
            TB_PASSWORD.Text = m_strRegPassword;
        }

        private void BT_OK_Click(object sender, EventArgs e)
        {
            // Both fields must be non-empty before Authenticate is called.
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

            result = Authenticate(TB_CLOUDID.Text, TB_PASSWORD.Text, false);

            // Code 0 is success, 1 a wrong ID, 2 a wrong password and 3 an expired ID. Any other
            // value shows no message and keeps the dialog open.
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
                // The text is cleared before unmasking, so a typed or prefilled password is never
                // shown in plain text.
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
