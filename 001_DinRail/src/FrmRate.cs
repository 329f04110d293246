/*
 * Shows a form holding one TimeSegment control that fills a 420×420 client area; the time and
 * monthly-tariff arrays are handed to it once the form is first shown, not during construction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Rate;

namespace DinRail
{
    /// <summary>
    /// 费率时段图:用 TimeSegment 画出一天的费率时段
    /// </summary>
    public class FrmRate : Form
    {
        private TimeSegment timeSegment;

        public FrmRate(DateTime[] time, int[] iMonthlyTariff)
        {
            timeSegment = new TimeSegment();
            timeSegment.Dock = DockStyle.Fill;
            this.Controls.Add(timeSegment);
            this.ClientSize = new Size(420, 420);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Shown += delegate { timeSegment.Update(time, iMonthlyTariff); };
        }
    }
}
