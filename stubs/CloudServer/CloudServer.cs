// A small working replacement of the cloud backup server, which can't be had: it answers the
// program's commands over HTTP (HttpListener) from real state kept in a data folder:
//   accounts.txt  ID <tab> password <tab> expiry date (yyyy/MM/dd), a line an account
//   backups.txt   LOBJID <tab> ID <tab> address-book file name <tab> date (yyyy/MM/dd HH:mm:ss)
//                 <tab> PC name <tab> PC user, a line a backup
//   files/LOBJID  the bytes of each backup
// Start: CloudServer.exe PORT DATAFOLDER. It ships no account.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace CloudServer
{
    public static class Server
    {
        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]), args[1]);
            Console.WriteLine("listening on http://127.0.0.1:{0}/", args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>Listens on 127.0.0.1:port and answers each request in turn on a thread of its own.</summary>
        public static HttpListener Start(int port, string dataDir)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Thread thread = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    // A client that goes away mid-answer, as a cancelled download does, ends only its own request.
                    try { Answer(context, dataDir); }
                    catch (Exception ex) { Console.Error.WriteLine(ex); }
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return listener;
        }

        static void Answer(HttpListenerContext context, string dataDir)
        {
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            NameValueCollection form = HttpUtility.ParseQueryString(body, Encoding.UTF8);
            byte[] answer;
            try
            {
                answer = Command(form, dataDir);
            }
            catch (Exception ex)
            {
                answer = null;
                Console.Error.WriteLine(ex);
            }
            if (answer == null)
                context.Response.StatusCode = 404;
            else
                context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }

        static byte[] Command(NameValueCollection form, string dataDir)
        {
            string accountsPath = Path.Combine(dataDir, "accounts.txt");
            string backupsPath = Path.Combine(dataDir, "backups.txt");
            List<string[]> accounts = Read(accountsPath);
            List<string[]> backups = Read(backupsPath);
            string[] account = accounts.FirstOrDefault(a => a[0] == form["ID"]);
            string text;

            switch (form["CMD"])
            {
                case "AUTHENTICATE":
                    if (account == null)
                        text = "1";
                    else if (account[1] != form["PASSWORD"])
                        text = "2\n" + account[2];
                    else if (DateTime.ParseExact(account[2], "yyyy/MM/dd", CultureInfo.InvariantCulture) < DateTime.Today)
                        text = "3\n" + account[2];
                    else
                        text = "0\n" + account[2];
                    break;
                case "CHANGEPASSWORD":
                    if (account == null)
                        return Encoding.UTF8.GetBytes("1");
                    account[1] = form["NEWPASSWORD"];
                    Write(accountsPath, accounts);
                    text = "0";
                    break;
                case "GETFILELIST":
                    text = string.Join("\n", backups.Where(b => b[1] == form["ID"]).Select(b => b[2]).Distinct());
                    break;
                case "GETDATELIST":
                    text = string.Join("\n", backups.Where(b => b[1] == form["ID"] && b[2] == form["FNAME"])
                                                    .Select(b => b[3] + "\t" + b[4] + "\t" + b[5] + "\t" + b[0]));
                    break;
                case "DELETEFILES":
                    string[] ids = form["LOBJLIST"].Split(',');
                    foreach (string id in ids)
                        File.Delete(Path.Combine(dataDir, "files", id));
                    Write(backupsPath, backups.Where(b => !ids.Contains(b[0])).ToList());
                    text = "0";
                    break;
                case "DOWNLOAD":
                    string path = Path.Combine(dataDir, "files", form["LOBJID"]);
                    return File.Exists(path) ? File.ReadAllBytes(path) : null;
                default:
                    return null;
            }
            return Encoding.UTF8.GetBytes(text);
        }

        static List<string[]> Read(string path)
        {
            if (!File.Exists(path))
                return new List<string[]>();
            return File.ReadAllLines(path, Encoding.UTF8).Where(l => l != "").Select(l => l.Split('\t')).ToList();
        }

        static void Write(string path, List<string[]> rows)
        {
            File.WriteAllLines(path, rows.Select(r => string.Join("\t", r)), Encoding.UTF8);
        }
    }
}
