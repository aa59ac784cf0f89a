/*
 * Loads recipients from a CSV file into a tick-box grid and sends each ticked recipient a
 * personalised message through SMTP. The first CSV line names the grid columns, and each later
 * line becomes a row. Sending runs one message at a time with SmtpClient.SendAsync. While each
 * message is sent, WaitForComplete pumps the UI until the SendCompleted handler or the closing of
 * the DlgSending window changes the shared Module1.iSendNextNumber flag (0 waiting, 1 done, 2
 * stop). Each result is appended to a log file beside the CSV file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Net.Mail;

namespace EvvaNex
{
    public partial class DlgSendMail : Form
    {
        private Button BT_PREVIEW;
        /// <summary>
        /// Must be set before the form loads, because Load reads this file and sending writes its
        /// log next to it.
        /// </summary>
        public String m_strCsvFilePath;
        private DataGridViewCheckBoxColumn CL_CK;
        private DataGridViewTextBoxColumn CL_NAME;
        private DataGridViewTextBoxColumn CL_COMPANY;
        private DataGridViewTextBoxColumn CL_ADRS;
        private TextBox TB_BODY;
        private ListBox LB_ATTACHED;
        private TextBox TB_CC;
        private TextBox TB_TITLE;
        private Button BT_SETTINGS;
        private Button BT_CLEAR_ATTACHED;
        private Button BT_CLOSE;
        private Label label1;
        private Button BT_SEND;
        private SplitContainer SP_MAIL;
        private DataGridView DGV_USER;
        private Label label6;
        private Label label2;
        private Label label5;
        private Label LB_COUNTS;
        private TextBox TB_BCC;
        private Label label3;
        private Button BT_TEMPLATE;
        private Container components = null;
        /// <summary>
        /// Created in Load and reused, so the settings entered in it last for the life of this form
        /// and are read when sending.
        /// </summary>
        DlgMailSettings m_DlgMailSettings;
        /// <summary>
        /// The progress window; WaitForComplete treats its being hidden as a request to stop
        /// sending.
        /// </summary>
        DlgSending m_DlgSending;
        /// <summary>
        /// The state the tick-column header will toggle from, not a live summary of the row ticks.
        /// </summary>
        Boolean m_bSelectAll;
        String m_strLogPath;

        /// <summary>
        /// m_bSelectAll starts true because Load ticks every row it adds.
        /// </summary>
        public DlgSendMail()
        {
            InitializeComponent();
            m_bSelectAll = true;
            m_strLogPath = "";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the grid in the upper panel of SP_MAIL and the editor below it, and wires every
        /// event handler; LB_ATTACHED needs AllowDrop for its drag events to fire.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgSendMail));
            this.TB_BODY = new TextBox();
            this.LB_ATTACHED = new ListBox();
            this.TB_CC = new TextBox();
            this.TB_TITLE = new TextBox();
            this.BT_SETTINGS = new Button();
            this.BT_CLEAR_ATTACHED = new Button();
            this.BT_CLOSE = new Button();
            this.label1 = new Label();
            this.BT_SEND = new Button();
            this.SP_MAIL = new SplitContainer();
            this.DGV_USER = new DataGridView();
            this.CL_CK = new DataGridViewCheckBoxColumn();
            this.CL_NAME = new DataGridViewTextBoxColumn();
            this.CL_COMPANY = new DataGridViewTextBoxColumn();
            this.CL_ADRS = new DataGridViewTextBoxColumn();
            this.BT_TEMPLATE = new Button();
            this.TB_BCC = new TextBox();
            this.label3 = new Label();
            this.label6 = new Label();
            this.label2 = new Label();
            this.label5 = new Label();
            this.LB_COUNTS = new Label();
            this.BT_PREVIEW = new Button();
            this.SP_MAIL.Panel1.SuspendLayout();
            this.SP_MAIL.Panel2.SuspendLayout();
            this.SP_MAIL.SuspendLayout();
            ((ISupportInitialize)(this.DGV_USER)).BeginInit();
            this.SuspendLayout();
            // 
            // TB_BODY
            // 
            this.TB_BODY.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.TB_BODY.Location = new Point(58, 204);
            this.TB_BODY.Multiline = true;
            this.TB_BODY.Name = "TB_BODY";
            this.TB_BODY.ScrollBars = ScrollBars.Vertical;
            this.TB_BODY.Size = new Size(667, 248);
            this.TB_BODY.TabIndex = 1;
            // 
            // LB_ATTACHED
            // 
            this.LB_ATTACHED.AllowDrop = true;
            this.LB_ATTACHED.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.LB_ATTACHED.FormattingEnabled = true;
            this.LB_ATTACHED.HorizontalScrollbar = true;
            this.LB_ATTACHED.ItemHeight = 15;
            this.LB_ATTACHED.Location = new Point(58, 114);
            this.LB_ATTACHED.Name = "LB_ATTACHED";
            this.LB_ATTACHED.Size = new Size(667, 79);
            this.LB_ATTACHED.TabIndex = 17;
            this.LB_ATTACHED.DragDrop += new DragEventHandler(this.LB_ATTACHED_DragDrop);
            this.LB_ATTACHED.DragEnter += new DragEventHandler(this.LB_ATTACHED_DragEnter);
            // 
            // TB_CC
            // 
            this.TB_CC.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TB_CC.Location = new Point(58, 56);
            this.TB_CC.Name = "TB_CC";
            this.TB_CC.Size = new Size(667, 22);
            this.TB_CC.TabIndex = 2;
            // 
            // TB_TITLE
            // 
            this.TB_TITLE.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TB_TITLE.Location = new Point(58, 27);
            this.TB_TITLE.Name = "TB_TITLE";
            this.TB_TITLE.Size = new Size(667, 22);
            this.TB_TITLE.TabIndex = 0;
            // 
            // BT_SETTINGS
            // 
            this.BT_SETTINGS.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.BT_SETTINGS.Location = new Point(144, 467);
            this.BT_SETTINGS.Name = "BT_SETTINGS";
            this.BT_SETTINGS.Size = new Size(109, 38);
            this.BT_SETTINGS.TabIndex = 6;
            this.BT_SETTINGS.Text = "メール設定";
            this.BT_SETTINGS.UseVisualStyleBackColor = true;
            this.BT_SETTINGS.Click += new EventHandler(this.BT_SETTINGS_Click);
            // 
            // BT_CLEAR_ATTACHED
            // 
            this.BT_CLEAR_ATTACHED.Location = new Point(0, 146);
            this.BT_CLEAR_ATTACHED.Name = "BT_CLEAR_ATTACHED";
            this.BT_CLEAR_ATTACHED.Size = new Size(57, 28);
            this.BT_CLEAR_ATTACHED.TabIndex = 26;
            this.BT_CLEAR_ATTACHED.Text = "ｸﾘｱ";
            this.BT_CLEAR_ATTACHED.UseVisualStyleBackColor = true;
            this.BT_CLEAR_ATTACHED.Click += new EventHandler(this.BT_CLEAR_ATTACHED_Click);
            // 
            // BT_CLOSE
            // 
            this.BT_CLOSE.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.BT_CLOSE.Location = new Point(615, 469);
            this.BT_CLOSE.Name = "BT_CLOSE";
            this.BT_CLOSE.Size = new Size(109, 38);
            this.BT_CLOSE.TabIndex = 5;
            this.BT_CLOSE.Text = "閉じる";
            this.BT_CLOSE.UseVisualStyleBackColor = true;
            this.BT_CLOSE.Click += new EventHandler(this.BT_CLOSE_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(13, 213);
            this.label1.Name = "label1";
            this.label1.Size = new Size(37, 15);
            this.label1.TabIndex = 23;
            this.label1.Text = "本文";
            // 
            // BT_SEND
            // 
            this.BT_SEND.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.BT_SEND.Location = new Point(16, 467);
            this.BT_SEND.Name = "BT_SEND";
            this.BT_SEND.Size = new Size(109, 38);
            this.BT_SEND.TabIndex = 4;
            this.BT_SEND.Text = "送信";
            this.BT_SEND.UseVisualStyleBackColor = true;
            this.BT_SEND.Click += new EventHandler(this.BT_SEND_Click);
            // 
            // SP_MAIL
            // 
            this.SP_MAIL.BorderStyle = BorderStyle.FixedSingle;
            this.SP_MAIL.Dock = DockStyle.Fill;
            this.SP_MAIL.Location = new Point(0, 0);
            this.SP_MAIL.Name = "SP_MAIL";
            this.SP_MAIL.Orientation = Orientation.Horizontal;
            // 
            // SP_MAIL.Panel1
            // 
            this.SP_MAIL.Panel1.Controls.Add(this.DGV_USER);
            // 
            // SP_MAIL.Panel2
            // 
            this.SP_MAIL.Panel2.Controls.Add(this.BT_PREVIEW);
            this.SP_MAIL.Panel2.Controls.Add(this.BT_TEMPLATE);
            this.SP_MAIL.Panel2.Controls.Add(this.TB_BCC);
            this.SP_MAIL.Panel2.Controls.Add(this.label3);
            this.SP_MAIL.Panel2.Controls.Add(this.TB_BODY);
            this.SP_MAIL.Panel2.Controls.Add(this.LB_ATTACHED);
            this.SP_MAIL.Panel2.Controls.Add(this.TB_CC);
            this.SP_MAIL.Panel2.Controls.Add(this.TB_TITLE);
            this.SP_MAIL.Panel2.Controls.Add(this.BT_SETTINGS);
            this.SP_MAIL.Panel2.Controls.Add(this.BT_CLEAR_ATTACHED);
            this.SP_MAIL.Panel2.Controls.Add(this.BT_CLOSE);
            this.SP_MAIL.Panel2.Controls.Add(this.BT_SEND);
            this.SP_MAIL.Panel2.Controls.Add(this.label1);
            this.SP_MAIL.Panel2.Controls.Add(this.label6);
            this.SP_MAIL.Panel2.Controls.Add(this.label2);
            this.SP_MAIL.Panel2.Controls.Add(this.label5);
            this.SP_MAIL.Panel2.Controls.Add(this.LB_COUNTS);
            this.SP_MAIL.Size = new Size(738, 630);
            this.SP_MAIL.SplitterDistance = 108;
            this.SP_MAIL.TabIndex = 3;
            // 
            // DGV_USER
            // 
            this.DGV_USER.AllowUserToAddRows = false;
            this.DGV_USER.AllowUserToDeleteRows = false;
            this.DGV_USER.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DGV_USER.Columns.AddRange(new DataGridViewColumn[] {
            this.CL_CK,
            this.CL_NAME,
            this.CL_COMPANY,
            this.CL_ADRS});
            this.DGV_USER.Dock = DockStyle.Fill;
            this.DGV_USER.Location = new Point(0, 0);
            this.DGV_USER.Margin = new Padding(4);
            this.DGV_USER.MultiSelect = false;
            this.DGV_USER.Name = "DGV_USER";
            this.DGV_USER.ReadOnly = true;
            this.DGV_USER.RowHeadersVisible = false;
            this.DGV_USER.RowTemplate.Height = 21;
            this.DGV_USER.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.DGV_USER.Size = new Size(736, 106);
            this.DGV_USER.TabIndex = 1;
            this.DGV_USER.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.DGV_USER_ColumnHeaderMouseClick);
            this.DGV_USER.CellContentClick += new DataGridViewCellEventHandler(this.DGV_USER_CellContentClick);
            // 
            // CL_CK
            // 
            this.CL_CK.Frozen = true;
            this.CL_CK.HeaderText = "□";
            this.CL_CK.MinimumWidth = 30;
            this.CL_CK.Name = "CL_CK";
            this.CL_CK.ReadOnly = true;
            this.CL_CK.Resizable = DataGridViewTriState.False;
            this.CL_CK.ToolTipText = "全てを選択または解除";
            this.CL_CK.Width = 30;
            // 
            // CL_NAME
            // 
            this.CL_NAME.FillWeight = 200F;
            this.CL_NAME.HeaderText = "氏名";
            this.CL_NAME.Name = "CL_NAME";
            this.CL_NAME.ReadOnly = true;
            this.CL_NAME.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.CL_NAME.Width = 200;
            // 
            // CL_COMPANY
            // 
            this.CL_COMPANY.FillWeight = 200F;
            this.CL_COMPANY.HeaderText = "会社名";
            this.CL_COMPANY.Name = "CL_COMPANY";
            this.CL_COMPANY.ReadOnly = true;
            this.CL_COMPANY.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.CL_COMPANY.Width = 200;
            // 
            // CL_ADRS
            // 
            this.CL_ADRS.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.CL_ADRS.HeaderText = "メールアドレス";
            this.CL_ADRS.Name = "CL_ADRS";
            this.CL_ADRS.ReadOnly = true;
            this.CL_ADRS.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // BT_TEMPLATE
            // 
            this.BT_TEMPLATE.Font = new Font("MS UI Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.BT_TEMPLATE.Location = new Point(0, 235);
            this.BT_TEMPLATE.Name = "BT_TEMPLATE";
            this.BT_TEMPLATE.Size = new Size(57, 28);
            this.BT_TEMPLATE.TabIndex = 30;
            this.BT_TEMPLATE.Text = "ひな型";
            this.BT_TEMPLATE.UseVisualStyleBackColor = true;
            this.BT_TEMPLATE.Click += new EventHandler(this.BT_TEMPLATE_Click);
            // 
            // TB_BCC
            // 
            this.TB_BCC.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TB_BCC.Location = new Point(58, 85);
            this.TB_BCC.Name = "TB_BCC";
            this.TB_BCC.Size = new Size(667, 22);
            this.TB_BCC.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(13, 88);
            this.label3.Name = "label3";
            this.label3.Size = new Size(37, 15);
            this.label3.TabIndex = 28;
            this.label3.Text = "BCC";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(13, 123);
            this.label6.Name = "label6";
            this.label6.Size = new Size(37, 15);
            this.label6.TabIndex = 16;
            this.label6.Text = "添付";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(13, 59);
            this.label2.Name = "label2";
            this.label2.Size = new Size(27, 15);
            this.label2.TabIndex = 14;
            this.label2.Text = "CC";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(13, 30);
            this.label5.Name = "label5";
            this.label5.Size = new Size(37, 15);
            this.label5.TabIndex = 10;
            this.label5.Text = "件名";
            // 
            // LB_COUNTS
            // 
            this.LB_COUNTS.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.LB_COUNTS.Location = new Point(656, 8);
            this.LB_COUNTS.Margin = new Padding(4, 0, 4, 0);
            this.LB_COUNTS.Name = "LB_COUNTS";
            this.LB_COUNTS.Size = new Size(68, 16);
            this.LB_COUNTS.TabIndex = 2;
            this.LB_COUNTS.Text = "1/1";
            this.LB_COUNTS.TextAlign = ContentAlignment.TopRight;
            // 
            // BT_PREVIEW
            // 
            this.BT_PREVIEW.Font = new Font("MS UI Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.BT_PREVIEW.Location = new Point(0, 269);
            this.BT_PREVIEW.Name = "BT_PREVIEW";
            this.BT_PREVIEW.Size = new Size(57, 28);
            this.BT_PREVIEW.TabIndex = 31;
            this.BT_PREVIEW.Text = "確認";
            this.BT_PREVIEW.UseVisualStyleBackColor = true;
            this.BT_PREVIEW.Click += new EventHandler(this.BT_PREVIEW_Click);
            // 
            // DlgSendMail
            // 
            this.AutoScaleDimensions = new SizeF(8F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(738, 630);
            this.Controls.Add(this.SP_MAIL);
            this.Font = new Font("MS UI Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(4);
            this.Name = "DlgSendMail";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ぴたりんクラウド 一括メール送信";
            this.Load += new EventHandler(this.DlgSendMail_Load);
            this.SP_MAIL.Panel1.ResumeLayout(false);
            this.SP_MAIL.Panel2.ResumeLayout(false);
            this.SP_MAIL.Panel2.PerformLayout();
            this.SP_MAIL.ResumeLayout(false);
            ((ISupportInitialize)(this.DGV_USER)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Blocks BT_SEND_Click until the current SendAsync ends or the user closes the progress
        /// window, and leaves the flag at 1 or 2 for the caller to read.
        /// </summary>
        private void WaitForComplete()
        {
            // If the completion handler already ran, the flag is 1 and there is nothing to wait
            // for.
            if (Module1.iSendNextNumber == 0)
            {
                while (true)
                {
                    // Lets the UI thread run queued messages, which is where SendCompleted is
                    // raised and where the progress window can be closed.
                    Application.DoEvents();

                    if (!m_DlgSending.Visible)
                    {
                        break;
                    }

                    if (Module1.iSendNextNumber != 0)
                    {
                        return;
                    }
                }

                // Reached only through the break, so the caller sees 2 and cancels the send.
                Module1.iSendNextNumber = 2;
            }
        }

        /// <summary>
        /// Fills in the placeholders for one row; with name X and company Y, "[%NAME] of [%COM]"
        /// becomes "X of Y". The company is an empty string when the CSV gave "" for it.
        /// </summary>
        private String GetCombertText(DataGridViewRow row)
        {
            String strBody = TB_BODY.Text;

            strBody = strBody.Replace("[%NAME]", (String)row.Cells[CL_NAME.Index].Value);
            strBody = strBody.Replace("[%COM]", (String)row.Cells[CL_COMPANY.Index].Value);

            return strBody;
        }

        private void DlgSendMail_Load(object sender, EventArgs e)
        {
            int i;
            String[] strLine;
            // Every line needs at least three comma-separated fields, or the indexing below
            // throws.
            String[] strDatas = File.ReadAllLines(m_strCsvFilePath, Encoding.Default);
            DataGridViewRow row;

            for (i = 0; i < strDatas.Length; i++)
            {
                row = new DataGridViewRow();
                row.CreateCells(DGV_USER);

                // Fields are split at each comma, and the double quotes around each one are
                // removed afterwards with Trim.
                strLine = strDatas[i].Split(',');

                if (i == 0)
                {
                    // ヘッダ
                    DGV_USER.Columns[CL_NAME.Index].HeaderText = strLine[0].Trim('"');
                    DGV_USER.Columns[CL_COMPANY.Index].HeaderText = strLine[1].Trim('"');
                    DGV_USER.Columns[CL_ADRS.Index].HeaderText = strLine[2].Trim('"');

                    // A header whose second field is exactly "" hides the company column, while
                    // rows still keep their (empty) company values.
                    if (strLine[1] == "\"\"")
                    {
                        DGV_USER.Columns[CL_COMPANY.Index].Visible = false;
                    }
                }
                else
                {
                    // Rows whose address field is exactly "" are dropped, so every grid row has an
                    // address to send to.
                    if (strLine[2] == "\"\"")
                    {
                        continue;
                    }

                    // Every row starts ticked, matching m_bSelectAll and the n/n count below.
                    row.Cells[CL_CK.Index].Value = true;
                    row.Cells[CL_NAME.Index].Value = strLine[0].Trim('"');
                    row.Cells[CL_COMPANY.Index].Value = strLine[1].Trim('"');
                    row.Cells[CL_ADRS.Index].Value = strLine[2].Trim('"');
                    DGV_USER.Rows.Add(row);
                }
            }

            // Must exist before the settings or send buttons are used.
            m_DlgMailSettings = new DlgMailSettings();

            LB_COUNTS.Text = string.Format("{0}/{0}", DGV_USER.Rows.Count);

            if (DGV_USER.Rows.Count > 0)
            {
                BT_SEND.Enabled = true;
                BT_PREVIEW.Enabled = true;
            }
            else
            {
                BT_SEND.Enabled = false;
                BT_PREVIEW.Enabled = false;
            }
        }

        /// <summary>
        /// Each dropped path is appended as given, so the same file dropped twice is attached
        /// twice.
        /// </summary>
        private void LB_ATTACHED_DragDrop(object sender, DragEventArgs e)
        {
            String[] files = (String[])e.Data.GetData(DataFormats.FileDrop, false);

            LB_ATTACHED.Items.AddRange(files);
        }

        private void LB_ATTACHED_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops get the Copy effect, so DragDrop receives FileDrop data.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Clicking the tick header sets every row to the new m_bSelectAll value; with 5 rows all
        /// ticked, the first click unticks all five and shows 0/5.
        /// </summary>
        private void DGV_USER_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            int i;

            if (e.ColumnIndex == CL_CK.Index)
            {
                m_bSelectAll = !m_bSelectAll;

                for (i = 0; i < DGV_USER.Rows.Count; i++)
                {
                    DGV_USER.Rows[i].Cells[CL_CK.Index].Value = m_bSelectAll;
                }

                if (m_bSelectAll == true)
                {
                    LB_COUNTS.Text = string.Format("{0}/{0}", DGV_USER.Rows.Count);
                }
                else
                {
                    LB_COUNTS.Text = string.Format("0/{0}", DGV_USER.Rows.Count);
                }

                // Send is disabled after clearing all ticks and enabled again after ticking all of
                // them.
                if (m_bSelectAll == true && DGV_USER.Rows.Count > 0)
                {
                    BT_SEND.Enabled = true;
                }
                else
                {
                    BT_SEND.Enabled = false;
                }
            }
        }

        private void BT_CLEAR_ATTACHED_Click(object sender, EventArgs e)
        {
            LB_ATTACHED.Items.Clear();
        }

        private void BT_CLOSE_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// On OK with automatic BCC turned on, the sender address replaces whatever is in the BCC
        /// box.
        /// </summary>
        private void BT_SETTINGS_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == m_DlgMailSettings.ShowDialog())
            {
                if (m_DlgMailSettings.m_bAutoBcc == true)
                {
                    TB_BCC.Text = m_DlgMailSettings.m_strAddress;
                }
            }
        }

        private void DGV_USER_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            int i, iSelectCount;

            if (e.RowIndex < 0)
            {
                // ヘッダ部
            }
            else
            {
                // The grid is read-only, so ticks are toggled in code here.
                if (e.ColumnIndex == CL_CK.Index)
                {
                    // Values are compared with Equals because the cell holds a boxed bool set by
                    // Load or by this handler.
                    if (DGV_USER.Rows[e.RowIndex].Cells[CL_CK.Index].Value.Equals(true) == true)
                    {
                        DGV_USER.Rows[e.RowIndex].Cells[CL_CK.Index].Value = false;
                    }
                    else
                    {
                        DGV_USER.Rows[e.RowIndex].Cells[CL_CK.Index].Value = true;
                    }

                    // The count is rebuilt from all the rows rather than adjusted, so the label
                    // and the Send button always match the ticks.
                    iSelectCount = 0;

                    for (i = 0; i < DGV_USER.Rows.Count; i++)
                    {
                        if (DGV_USER.Rows[i].Cells[CL_CK.Index].Value.Equals(true) == true)
                        {
                            iSelectCount++;
                        }
                    }

                    LB_COUNTS.Text = string.Format("{0}/{1}", iSelectCount, DGV_USER.Rows.Count);

                    if (iSelectCount == 0)
                    {
                        BT_SEND.Enabled = false;
                    }
                    else
                    {
                        BT_SEND.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// The dialog is disposed after use; on OK its text replaces the whole body.
        /// </summary>
        private void BT_TEMPLATE_Click(object sender, EventArgs e)
        {
            using (DlgMailTemplate lDlg = new DlgMailTemplate())
            {
                if (DialogResult.OK == lDlg.ShowDialog())
                {
                    TB_BODY.Text = lDlg.m_strBody;
                }
            }
        }

        /// <summary>
        /// Validates the settings and addresses, then sends, waits for and logs each ticked row in
        /// turn before showing a summary.
        /// </summary>
        private void BT_SEND_Click(object sender, EventArgs e)
        {
            DlgMailSettings dlg = m_DlgMailSettings;
            int i, iTotal = 0, iSent = 0, iFailed = 0;
            String strResult = "";

            // Without a sender address and host, no message or client can be built.
            if (String.IsNullOrEmpty(dlg.m_strAddress) || String.IsNullOrEmpty(dlg.m_strHost))
            {
                MessageBox.Show("メール設定で送信者メールアドレスとSMTPサーバを設定してください", "一括メール送信");
                return;
            }

            if (TB_CC.Text != "" && !dlg.MailAddressCheck(TB_CC.Text, true))
            {
                MessageBox.Show("正しいCCのメールアドレスを入力してください", "一括メール送信");
                TB_CC.Focus();
                return;
            }

            if (TB_BCC.Text != "" && !dlg.MailAddressCheck(TB_BCC.Text, true))
            {
                MessageBox.Show("正しいBCCのメールアドレスを入力してください", "一括メール送信");
                TB_BCC.Focus();
                return;
            }

            // The total is taken before sending so the progress window can show sent/total.
            for (i = 0; i < DGV_USER.Rows.Count; i++)
            {
                if (DGV_USER.Rows[i].Cells[CL_CK.Index].Value.Equals(true))
                {
                    iTotal++;
                }
            }

            // The port text must parse as an integer, or int.Parse throws here before anything is
            // sent.
            SmtpClient smtp = new SmtpClient(dlg.m_strHost, int.Parse(dlg.m_strPort));
            if (!String.IsNullOrEmpty(dlg.m_strUserid))
            {
                smtp.Credentials = new NetworkCredential(dlg.m_strUserid, dlg.m_strPswd);
            }
            // Runs on the UI thread while WaitForComplete pumps messages; it records the outcome
            // text and sets the flag to 1 so the wait ends.
            smtp.SendCompleted += delegate(object s, AsyncCompletedEventArgs args)
            {
                strResult = args.Cancelled ? "キャンセル" : args.Error != null ? args.Error.Message : "OK";
                Module1.iSendNextNumber = 1;
            };

            // The log lies beside the CSV file and gets one line a recipient.
            m_strLogPath = m_strCsvFilePath + ".log";
            m_DlgSending = new DlgSending();
            m_DlgSending.SetCountText(String.Format("0/{0}", iTotal));
            m_DlgSending.Show(this);

            // Opened in append mode, so each run adds lines to the existing log.
            using (StreamWriter log = new StreamWriter(m_strLogPath, true))
            {
                for (i = 0; i < DGV_USER.Rows.Count; i++)
                {
                    DataGridViewRow row = DGV_USER.Rows[i];
                    if (!row.Cells[CL_CK.Index].Value.Equals(true))
                    {
                        continue;
                    }

                    // Each message has its own attachments and is disposed once its send has
                    // finished or been cancelled.
                    using (MailMessage msg = new MailMessage(dlg.m_strAddress, (String)row.Cells[CL_ADRS.Index].Value,
                                                            TB_TITLE.Text, GetCombertText(row)))
                    {
                        if (TB_CC.Text != "")
                        {
                            msg.CC.Add(TB_CC.Text);
                        }
                        if (TB_BCC.Text != "")
                        {
                            msg.Bcc.Add(TB_BCC.Text);
                        }
                        foreach (String strFile in LB_ATTACHED.Items)
                        {
                            msg.Attachments.Add(new Attachment(strFile));
                        }

                        // The flag is reset before every send, because an SmtpClient allows only
                        // one asynchronous send at a time and WaitForComplete must wait for this
                        // one to end.
                        Module1.iSendNextNumber = 0;
                        smtp.SendAsync(msg, null);
                        WaitForComplete();

                        // 送信キャンセル: the send under way is cancelled and no further row is sent.
                        if (Module1.iSendNextNumber == 2)
                        {
                            // Asks the client to abandon the send under way.
                            smtp.SendAsyncCancel();
                            strResult = "キャンセル";
                        }
                    }

                    // One tab-separated line per attempted row: the address, then "OK", the cancel
                    // text or the error message.
                    log.WriteLine("{0}\t{1}", row.Cells[CL_ADRS.Index].Value, strResult);
                    if (strResult == "OK")
                    {
                        iSent++;
                        m_DlgSending.SetCountText(String.Format("{0}/{1}", iSent, iTotal));
                    }
                    else
                    {
                        iFailed++;
                    }

                    // After a cancel, the remaining ticked rows are neither sent nor logged.
                    if (Module1.iSendNextNumber == 2)
                    {
                        break;
                    }
                }
            }

            m_DlgSending.Close();

            // With 3 ticked rows where the second fails, this shows 2 sent and 1 failed along with
            // the log path.
            if (iFailed == 0)
            {
                MessageBox.Show(String.Format("{0}件のメールを送信しました", iSent), "一括メール送信");
            }
            else
            {
                MessageBox.Show(String.Format("{0}件のメールを送信しました\n{1}件は送信できませんでした。詳しくは {2} をご覧ください",
                                              iSent, iFailed, m_strLogPath), "一括メール送信");
            }
        }

        /// <summary>
        /// Shows the personalised body of the first selected row without sending anything.
        /// </summary>
        private void BT_PREVIEW_Click(object sender, EventArgs e)
        {
            MessageBox.Show(GetCombertText(DGV_USER.SelectedRows[0]), "本文の確認");
        }
    }
}
