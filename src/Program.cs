using System;
using System.Windows.Forms;

namespace EvvaNex
{
    public static class Program
    {
        /// <summary>
        /// The address-book program starts the form it needs: no argument for the backups,
        /// /PASSWORD for the password change, and /MAIL with a CSV file for the mail.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();

            if (args.Length == 0)
            {
                Application.Run(new FMain());
            }
            else if (args[0] == "/PASSWORD")
            {
                Application.Run(new DlgChangePassword());
            }
            else if (args[0] == "/MAIL")
            {
                DlgSendMail dlg = new DlgSendMail();
                dlg.m_strCsvFilePath = args[1];
                Application.Run(dlg);
            }
        }
    }
}
