/*
 * Runs a real SMTP server on the loopback interface and reads back what it received. The
 * constructor starts aiosmtpd with a Mailbox handler that writes into a fresh temporary directory,
 * then blocks until the port accepts a connection. Messages returns the text of each delivered
 * file, and Settings writes or clears the mail values under the program's registry key. Dispose
 * stops the server and removes the directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Win32;

namespace EvvaNex.Tests
{
    /// <summary>
    /// A real SMTP server, Debian's aiosmtpd, on a free port, keeping each message in a Maildir;
    /// and the mail settings stored for the user, as メール設定 stores them.
    /// </summary>
    sealed class Smtp : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "smtp-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// FreePort lets the system pick an unused port and releases it at once, so the server can
        /// bind that port moments later.
        /// </summary>
        public readonly int Port = FreePort();
        readonly Process server;

        public Smtp()
        {
            server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m aiosmtpd -n -l 127.0.0.1:" + Port + " -c aiosmtpd.handlers.Mailbox " + Dir) { UseShellExecute = false });
            // Makes up to 100 connection attempts 100 ms apart, about ten seconds in all, before
            // giving up.
            for (int i = 0; i < 100; i++)
            {
                try { new TcpClient("127.0.0.1", Port).Close(); return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new TimeoutException("aiosmtpd did not start");
        }

        public static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public string[] Messages()
        {
            string folder = Path.Combine(Dir, "new");
            // A Maildir puts delivered mail in its new folder, which may not exist before the
            // first delivery; in that case the result is an empty array.
            return Directory.Exists(folder) ? Directory.GetFiles(folder).Select(File.ReadAllText).ToArray() : new string[0];
        }

        /// <summary>Clears the stored settings, or stores them when a host is given.</summary>
        public static void Settings(string host = null, int port = 0)
        {
            // Passing false makes a missing key not an error, so clearing also works on a fresh
            // profile.
            Registry.CurrentUser.DeleteSubKeyTree(Module1.strRegKey, false);
            if (host == null) return;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Module1.strRegKey))
            {
                key.SetValue("MailAddress", "me@example.com");
                key.SetValue("MailHost", host);
                // The port is stored as text, while MailAutoBcc below is stored as a number.
                key.SetValue("MailPort", port.ToString());
                key.SetValue("MailUserid", "");
                key.SetValue("MailPswd", "");
                key.SetValue("MailAutoBcc", 0);
            }
        }

        public void Dispose()
        {
            server.Kill();
            // Waiting for the process to exit means the server no longer uses the directory when
            // it is deleted.
            server.WaitForExit();
            Directory.Delete(Dir, true);
        }
    }
}
