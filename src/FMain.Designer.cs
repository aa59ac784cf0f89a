namespace EvvaNex
{
    partial class FMain
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMain));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            this.CB_FILENAME = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.DGV_BACKUPS = new System.Windows.Forms.DataGridView();
            this.CL_CK = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.CL_UPDTIME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CL_MACHINE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CL_PCUSER = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CL_LOBJID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BT_CLOSE = new System.Windows.Forms.Button();
            this.BT_DELETE = new System.Windows.Forms.Button();
            this.BT_RESTORE = new System.Windows.Forms.Button();
            this.LB_COUNTS = new System.Windows.Forms.Label();
            this.DLG_SAVEFILE = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_BACKUPS)).BeginInit();
            this.SuspendLayout();
            // 
            // CB_FILENAME
            // 
            this.CB_FILENAME.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.CB_FILENAME.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_FILENAME.FormattingEnabled = true;
            this.CB_FILENAME.Location = new System.Drawing.Point(127, 6);
            this.CB_FILENAME.Margin = new System.Windows.Forms.Padding(5);
            this.CB_FILENAME.Name = "CB_FILENAME";
            this.CB_FILENAME.Size = new System.Drawing.Size(429, 23);
            this.CB_FILENAME.TabIndex = 13;
            this.CB_FILENAME.SelectedIndexChanged += new System.EventHandler(this.CB_FILENAME_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 9);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(117, 15);
            this.label1.TabIndex = 12;
            this.label1.Text = "住所録ファイル名：";
            // 
            // DGV_BACKUPS
            // 
            this.DGV_BACKUPS.AllowUserToAddRows = false;
            this.DGV_BACKUPS.AllowUserToDeleteRows = false;
            this.DGV_BACKUPS.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DGV_BACKUPS.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.DGV_BACKUPS.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CL_CK,
            this.CL_UPDTIME,
            this.CL_MACHINE,
            this.CL_PCUSER,
            this.CL_LOBJID});
            this.DGV_BACKUPS.Location = new System.Drawing.Point(13, 38);
            this.DGV_BACKUPS.Margin = new System.Windows.Forms.Padding(4);
            this.DGV_BACKUPS.MultiSelect = false;
            this.DGV_BACKUPS.Name = "DGV_BACKUPS";
            this.DGV_BACKUPS.ReadOnly = true;
            this.DGV_BACKUPS.RowHeadersVisible = false;
            this.DGV_BACKUPS.RowTemplate.Height = 21;
            this.DGV_BACKUPS.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DGV_BACKUPS.Size = new System.Drawing.Size(544, 375);
            this.DGV_BACKUPS.TabIndex = 14;
            this.DGV_BACKUPS.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.DGV_BACKUPS_ColumnHeaderMouseClick);
            this.DGV_BACKUPS.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DGV_BACKUPS_CellContentClick);
            // 
            // CL_CK
            // 
            this.CL_CK.Frozen = true;
            this.CL_CK.HeaderText = "□";
            this.CL_CK.MinimumWidth = 30;
            this.CL_CK.Name = "CL_CK";
            this.CL_CK.ReadOnly = true;
            this.CL_CK.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.CL_CK.ToolTipText = "全てを選択または解除";
            this.CL_CK.Width = 30;
            // 
            // CL_UPDTIME
            // 
            dataGridViewCellStyle11.Format = "G";
            dataGridViewCellStyle11.NullValue = null;
            this.CL_UPDTIME.DefaultCellStyle = dataGridViewCellStyle11;
            this.CL_UPDTIME.HeaderText = "保存日時";
            this.CL_UPDTIME.Name = "CL_UPDTIME";
            this.CL_UPDTIME.ReadOnly = true;
            this.CL_UPDTIME.Width = 140;
            // 
            // CL_MACHINE
            // 
            this.CL_MACHINE.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.CL_MACHINE.FillWeight = 50F;
            this.CL_MACHINE.HeaderText = "PC名";
            this.CL_MACHINE.Name = "CL_MACHINE";
            this.CL_MACHINE.ReadOnly = true;
            // 
            // CL_PCUSER
            // 
            this.CL_PCUSER.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.CL_PCUSER.FillWeight = 50F;
            this.CL_PCUSER.HeaderText = "PCユーザ";
            this.CL_PCUSER.Name = "CL_PCUSER";
            this.CL_PCUSER.ReadOnly = true;
            // 
            // CL_LOBJID
            // 
            this.CL_LOBJID.HeaderText = "LOBJID";
            this.CL_LOBJID.Name = "CL_LOBJID";
            this.CL_LOBJID.ReadOnly = true;
            this.CL_LOBJID.Visible = false;
            // 
            // BT_CLOSE
            // 
            this.BT_CLOSE.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BT_CLOSE.Location = new System.Drawing.Point(453, 420);
            this.BT_CLOSE.Name = "BT_CLOSE";
            this.BT_CLOSE.Size = new System.Drawing.Size(105, 35);
            this.BT_CLOSE.TabIndex = 15;
            this.BT_CLOSE.Text = "閉じる";
            this.BT_CLOSE.UseVisualStyleBackColor = true;
            this.BT_CLOSE.Click += new System.EventHandler(this.BT_CLOSE_Click);
            // 
            // BT_DELETE
            // 
            this.BT_DELETE.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BT_DELETE.Location = new System.Drawing.Point(127, 420);
            this.BT_DELETE.Name = "BT_DELETE";
            this.BT_DELETE.Size = new System.Drawing.Size(105, 35);
            this.BT_DELETE.TabIndex = 16;
            this.BT_DELETE.Text = "削除";
            this.BT_DELETE.UseVisualStyleBackColor = true;
            this.BT_DELETE.Click += new System.EventHandler(this.BT_DELETE_Click);
            // 
            // BT_RESTORE
            // 
            this.BT_RESTORE.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BT_RESTORE.Location = new System.Drawing.Point(12, 420);
            this.BT_RESTORE.Name = "BT_RESTORE";
            this.BT_RESTORE.Size = new System.Drawing.Size(105, 35);
            this.BT_RESTORE.TabIndex = 17;
            this.BT_RESTORE.Text = "復元";
            this.BT_RESTORE.UseVisualStyleBackColor = true;
            this.BT_RESTORE.Click += new System.EventHandler(this.BT_RESTORE_Click);
            // 
            // LB_COUNTS
            // 
            this.LB_COUNTS.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LB_COUNTS.AutoSize = true;
            this.LB_COUNTS.Location = new System.Drawing.Point(270, 430);
            this.LB_COUNTS.Name = "LB_COUNTS";
            this.LB_COUNTS.Size = new System.Drawing.Size(31, 15);
            this.LB_COUNTS.TabIndex = 18;
            this.LB_COUNTS.Text = "0/0";
            // 
            // FMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 467);
            this.Controls.Add(this.LB_COUNTS);
            this.Controls.Add(this.BT_RESTORE);
            this.Controls.Add(this.BT_DELETE);
            this.Controls.Add(this.BT_CLOSE);
            this.Controls.Add(this.DGV_BACKUPS);
            this.Controls.Add(this.CB_FILENAME);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "バックアップからの復元 - ぴたりんクラウド";
            this.Load += new System.EventHandler(this.FMain_Load);
            ((System.ComponentModel.ISupportInitialize)(this.DGV_BACKUPS)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox CB_FILENAME;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView DGV_BACKUPS;
        private System.Windows.Forms.Button BT_CLOSE;
        private System.Windows.Forms.Button BT_DELETE;
        private System.Windows.Forms.DataGridViewCheckBoxColumn CL_CK;
        private System.Windows.Forms.DataGridViewTextBoxColumn CL_UPDTIME;
        private System.Windows.Forms.DataGridViewTextBoxColumn CL_MACHINE;
        private System.Windows.Forms.DataGridViewTextBoxColumn CL_PCUSER;
        private System.Windows.Forms.DataGridViewTextBoxColumn CL_LOBJID;
        private System.Windows.Forms.Button BT_RESTORE;
        private System.Windows.Forms.SaveFileDialog DLG_SAVEFILE;
        private System.Windows.Forms.Label LB_COUNTS;
    }
}
