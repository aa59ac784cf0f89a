using System;
using System.Windows.Forms;

namespace EvvaNex
{
    /// <summary>
    /// 送信中画面
    /// </summary>
    public partial class DlgSending : Form
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DlgSending()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 件数表示を更新
        /// </summary>
        public void SetCountText(string strText)
        {
            // The caller supplies the whole text, such as "3/10".
            LB_COUNT.Text = strText;
        }

        /// <summary>
        /// 送信キャンセル
        /// </summary>
        private void BT_CANCEL_Click(object sender, EventArgs e)
        {
            // The form has no control box, so this button is its only close control.
            Close();
        }
    }
}
