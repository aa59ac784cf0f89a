using System;
using System.IO;
using System.Net;
using System.Reflection;
using Microsoft.Win32;

namespace EvvaNex.Tests
{
    /// <summary>
    /// The cloud server stub on a free port with a data folder of its own, an account that a test
    /// writes and a clean registration: as a person trying the program starts it.
    /// </summary>
    sealed class Cloud : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "cloud-" + Guid.NewGuid().ToString("N"));
        readonly HttpListener listener;

        public Cloud(string accounts, params string[] backups)
        {
            Directory.CreateDirectory(Path.Combine(Dir, "files"));
            File.WriteAllText(Path.Combine(Dir, "accounts.txt"), accounts);
            foreach (string backup in backups)
            {
                // LOBJID, ID, file name, date, PC, user; the bytes are the line itself.
                File.AppendAllText(Path.Combine(Dir, "backups.txt"), backup + "\n");
                File.WriteAllText(Path.Combine(Dir, "files", backup.Split('\t')[0]), backup);
            }
            int port = Smtp.FreePort();
            listener = CloudServer.Server.Start(port, Dir);
            Module1.strServerUrl = "http://127.0.0.1:" + port + "/";
            typeof(Module1).GetField("m_strCloudId", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "");
            Registry.CurrentUser.DeleteSubKeyTree(Module1.strRegKey, false);
        }

        /// <summary>Signs in on the sign-in dialog once it is shown.</summary>
        public static Func<bool> Enter(string id, string password)
        {
            return Ui.On<DlgPassword>(d => { Ui.Set(d, "TB_CLOUDID", id); Ui.Set(d, "TB_PASSWORD", password); Ui.Click(d, "BT_OK"); });
        }

        public string Read(string name) { return File.ReadAllText(Path.Combine(Dir, name)); }

        public void Dispose()
        {
            listener.Close();
            Directory.Delete(Dir, true);
        }
    }
}
