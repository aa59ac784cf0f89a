namespace EvvaNex
{
    partial class DlgPassword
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPassword));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.TB_CLOUDID = new System.Windows.Forms.TextBox();
            this.TB_PASSWORD = new System.Windows.Forms.TextBox();
            this.CK_SHOWPASSWORD = new System.Windows.Forms.CheckBox();
            this.BT_CANCEL = new System.Windows.Forms.Button();
            this.BT_OK = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "クラウドID：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(27, 79);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 15);
            this.label2.TabIndex = 1;
            this.label2.Text = "パスワード：";
            // 
            // TB_CLOUDID
            // 
            this.TB_CLOUDID.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.TB_CLOUDID.Location = new System.Drawing.Point(96, 44);
            this.TB_CLOUDID.Name = "TB_CLOUDID";
            this.TB_CLOUDID.Size = new System.Drawing.Size(244, 22);
            this.TB_CLOUDID.TabIndex = 0;
            // 
            // TB_PASSWORD
            // 
            this.TB_PASSWORD.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.TB_PASSWORD.Location = new System.Drawing.Point(96, 76);
            this.TB_PASSWORD.Name = "TB_PASSWORD";
            this.TB_PASSWORD.PasswordChar = '*';
            this.TB_PASSWORD.Size = new System.Drawing.Size(244, 22);
            this.TB_PASSWORD.TabIndex = 1;
            // 
            // CK_SHOWPASSWORD
            // 
            this.CK_SHOWPASSWORD.AutoSize = true;
            this.CK_SHOWPASSWORD.Location = new System.Drawing.Point(347, 78);
            this.CK_SHOWPASSWORD.Name = "CK_SHOWPASSWORD";
            this.CK_SHOWPASSWORD.Size = new System.Drawing.Size(80, 19);
            this.CK_SHOWPASSWORD.TabIndex = 4;
            this.CK_SHOWPASSWORD.Text = "表示する";
            this.CK_SHOWPASSWORD.UseVisualStyleBackColor = true;
            this.CK_SHOWPASSWORD.CheckedChanged += new System.EventHandler(this.CK_SHOWPASSWORD_CheckedChanged);
            // 
            // BT_CANCEL
            // 
            this.BT_CANCEL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BT_CANCEL.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BT_CANCEL.Location = new System.Drawing.Point(322, 119);
            this.BT_CANCEL.Margin = new System.Windows.Forms.Padding(4);
            this.BT_CANCEL.Name = "BT_CANCEL";
            this.BT_CANCEL.Size = new System.Drawing.Size(105, 35);
            this.BT_CANCEL.TabIndex = 3;
            this.BT_CANCEL.Text = "キャンセル";
            this.BT_CANCEL.UseVisualStyleBackColor = true;
            // 
            // BT_OK
            // 
            this.BT_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BT_OK.Location = new System.Drawing.Point(13, 119);
            this.BT_OK.Margin = new System.Windows.Forms.Padding(4);
            this.BT_OK.Name = "BT_OK";
            this.BT_OK.Size = new System.Drawing.Size(105, 35);
            this.BT_OK.TabIndex = 2;
            this.BT_OK.Text = "認証";
            this.BT_OK.UseVisualStyleBackColor = true;
            this.BT_OK.Click += new System.EventHandler(this.BT_OK_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(50, 16);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(338, 15);
            this.label6.TabIndex = 19;
            this.label6.Text = "クラウドＩＤとパスワードを入力して認証をクリックしてください";
            // 
            // DlgPassword
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(439, 167);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.BT_CANCEL);
            this.Controls.Add(this.BT_OK);
            this.Controls.Add(this.CK_SHOWPASSWORD);
            this.Controls.Add(this.TB_PASSWORD);
            this.Controls.Add(this.TB_CLOUDID);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgPassword";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "認証を行います";
            this.Load += new System.EventHandler(this.DlgPassword_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        public string m_strRegCloudId;
        private System.Windows.Forms.TextBox TB_CLOUDID;
        private System.Windows.Forms.TextBox TB_PASSWORD;
        private System.Windows.Forms.CheckBox CK_SHOWPASSWORD;
        private System.Windows.Forms.Button BT_CANCEL;
        private System.Windows.Forms.Button BT_OK;
        public string m_strRegPassword;
        private System.Windows.Forms.Label label6;
        public string m_strExpireDate;
    }
}
