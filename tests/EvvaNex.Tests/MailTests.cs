using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace EvvaNex.Tests
{
    /// <summary>The start /MAIL with a CSV file: recipients, composing, sending, settings and templates.</summary>
    public class MailTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own CSV, log and
        /// attachment.
        /// </summary>
        readonly string csv = Path.Combine(Path.GetTempPath(), "people-" + Guid.NewGuid().ToString("N") + ".csv");
        readonly string attachment = Path.Combine(Path.GetTempPath(), "note-" + Guid.NewGuid().ToString("N") + ".txt");

        public MailTests()
        {
            // The header names the columns; Hanako has an empty address, so only Taro and Jiro are
            // listed.
            File.WriteAllText(csv, "\"氏名\",\"会社名\",\"メールアドレス\"\n\"Taro\",\"A corp\",\"taro@example.com\"\n" +
                                   "\"Hanako\",\"B corp\",\"\"\n\"Jiro\",\"C corp\",\"jiro@example.com\"\n");
            File.WriteAllText(attachment, "attached text");
        }

        public void Dispose()
        {
            // Sending writes its log next to the CSV, as the CSV path with ".log" added.
            foreach (string file in new[] { csv, csv + ".log", attachment }) File.Delete(file);
        }

        void Start(params Func<bool>[] steps) { Ui.Run(() => Program.Main(new[] { "/MAIL", csv }), steps); }

        static Func<bool> Mail(Action<DlgSendMail, DataGridView> act)
        {
            return Ui.On<DlgSendMail>(f => act(f, Ui.Get<DataGridView>(f, "DGV_USER")));
        }

        static void State(DlgSendMail f, string counts, bool send)
        {
            Assert.Equal(counts, Ui.Get<Label>(f, "LB_COUNTS").Text);
            Assert.Equal(send, Ui.Get<Button>(f, "BT_SEND").Enabled);
        }

        static DragEventArgs Drop(string format, object data)
        {
            return new DragEventArgs(new DataObject(format, data), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
        }

        [Fact]
        public void Load_TicksEachRecipientWithAnAddress_ThenRowsAreCheckedOneByOneOrAll()
        {
            // With no host given, the stored mail settings are cleared.
            Smtp.Settings();
            Start(Mail((f, grid) =>
            {
                Assert.Equal(new[] { "Taro", "Jiro" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["CL_NAME"].Value));
                // Every listed recipient starts checked.
                Assert.True(grid.Rows.Cast<DataGridViewRow>().All(r => r.Cells["CL_CK"].Value.Equals(true)));
                Assert.Equal("メールアドレス", grid.Columns["CL_ADRS"].HeaderText);
                State(f, "2/2", true);
                Ui.CheckRow(grid, 0);
                State(f, "1/2", true);
                Ui.CheckRow(grid, 1);
                State(f, "0/2", false);
                Ui.CheckHeader(grid);
                // With no row checked, the first header click still leaves 0/2 with send off; only
                // the second click checks both rows.
                State(f, "0/2", false);
                Ui.CheckHeader(grid);
                State(f, "2/2", true);
                f.Close();
            }));
        }

        [Fact]
        public void Compose_PreviewsTheSelectedRowsBody_AndTakesOrClearsDroppedAttachments()
        {
            Smtp.Settings();
            Start(
                Mail((f, grid) =>
                {
                    // Each placeholder is replaced wherever it occurs, and the preview uses the
                    // selected row, Jiro.
                    Ui.Set(f, "TB_BODY", "Dear [%NAME] of [%COM], [%NAME]");
                    grid.Rows[1].Selected = true;
                    Ui.Click(f, "BT_PREVIEW");
                }),
                Ui.Message("Dear Jiro of C corp, Jiro"),
                Mail((f, grid) =>
                {
                    ListBox attached = Ui.Get<ListBox>(f, "LB_ATTACHED");
                    DragEventArgs text = Drop(DataFormats.Text, "x");
                    Ui.Raise(attached, "OnDragEnter", text);
                    // Dragged text is refused; only dropped files are taken.
                    Assert.Equal(DragDropEffects.None, text.Effect);
                    DragEventArgs file = Drop(DataFormats.FileDrop, new[] { attachment });
                    Ui.Raise(attached, "OnDragEnter", file);
                    Assert.Equal(DragDropEffects.Copy, file.Effect);
                    Ui.Raise(attached, "OnDragDrop", file);
                    Assert.Equal(new[] { attachment }, attached.Items.Cast<string>());
                    Ui.Click(f, "BT_CLEAR_ATTACHED");
                }),
                Mail((f, grid) =>
                {
                    Assert.Empty(Ui.Get<ListBox>(f, "LB_ATTACHED").Items);
                    f.Close();
                }));
        }

        [Fact]
        public void Settings_RefuseBadEntries_FillBccWhenAsked_AndAreShownAgain()
        {
            Smtp.Settings();
            Func<string, string, string, Func<bool>> enter = (address, host, port) => Ui.On<DlgMailSettings>(d =>
            {
                Ui.Set(d, "TB_ADDRESS", address);
                Ui.Set(d, "TB_HOST", host);
                Ui.Set(d, "TB_PORT", port);
                Ui.Set(d, "TB_USERID", "me");
                Ui.Set(d, "TB_PSWD", "pw");
                Ui.Get<CheckBox>(d, "CK_AUTO_BCC").Checked = true;
                Ui.Click(d, "BT_SAVE");
            });
            Start(
                Mail((f, grid) => Ui.Click(f, "BT_SEND")),
                Ui.Message("メール設定で送信者メールアドレスとSMTPサーバを設定してください"),
                Mail((f, grid) => Ui.Click(f, "BT_SETTINGS")),
                enter("me@example.com,you@example.com", "127.0.0.1", "2525"), Ui.Message("正しい送信者メールアドレスを入力してください"),
                enter("me@example.com", "", "2525"), Ui.Message("SMTPサーバを入力してください"),
                enter("me@example.com", "127.0.0.1", "25x"), Ui.Message("ポートは数字で入力してください"),
                enter("me@example.com", "127.0.0.1", "2525"),
                Mail((f, grid) =>
                {
                    Assert.Equal("me@example.com", Ui.Get<TextBox>(f, "TB_BCC").Text);
                    f.Close();
                }));

            // A new settings dialog reads back everything that was stored, the BCC choice
            // included.
            DlgMailSettings again = new DlgMailSettings();
            Assert.Equal(new object[] { "me@example.com", "127.0.0.1", "2525", "me", "pw", true },
                         new object[] { again.m_strAddress, again.m_strHost, again.m_strPort, again.m_strUserid, again.m_strPswd, again.m_bAutoBcc });
        }

        [Fact]
        public void Send_DeliversEachCheckedRecipientsMessage_AfterRefusingABadCc()
        {
            using (Smtp smtp = new Smtp())
            {
                Smtp.Settings("127.0.0.1", smtp.Port);
                Start(
                    Mail((f, grid) =>
                    {
                        // Unchecking Taro leaves Jiro as the only recipient.
                        Ui.CheckRow(grid, 0);
                        Ui.Set(f, "TB_TITLE", "Greetings");
                        // One bad address in CC stops the whole send before any message goes out.
                        Ui.Set(f, "TB_CC", "cc1@example.com,bad");
                        Ui.Set(f, "TB_BCC", "bcc@example.com");
                        Ui.Set(f, "TB_BODY", "Dear [%NAME] of [%COM]");
                        Ui.Raise(Ui.Get<ListBox>(f, "LB_ATTACHED"), "OnDragDrop", Drop(DataFormats.FileDrop, new[] { attachment }));
                        Ui.Click(f, "BT_SEND");
                    }),
                    Ui.Message("正しいCCのメールアドレスを入力してください"),
                    Mail((f, grid) =>
                    {
                        Ui.Set(f, "TB_CC", "cc1@example.com,cc2@example.com");
                        Ui.Click(f, "BT_SEND");
                    }),
                    Ui.Message("1件のメールを送信しました"),
                    Mail((f, grid) => f.Close()));

                string message = Assert.Single(smtp.Messages());
                Assert.Contains("To: jiro@example.com", message);
                Assert.Contains("Cc: cc1@example.com, cc2@example.com", message);
                Assert.Contains("Subject: Greetings", message);
                Assert.Contains("Dear Jiro of C corp", message);
                // The server records the envelope recipients as X-RcptTo, which is the only place
                // BCC shows.
                Assert.Contains("X-RcptTo: jiro@example.com, cc1@example.com, cc2@example.com, bcc@example.com", message);
                Assert.Contains(Path.GetFileName(attachment), message);
                // The attachment goes out Base64-encoded under its file name.
                Assert.Contains(Convert.ToBase64String(File.ReadAllBytes(attachment)), message);
                // The log has one line per recipient: the address, a tab, then the result.
                Assert.Equal(new[] { "jiro@example.com\tOK" }, File.ReadAllLines(csv + ".log"));
            }
        }

        [Fact]
        public void Send_CancelStopsTheSendUnderWayAndTheRest()
        {
            // A server that takes the connection and never answers keeps the first send under way.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            // Port 0 lets the system choose a free port.
            silent.Start();
            try
            {
                Smtp.Settings("127.0.0.1", ((IPEndPoint)silent.LocalEndpoint).Port);
                Start(
                    Mail((f, grid) => Ui.Click(f, "BT_SEND")),
                    Ui.On<DlgSending>(d =>
                    {
                        // The count stays at 0/2 while the first send hangs.
                        Assert.Equal("0/2", Ui.Get<Label>(d, "LB_COUNT").Text);
                        Ui.Click(d, "BT_CANCEL");
                    }),
                    Ui.Message("0件のメールを送信しました\n1件は送信できませんでした。詳しくは " + csv + ".log"),
                    Mail((f, grid) => f.Close()));
                // Only the cancelled recipient is logged.
                Assert.Equal(new[] { "taro@example.com\tキャンセル" }, File.ReadAllLines(csv + ".log"));
            }
            finally
            {
                silent.Stop();
            }
        }

        [Fact]
        public void Templates_AreSavedListedPastedIntoTheBodyAndDeleted()
        {
            Smtp.Settings();
            // Templates outlive the test, so a unique name keeps runs apart.
            string name = "greeting " + Guid.NewGuid().ToString("N");
            Func<DlgMailTemplate, DataGridView> list = d => Ui.Get<DataGridView>(d, "DGV_TEMPLATE");
            Func<DataGridView, string, int> row = (grid, n) => grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Cells["CL_NAME"].Value == n).Index;
            Start(
                Mail((f, grid) => Ui.Click(f, "BT_TEMPLATE")),
                Ui.On<DlgMailTemplate>(d =>
                {
                    // A name of dots alone is kept as a file in the folder, like any other name.
                    Ui.Set(d, "TB_NAME", ".");
                    Ui.Set(d, "TB_BODY", "dots");
                    Ui.Click(d, "BT_SAVE");
                }),
                Ui.On<DlgMailTemplate>(d =>
                {
                    // After saving, the dialog shows again with the saved body.
                    Assert.Equal("dots", Ui.Get<TextBox>(d, "TB_BODY").Text);
                    Ui.Set(d, "TB_NAME", name);
                    Ui.Set(d, "TB_BODY", "Hello [%NAME]");
                    Ui.Click(d, "BT_SAVE");
                }),
                Ui.On<DlgMailTemplate>(d =>
                {
                    // A click selects one row alone; under Mono, Selected = true alone keeps the others.
                    list(d).ClearSelection();
                    list(d).Rows[row(list(d), name)].Selected = true;
                    Assert.Equal("Hello [%NAME]", Ui.Get<TextBox>(d, "TB_BODY").Text);
                    Ui.Click(d, "BT_DONE");
                }),
                Mail((f, grid) =>
                {
                    // Done pastes the selected template into the mail body.
                    Assert.Equal("Hello [%NAME]", Ui.Get<TextBox>(f, "TB_BODY").Text);
                    Ui.Click(f, "BT_TEMPLATE");
                }),
                Ui.On<DlgMailTemplate>(d =>
                {
                    // Rows are found by name, because the list holds every template in the folder.
                    Ui.CheckRow(list(d), row(list(d), name));
                    Ui.CheckRow(list(d), row(list(d), "."));
                    Ui.Click(d, "BT_DELETE");
                }),
                Ui.On<DlgMailTemplate>(d =>
                {
                    Assert.DoesNotContain(list(d).Rows.Cast<DataGridViewRow>(), r => new[] { name, "." }.Contains((string)r.Cells["CL_NAME"].Value));
                    d.Close();
                }),
                Mail((f, grid) => f.Close()));
        }
    }
}
