/*
 * Checks that Module1.GetCloudId shows DlgPassword filled in from the registry and returns an
 * empty ID when cancelled. It then refuses each bad entry with its own message box, in order,
 * until a valid one is entered, and afterwards returns the kept ID without showing a dialog. The
 * Cloud fixture wraps the whole test, so its entries apply to every call.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace EvvaNex.Tests
{
    public class SignInTests
    {
        [Fact]
        public void SignIn_RefusesEachBadEntryWithItsMessage_ThenKeepsTheId()
        {
            using (new Cloud("taro\tsecret\t2099/12/31\nold\tpw\t2001/01/01\n"))
            {
                // The stored ID and password are what the dialog must show first, so they are
                // written before GetCloudId runs and reads them.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Module1.strRegKey))
                {
                    key.SetValue("CloudId", "hanako");
                    key.SetValue("Password", "stored");
                }
                string id = null;
                Ui.Run(() => id = Module1.GetCloudId(), Ui.On<DlgPassword>(d =>
                {
                    TextBox password = Ui.Get<TextBox>(d, "TB_PASSWORD");
                    Assert.Equal("hanako", Ui.Get<TextBox>(d, "TB_CLOUDID").Text);
                    Assert.Equal("stored", password.Text);
                    // Showing the password clears it first; hiding it again masks what was typed.
                    Ui.Get<CheckBox>(d, "CK_SHOWPASSWORD").Checked = true;
                    Assert.Equal("", password.Text);
                    Assert.Equal('\0', password.PasswordChar);
                    Ui.Get<CheckBox>(d, "CK_SHOWPASSWORD").Checked = false;
                    Assert.Equal('*', password.PasswordChar);
                    Ui.Click(d, "BT_CANCEL");
                }));
                // Cancelling gives an empty string, not null.
                Assert.Equal("", id);

                // Each Enter step is paired with the message box it must raise. The dialog stays
                // open after each refusal, so the next Enter acts on it again, and only the last
                // pair signs in.
                Ui.Run(() => id = Module1.GetCloudId(),
                    Cloud.Enter("", "secret"), Ui.Message("IDを入力してください"),
                    Cloud.Enter("taro", ""), Ui.Message("パスワードを入力してください"),
                    Cloud.Enter("jiro", "secret"), Ui.Message("正しいクラウドIDを入力してください"),
                    Cloud.Enter("taro", "wrong"), Ui.Message("正しいパスワードを入力してください"),
                    Cloud.Enter("old", "pw"), Ui.Message("利用期限が過ぎています"),
                    Cloud.Enter("taro", "secret"));
                Assert.Equal("taro", id);

                // Signed in once, the ID is kept; the sign-in dialog leaves the stored registration alone.
                Ui.Run(() => id = Module1.GetCloudId());
                // With no steps, Ui.Run fails if a form is still open, so this also proves that no
                // dialog appeared.
                Assert.Equal("taro", id);
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Module1.strRegKey))
                {
                    Assert.Equal("stored", key.GetValue("Password"));
                }
            }
        }
    }
}
