using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace EvvaNex.Tests
{
    /// <summary>The start with no argument: FMain lists, checks, deletes and restores backups.</summary>
    public class BackupTests
    {
        /// <summary>
        /// Each account line is ID, password and expiry, tab-separated; the far expiry keeps both
        /// accounts valid.
        /// </summary>
        const string Accounts = "taro\tsecret\t2099/12/31\njiro\tpw\t2099/12/31\n";
        /// <summary>
        /// Each backup line is ID, cloud ID, file name, update time, machine and PC user. The three
        /// book.csv rows are out of time order, so the list must sort them; backup 5 is jiro's and
        /// must never show for taro.
        /// </summary>
        static readonly string[] Backups =
        {
            "1\ttaro\tbook.csv\t2026/01/02 10:00:00\tPC1\tTaro",
            "2\ttaro\tbook.csv\t2026/03/04 11:00:00\tPC2\tHanako",
            "3\ttaro\tbook.csv\t2026/02/01 09:00:00\tPC1\tTaro",
            "4\ttaro\tshop.csv\t2026/05/05 12:00:00\tPC3\tJiro",
            "5\tjiro\tother.csv\t2026/05/05 12:00:00\tPC4\tSaburo",
        };

        static void Start(params Func<bool>[] steps)
        {
            // Every start signs in as taro first, so the steps only ever see taro's four backups.
            Ui.Run(() => Program.Main(new string[0]), new[] { Cloud.Enter("taro", "secret") }.Concat(steps).ToArray());
        }

        static Func<bool> Main(Action<FMain, DataGridView> act)
        {
            return Ui.On<FMain>(f => act(f, Ui.Get<DataGridView>(f, "DGV_BACKUPS")));
        }

        static string[] Column(DataGridView grid, string column)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[column].Value).ToArray();
        }

        static void State(FMain f, string counts, bool delete, bool restore)
        {
            Assert.Equal(counts, Ui.Get<Label>(f, "LB_COUNTS").Text);
            Assert.Equal(delete, Ui.Get<Button>(f, "BT_DELETE").Enabled);
            Assert.Equal(restore, Ui.Get<Button>(f, "BT_RESTORE").Enabled);
        }

        [Fact]
        public void List_ShowsTheIdsFilesAndEachFilesBackupsNewestFirst()
        {
            using (new Cloud(Accounts, Backups))
            {
                Start(Main((f, grid) =>
                {
                    ComboBox files = Ui.Get<ComboBox>(f, "CB_FILENAME");
                    Assert.Equal(new[] { "book.csv", "shop.csv" }, files.Items.Cast<string>());
                    // Newest first puts the backups in the order 2, 3, 1.
                    Assert.Equal(new[] { "2026/03/04 11:00:00", "2026/02/01 09:00:00", "2026/01/02 10:00:00" }, Column(grid, "CL_UPDTIME"));
                    Assert.Equal(new[] { "PC2", "PC1", "PC1" }, Column(grid, "CL_MACHINE"));
                    Assert.Equal(new[] { "Hanako", "Taro", "Taro" }, Column(grid, "CL_PCUSER"));
                    // The count reads checked/listed; with nothing checked, both buttons are off.
                    State(f, "0/3", false, false);
                    files.SelectedIndex = 1;
                    Assert.Equal(new[] { "4" }, Column(grid, "CL_LOBJID"));
                    State(f, "0/1", false, false);
                    // A wider window keeps 復元 and 削除 at the left, clear of the count.
                    int left = Ui.Get<Button>(f, "BT_RESTORE").Left;
                    f.Width += 300;
                    Assert.Equal(left, Ui.Get<Button>(f, "BT_RESTORE").Left);
                    Assert.True(Ui.Get<Button>(f, "BT_DELETE").Right < Ui.Get<Label>(f, "LB_COUNTS").Left);
                    f.Close();
                }));
            }
        }

        [Fact]
        public void Check_RowByRowAndFromTheHeader_CountsAndEnablesDeleteAndRestore()
        {
            using (new Cloud(Accounts, Backups))
            {
                Start(Main((f, grid) =>
                {
                    Ui.CheckRow(grid, 0);
                    // One checked row enables both delete and restore.
                    State(f, "1/3", true, true);
                    Ui.CheckRow(grid, 2);
                    // Two checked rows keep delete on but turn restore off, since only a single
                    // backup can be restored.
                    State(f, "2/3", true, false);
                    Ui.CheckRow(grid, 0);
                    Ui.CheckRow(grid, 2);
                    State(f, "0/3", false, false);
                    Ui.CheckHeader(grid);
                    // A header click checks every row, so restore stays off while more than one
                    // row is listed.
                    State(f, "3/3", true, false);
                    Ui.CheckHeader(grid);
                    State(f, "0/3", false, false);
                    Ui.CheckRow(grid, 0);
                    Ui.CheckRow(grid, 1);
                    Ui.CheckRow(grid, 2);
                    State(f, "3/3", true, false);
                    // All checked by hand, the next header click clears them all.
                    Ui.CheckHeader(grid);
                    State(f, "0/3", false, false);
                    Ui.Get<ComboBox>(f, "CB_FILENAME").SelectedIndex = 1;
                    Ui.CheckHeader(grid);
                    // With the one shop.csv backup listed, checking all is a single row, so
                    // restore comes on.
                    State(f, "1/1", true, true);
                    f.Close();
                }));
            }
        }

        [Fact]
        public void Delete_RemovesTheCheckedBackups_AndReloadsTheFilesOnceAFileHasNone()
        {
            using (Cloud cloud = new Cloud(Accounts, Backups))
            {
                Start(
                    Main((f, grid) => { Ui.CheckRow(grid, 0); Ui.CheckRow(grid, 1); Ui.Click(f, "BT_DELETE"); }),
                    Ui.Message("選択したバックアップを削除してよろしいですか？", DialogResult.No),
                    Main((f, grid) => { Assert.Equal(3, grid.Rows.Count); Ui.Click(f, "BT_DELETE"); }),
                    Ui.Message("削除してよろしいですか", DialogResult.Yes),
                    Main((f, grid) =>
                    {
                        // Rows 0 and 1 were backups 2 and 3, so only backup 1 is left; the stored
                        // file of backup 2 is gone and that of backup 1 stays.
                        Assert.Equal(new[] { "1" }, Column(grid, "CL_LOBJID"));
                        State(f, "0/1", false, false);
                        Assert.False(File.Exists(Path.Combine(cloud.Dir, "files", "2")));
                        Assert.True(File.Exists(Path.Combine(cloud.Dir, "files", "1")));
                        Ui.CheckRow(grid, 0);
                        Ui.Click(f, "BT_DELETE");
                    }),
                    Ui.Message("削除してよろしいですか", DialogResult.Yes),
                    Main((f, grid) =>
                    {
                        // Deleting the last book.csv backup drops that file from the list and
                        // shows shop.csv.
                        Assert.Equal(new[] { "shop.csv" }, Ui.Get<ComboBox>(f, "CB_FILENAME").Items.Cast<string>());
                        Assert.Equal(new[] { "4" }, Column(grid, "CL_LOBJID"));
                        f.Close();
                    }));
                // The server list keeps shop.csv's backup 4 and jiro's backup 5.
                Assert.Equal(new[] { "4", "5" }, cloud.Read("backups.txt").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split('\t')[0]));
            }
        }

        [Fact]
        public void Restore_WritesExactlyTheCheckedBackupOverALongerFile_AndFailsWhenTheServerAnswersAnError()
        {
            using (new Cloud(Accounts, Backups))
            {
                // The target starts with 500 characters, more than the backup, so leftover bytes
                // would show in the result.
                string target = Path.Combine(Path.GetTempPath(), "restore-" + Guid.NewGuid().ToString("N") + ".csv");
                File.WriteAllText(target, new string('x', 500));
                // The first restore goes to the failing server; the saved URL is put back for the
                // second.
                string url = Module1.strServerUrl, failingUrl = "http://127.0.0.1:" + Smtp.FreePort() + "/";
                // A server that answers the download with an error after a moment, off the UI thread.
                HttpListener failing = new HttpListener();
                failing.Prefixes.Add(failingUrl);
                failing.Start();
                failing.BeginGetContext(ar =>
                {
                    HttpListenerContext context = failing.EndGetContext(ar);
                    // The pause keeps the download under way for a moment before the error comes.
                    Thread.Sleep(300);
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }, null);
                // The save dialog offers the backup's file name and is given the target path.
                Func<bool> save = Ui.On<Form>(d =>
                {
                    FileDialog dialog = Ui.Get<FileDialog>(Application.OpenForms.OfType<FMain>().First(), "DLG_SAVEFILE");
                    Assert.Equal("book.csv", dialog.FileName);
                    Ui.Get<ComboBox>(dialog, "fileNameComboBox").Text = target;
                    Ui.Click(dialog, "openSaveButton");
                }, "DialogForm");
                try
                {
                    Start(
                        Main((f, grid) => { Ui.Get<FileDialog>(f, "DLG_SAVEFILE").InitialDirectory = Path.GetTempPath(); Ui.CheckRow(grid, 2); Module1.strServerUrl = failingUrl; Ui.Click(f, "BT_RESTORE"); }),
                        save,
                        Ui.Message("", DialogResult.Yes),
                        Ui.Message("復元できませんでした"),
                        Main((f, grid) => { Module1.strServerUrl = url; Ui.Click(f, "BT_RESTORE"); }),
                        save,
                        Ui.Message("", DialogResult.Yes),
                        Ui.Message("バックアップから復元しました"),
                        Main((f, grid) => f.Close()));
                    // Row 2 is backup 1, and the file holds exactly its content, with none of the
                    // 500 characters left.
                    Assert.Equal(Backups[0], File.ReadAllText(target));
                }
                finally
                {
                    // The listener is closed and the target deleted even when a step fails.
                    failing.Close();
                    File.Delete(target);
                }
            }
        }

        [Fact]
        public void ChangePassword_RefusesEmptyAndUnconfirmed_ThenSignsInWithTheNewOneAndStoresIt()
        {
            using (Cloud cloud = new Cloud(Accounts))
            {
                // The registration holds the account whose password the /PASSWORD start changes.
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Module1.strRegKey))
                {
                    key.SetValue("CloudId", "taro");
                    key.SetValue("Password", "secret");
                }
                // The &, =, +, %20 and non-ASCII characters must reach the server and the registry
                // unaltered.
                const string password = "a&b=c+d%20 ü";
                Func<string, string, Func<bool>> enter = (text, confirm) => Ui.On<DlgChangePassword>(d =>
                {
                    Ui.Set(d, "TB_NEWPASSWORD", text);
                    Ui.Set(d, "TB_CONFIRM", confirm);
                    Ui.Click(d, "BT_OK");
                });
                Ui.Run(() => Program.Main(new[] { "/PASSWORD" }),
                    enter("", ""), Ui.Message("新パスワードを入力してください"),
                    enter(password, "a&b"), Ui.Message("確認用に同じパスワードを入力してください"),
                    enter(password, password));

                // A new sign-in dialog reads the stored registration, and the expiry comes from
                // the account list.
                DlgPassword dlg = new DlgPassword();
                Assert.Equal("taro", dlg.m_strRegCloudId);
                Assert.Equal(password, dlg.m_strRegPassword);
                Assert.Equal("2099/12/31", dlg.m_strExpireDate);
                // The old password is now refused with 2; the new one signs in with 0.
                Assert.Equal(2, dlg.Authenticate("taro", "secret", false));
                Assert.Equal(0, dlg.Authenticate("taro", password, false));
            }
        }
    }
}
