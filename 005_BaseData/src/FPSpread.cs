/*
 * Hides one FarPoint Spread sheet column by clearing its Visible flag; the column and its data
 * stay in the sheet.
 */
using FarPoint.Win.Spread;

namespace BaseData
{
    /// <summary>
    /// 表格辅助函数
    /// </summary>
    public class FPSpread
    {
        /// <summary>
        /// 隐藏表格的一列
        /// </summary>
        public static void HiddenColumn(SheetView sheet, int iColumn)
        {
            sheet.Columns[iColumn].Visible = false;
        }
    }
}
