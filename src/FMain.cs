/*
 * Lists the cloud backups stored for each file and lets the user check rows to delete them or
 * restore one of them. On Load, the cloud ID is read and the server's file list fills the combo.
 * Selecting an entry there fetches that file's backups into the grid. The check cells in CL_CK,
 * the m_bSelectAll flag, the "checked/total" label and the enabled state of the two buttons are
 * kept in step by the header-click, cell-click and reload handlers. After a delete, either the
 * whole load or only the grid reload runs again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace EvvaNex
{
    public partial class FMain : Form
    {
        /// <summary>
        /// True only while every row is checked and at least one row exists. It decides what the
        /// next header click does and whether a delete reloads the file list.
        /// </summary>
        bool m_bSelectAll;
        /// <summary>
        /// Set in Load and used in later requests. When it is empty, Load returns at once and the
        /// combo stays empty.
        /// </summary>
        string m_strCloudId;

        public FMain()
        {
            InitializeComponent();
            m_bSelectAll = false;
        }

        private void FMain_Load(object sender, EventArgs e)
        {
            m_strCloudId = Module1.GetCloudId();
            if (m_strCloudId == "")
            {
                return;
            }

            string strText;
            string[] values;

            // バックアップファイルリストを取得
            strText = Module1.GetHttpValue("CMD=GETFILELIST&ID=" + m_strCloudId);
            if (strText != null && strText != "")
            {
                // Each line of the reply becomes one combo item exactly as received.
                values = strText.Split('\n');
                CB_FILENAME.Items.AddRange(values);
            }

            // コンボを１つ目を選択
            if (CB_FILENAME.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, which fills the grid. After
                // BT_DELETE_Click clears the items the index is -1, so this assignment fires the
                // event again.
                CB_FILENAME.SelectedIndex = 0;
            }

            // The event above has already finished, so both buttons end up disabled, with nothing
            // checked.
            BT_DELETE.Enabled = false;
            BT_RESTORE.Enabled = false;
        }

        private void CB_FILENAME_SelectedIndexChanged(object sender, EventArgs e)
        {
            DGV_BACKUPS.Rows.Clear();

            String strTmp;
            String[] values;
            String[] vals;
            int i;
            DataGridViewRow Row;

            // バックアップファイルリストを取得
            strTmp = Module1.GetHttpValue("CMD=GETDATELIST&ID=" + m_strCloudId +
                                    "&FNAME=" + Module1.EncodeFormValue(CB_FILENAME.Items[CB_FILENAME.SelectedIndex].ToString()));
            if (strTmp != null && strTmp != "")
            {
                // Each non-empty line describes one backup in four tab-separated fields: save
                // time, PC name, PC user and object ID. For example, "t\tPC1\tuser1\t42" fills the
                // four cells in that order.
                values = strTmp.Split('\n');
                for (i = 0; i < values.Length; i++)
                {
                    strTmp = values[i];
                    vals = strTmp.Split('\t');
                    if (strTmp != "")
                    {
                        Row = new DataGridViewRow();
                        Row.CreateCells(DGV_BACKUPS);
                        // Every check cell begins as a bool, because the Value.Equals(true) calls
                        // elsewhere need a non-null value.
                        Row.Cells[CL_CK.Index].Value = false;
                        Row.Cells[CL_UPDTIME.Index].Value = vals[0];
                        Row.Cells[CL_MACHINE.Index].Value = vals[1];
                        Row.Cells[CL_PCUSER.Index].Value = vals[2];
                        Row.Cells[CL_LOBJID.Index].Value = vals[3];
                        DGV_BACKUPS.Rows.Add(Row);
                    }
                }

                // 先頭を選択
                if (DGV_BACKUPS.Rows.Count > 0)
                {
                    // The sort compares the time cells as the strings received. Selecting row 0
                    // then only highlights it and does not check it.
                    DGV_BACKUPS.Sort(DGV_BACKUPS.Columns[CL_UPDTIME.Index], ListSortDirection.Descending);
                    DGV_BACKUPS.Rows[0].Selected = true;
                }
            }

            // No row is checked after a reload, so the counter restarts at zero, e.g. "0/7", and
            // the next header click checks all rows.
            m_bSelectAll = false;
            LB_COUNTS.Text = String.Format("0/{0}", DGV_BACKUPS.Rows.Count);
            BT_DELETE.Enabled = false;
            BT_RESTORE.Enabled = false;
        }

        private void DGV_BACKUPS_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == CL_CK.Index)
            {
                int i;

                // A header click on the check column checks all rows or clears them all,
                // alternating on each click; with no rows there is nothing to check.
                m_bSelectAll = !m_bSelectAll && DGV_BACKUPS.Rows.Count > 0;

                for (i = 0; i < DGV_BACKUPS.Rows.Count; i++)
                {
                    DGV_BACKUPS.Rows[i].Cells[CL_CK.Index].Value = m_bSelectAll;
                }

                // For example, with 3 rows the label reads "3/3" and only 削除 is enabled; with
                // exactly 1 row, 復元 is enabled as well, because restoring needs exactly one
                // checked row.
                if (m_bSelectAll)
                {
                    LB_COUNTS.Text = String.Format("{0}/{0}", DGV_BACKUPS.Rows.Count);
                    BT_DELETE.Enabled = true;

                    if (DGV_BACKUPS.Rows.Count == 1)
                    {
                        BT_RESTORE.Enabled = true;
                    }
                    else
                    {
                        BT_RESTORE.Enabled = false;
                    }

                }
                else
                {
                    LB_COUNTS.Text = String.Format("0/{0}", DGV_BACKUPS.Rows.Count);
                    BT_DELETE.Enabled = false;
                    BT_RESTORE.Enabled = false;
                }
            }
        }

        private void DGV_BACKUPS_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            int i;
            int iCounts = 0;

            if (e.RowIndex >= 0)
            {
                // The column is read-only, so this handler flips the value itself.
                if (e.ColumnIndex == CL_CK.Index)
                {
                    if (DGV_BACKUPS.Rows[e.RowIndex].Cells[CL_CK.Index].Value.Equals(true))
                    {
                        DGV_BACKUPS.Rows[e.RowIndex].Cells[CL_CK.Index].Value = false;
                    }
                    else
                    {
                        DGV_BACKUPS.Rows[e.RowIndex].Cells[CL_CK.Index].Value = true;
                    }

                    // 選択数を取得
                    for (i = 0; i < DGV_BACKUPS.Rows.Count; i++)
                    {
                        // All rows are recounted rather than adjusted by one, so the count stays
                        // correct after header clicks.
                        if (DGV_BACKUPS.Rows[i].Cells[CL_CK.Index].Value.Equals(true))
                        {
                            iCounts++;
                        }
                    }
                    // Checking the last unchecked row by hand sets the flag, so the next header
                    // click clears every row.
                    if (iCounts > 0 && iCounts == DGV_BACKUPS.Rows.Count)
                    {
                        m_bSelectAll = true;
                    }
                    else
                    {
                        m_bSelectAll = false;
                    }

                    LB_COUNTS.Text = String.Format("{0}/{1}", iCounts, DGV_BACKUPS.Rows.Count);

                    // For example, with 5 rows: 1 checked shows "1/5" and enables both buttons; 2
                    // checked disables 復元 but keeps 削除; 0 checked disables both, and the return
                    // skips the final enable.
                    if (iCounts == 1)
                    {
                        // 復元可能
                        BT_RESTORE.Enabled = true;
                    }
                    else
                    {
                        // 復元不可能
                        BT_RESTORE.Enabled = false;

                        if (iCounts <= 0)
                        {
                            // 削除不可能
                            BT_DELETE.Enabled = false;

                            return;
                        }
                    }

                    // 削除可能
                    BT_DELETE.Enabled = true;
                }
            }
        }

        private void BT_CLOSE_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void BT_DELETE_Click(object sender, EventArgs e)
        {
            int i;

            // Nothing is sent to the server unless the user answers Yes.
            if (MessageBox.Show("選択したバックアップを削除してよろしいですか？",
                "ぴたりんクラウド",MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return;
            }

            String strIds = "";

            for (i = 0; i < DGV_BACKUPS.Rows.Count; i++)
            {
                if (DGV_BACKUPS.Rows[i].Cells[CL_CK.Index].Value.Equals(true))
                {
                    if (strIds != "")
                    {
                        strIds += ",";
                    }

                    // The IDs of checked rows are joined with commas; rows with IDs 12 and 15 give
                    // "12,15".
                    strIds += DGV_BACKUPS.Rows[i].Cells[CL_LOBJID.Index].Value;
                }
            }

            // The reply is not read. The view is rebuilt from the server below in either case.
            Module1.GetHttpValue("CMD=DELETEFILES&LOBJLIST=" + strIds);

            // When every listed backup was deleted, the whole file list is fetched again. Items
            // are cleared first so that AddRange does not duplicate them and the selection change
            // fires.
            if (m_bSelectAll)
            {
                CB_FILENAME.Items.Clear();
                DGV_BACKUPS.Rows.Clear();

                FMain_Load(sender, e);
            }
            else
            {
                // Otherwise only this file's grid is rebuilt, which clears all checks and resets
                // the counter.
                CB_FILENAME_SelectedIndexChanged(sender, e);
            }
        }

        private void BT_RESTORE_Click(object sender, EventArgs e)
        {
            int i;

            // 復元 is enabled only while exactly one row is checked.
            for (i = 0; i < DGV_BACKUPS.Rows.Count; i++)
            {
                // The break leaves i on the single checked row, and that row's object ID is used
                // below.
                if (DGV_BACKUPS.Rows[i].Cells[CL_CK.Index].Value.Equals(true))
                {
                    break;
                }
            }

            // The save dialog suggests the backup's file name from the combo.
            DLG_SAVEFILE.FileName = CB_FILENAME.Text;
            if (DLG_SAVEFILE.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            DlgDownload dlg = new DlgDownload();
            dlg.Show();

            // The download request names the row's object ID, and the bool result chooses which
            // message is shown.
            if (dlg.DownloadFile(Module1.strServerUrl, DLG_SAVEFILE.FileName,
                "CMD=DOWNLOAD&LOBJID=" + DGV_BACKUPS.Rows[i].Cells[CL_LOBJID.Index].Value))
            {
                MessageBox.Show("バックアップから復元しました", "バックアップからの復元");
            }
            else
            {
                MessageBox.Show("復元できませんでした", "バックアップからの復元");
            }
        }
    }
}
