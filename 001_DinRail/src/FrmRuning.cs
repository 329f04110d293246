/*
 * Builds a fixed 300×80 dialog that shows one message as both its title and a centered label above
 * a marquee bar; the hidden control box gives the user no way to close it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DinRail
{
    /// <summary>
    /// 运行提示窗口:显示提示信息,由打开它的窗口关闭
    /// </summary>
    public class FrmRuning : Form
    {
        public FrmRuning(string strMessage)
        {
            Label lbl_Message = new Label();
            lbl_Message.Dock = DockStyle.Fill;
            lbl_Message.TextAlign = ContentAlignment.MiddleCenter;
            lbl_Message.Text = strMessage;
            ProgressBar pb_Runing = new ProgressBar();
            pb_Runing.Dock = DockStyle.Bottom;
            pb_Runing.Style = ProgressBarStyle.Marquee;
            // The Fill label is added before the Bottom bar, so docking lays out the bar first and
            // the label takes only the space left above it.
            this.Controls.Add(lbl_Message);
            this.Controls.Add(pb_Runing);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(300, 80);
            this.Text = strMessage;
        }
    }
}
