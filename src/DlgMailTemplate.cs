/*
 * Keeps mail body templates as plain text files in one folder under the user's application data,
 * with each file named by the URL-encoded template name and holding the body. RefreshTemplateList
 * rebuilds the grid from that folder and ends in ShowContents, which loads the selected row's file
 * into the two text boxes. Saving, deleting and reading all rebuild the file path through
 * EncodeName, so they stay tied to the names that the list decodes. The check column, the header
 * toggle and m_bSelectAll together decide when delete is enabled, and the paste button returns the
 * shown body through m_strBody with an OK result.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

namespace EvvaNex
{
    /// <summary>
    /// メール本文ひな型画面
    /// </summary>
    public partial class DlgMailTemplate : Form
    {
        /// <summary>
        /// メール本文
        /// </summary>
        public string m_strBody = "";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DlgMailTemplate()
        {
            InitializeComponent();

            // Starting false means the first click on the check column header checks every row.
            m_bSelectAll = false;
        }

        /// <summary>
        /// 全て選択したかどうか
        /// </summary>
        private bool m_bSelectAll;

        /// <summary>
        /// ひな型名をファイル名に変換
        /// </summary>
        private static string EncodeName(string strName)
        {
            // UrlEncode leaves "*" and a name made only of dots as they are, and neither names a
            // file in the folder, so those are encoded too.
            return Regex.Replace(HttpUtility.UrlEncode(strName), @"^\.+$|\*", m => m.Value.Replace(".", "%2E").Replace("*", "%2A"));
        }

        /// <summary>
        /// テンプレートリストを更新
        /// </summary>
        private void RefreshTemplateList()
        {
            // This folder path is built the same way in four methods, and all of them must match
            // for listing, reading, saving and deleting to reach the same files.
            string strFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + "ぴたりんクラウドメールひな型";
            if (Directory.Exists(strFolder) == false)
            {
                // With no folder yet, the grid and text boxes are left as they were.
                return;
            }

            string[] arrFiles = Directory.GetFiles(strFolder);
            DGV_TEMPLATE.Rows.Clear();
            for (int i = 0; i < arrFiles.Length; i++)
            {
                string strFile = arrFiles[i];

                // Decoding here must mirror the EncodeName used when saving, deleting and reading,
                // or names would not map back to their files.
                string strName = HttpUtility.UrlDecode(Path.GetFileName(strFile));
                // Shown in the current culture's format and never parsed back.
                string strDateTime = File.GetLastWriteTime(strFile).ToString();   // ローカル日時

                DataGridViewRow drgvrow = new DataGridViewRow();
                drgvrow.CreateCells(DGV_TEMPLATE);
                // Every row starts with an explicit false, so the later (bool) casts on this cell
                // never meet a null value.
                drgvrow.Cells[CL_CK.Index].Value = false;
                drgvrow.Cells[CL_NAME.Index].Value = strName;
                drgvrow.Cells[CL_SAVETIME.Index].Value = strDateTime;
                DGV_TEMPLATE.Rows.Add(drgvrow);
            }

            ShowContents();
        }

        /// <summary>
        /// 表示内容更新
        /// </summary>
        private void ShowContents()
        {
            TB_NAME.Text = "";
            TB_BODY.Text = "";

            // Loads only when exactly one row is selected; otherwise both boxes stay empty.
            if((DGV_TEMPLATE.Rows.Count > 0) && (DGV_TEMPLATE.SelectedRows.Count == 1)){
                TB_NAME.Text = (string)DGV_TEMPLATE.SelectedRows[0].Cells[CL_NAME.Index].Value;

                string strFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\"  + "ぴたりんクラウドメールひな型";
                string strFile = strFolder + "\\" + EncodeName(TB_NAME.Text);
                // Setting TB_NAME and TB_BODY here raises their TextChanged handlers, which enable
                // the save button for a loaded template.
                TB_BODY.Text = File.ReadAllText(strFile);
            }
        }

        /// <summary>
        /// 内容を本文に貼付
        /// </summary>
        private void BT_DONE_Click(object sender, EventArgs e)
        {
            m_strBody = TB_BODY.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// 保存
        /// </summary>
        private void BT_SAVE_Click(object sender, EventArgs e)
        {
            if (TB_NAME.Text == "")
            {
                TB_NAME.Focus();
                MessageBox.Show("ひな型名を入力してください" , "ひな型編集");
                return;
            }

            if (TB_BODY.Text == "")
            {
                TB_BODY.Focus();
                MessageBox.Show("ひな型本文を入力してください", "ひな型編集");
                return;
            }

            // For example, the name "a b" is stored as the file "a+b" and decoded back to "a b" by
            // the list.
            string strName = EncodeName(TB_NAME.Text);
            string strBody = TB_BODY.Text;

            string strFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + "ぴたりんクラウドメールひな型";
            if (Directory.Exists(strFolder) == false)
            {
                Directory.CreateDirectory(strFolder);
            }
            // An existing file with the same encoded name is overwritten, so saving under an
            // existing name replaces that template.
            File.WriteAllText(strFolder + "\\" + strName, strBody);

            // 再作成
            string str = TB_NAME.Text;
            // The name was copied first because RefreshTemplateList ends in ShowContents, which
            // empties TB_NAME.
            RefreshTemplateList();

            for (int i = 0; i < DGV_TEMPLATE.Rows.Count; i++)
            {
                if ((string)DGV_TEMPLATE.Rows[i].Cells[CL_NAME.Index].Value == str)
                {
                    // Selecting the row raises SelectionChanged, so ShowContents reloads the saved
                    // file into the boxes; MultiSelect is off, so this row becomes the only
                    // selection.
                    DGV_TEMPLATE.Rows[i].Selected = true;
                    break;
                }
            }   
        }

        /// <summary>
        /// ロード時
        /// </summary>
        private void DlgMailTemplate_Load(object sender, EventArgs e)
        {
            RefreshTemplateList();
        }

        /// <summary>
        /// ヘッダーをクリック時
        /// </summary>
        private void DGV_TEMPLATE_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == CL_CK.Index)
            {
                // The flag records the last header action, not the real checks: if every row was
                // checked by hand, the next header click still checks all of them instead of
                // clearing.
                m_bSelectAll = !m_bSelectAll;
                for (int i = 0; i < DGV_TEMPLATE.Rows.Count; i++)
                {
                    DGV_TEMPLATE.Rows[i].Cells[CL_CK.Index].Value = m_bSelectAll;
                }

                if(m_bSelectAll){
                    BT_DELETE.Enabled = true;                    
                }else{
                    BT_DELETE.Enabled = false;
                }
            }
        }

        /// <summary>
        /// 一覧の内容がクリックされた時
        /// </summary>
        private void DGV_TEMPLATE_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                if (e.ColumnIndex == CL_CK.Index)
                {
                    // The grid and column are read-only, so the check is toggled here in code
                    // rather than by the cell itself.
                    if ((bool)DGV_TEMPLATE.Rows[e.RowIndex].Cells[CL_CK.Index].Value == true)
                    {
                        DGV_TEMPLATE.Rows[e.RowIndex].Cells[CL_CK.Index].Value = false;
                    }
                    else
                    {
                        DGV_TEMPLATE.Rows[e.RowIndex].Cells[CL_CK.Index].Value = true;
                    }

                    // Delete stays enabled while at least one row is checked, counted over the
                    // whole grid after the toggle.
                    int iCount = 0;
                    for (int i = 0; i < DGV_TEMPLATE.Rows.Count; i++)
                    {
                        if ((bool)DGV_TEMPLATE.Rows[i].Cells[CL_CK.Index].Value == true)
                        {
                            iCount++;
                        }
                    }
                    if (iCount > 0)
                    {
                        BT_DELETE.Enabled = true;
                    }
                    else
                    {
                        BT_DELETE.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// ひな型名更新時
        /// </summary>
        private void TB_NAME_TextChanged(object sender, EventArgs e)
        {
            // Save is offered only when both the name and the body are non-empty.
            if((TB_NAME.Text != "") && (TB_BODY.Text != "")){
                BT_SAVE.Enabled = true;                
            }else{
                BT_SAVE.Enabled = false;
            }

        }

        /// <summary>
        /// ひな型本文更新時
        /// </summary>
        private void TB_BODY_TextChanged(object sender, EventArgs e)
        {
            // Both text boxes share one rule for enabling save.
            TB_NAME_TextChanged(sender,e);
        }

        /// <summary>
        /// 選択変更時
        /// </summary>
        private void DGV_TEMPLATE_SelectionChanged(object sender, EventArgs e)
        {
            // Changing the row reloads the boxes and drops any unsaved edits shown there.
            ShowContents();
        }

        /// <summary>
        /// Deletes the file of each checked row, using the same encoded path that saving wrote.
        /// </summary>
        private void BT_DELETE_Click(object sender, EventArgs e)
        {
            string strFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\"  + "ぴたりんクラウドメールひな型";
       
            for (int i = 0; i < DGV_TEMPLATE.Rows.Count; i++)
            {
                if ((bool)DGV_TEMPLATE.Rows[i].Cells[CL_CK.Index].Value == true)
                {
                    string strFile = strFolder + "\\" + EncodeName((string)DGV_TEMPLATE.Rows[i].Cells[CL_NAME.Index].Value);
                    // File.Delete does not throw when the file is already gone, so a template
                    // removed outside the dialog does not stop the loop.
                    File.Delete(strFile);
                }
            }

            // Rebuilding clears all checks, so delete is disabled and the next header click
            // checks all rows.
            RefreshTemplateList();
            m_bSelectAll = false;
            BT_DELETE.Enabled = false;
        }
    }
}
