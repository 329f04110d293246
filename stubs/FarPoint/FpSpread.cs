// Stand-in for the FarPoint Spread grid, written for this project from its callers:
// the grid control. It draws its first sheet (headers, cells, spans, grid lines), scrolls
// rows, and lets a user edit unlocked cells in a plain control for the cell type.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FarPoint.Win.Spread.CellType;

namespace FarPoint.Win.Spread
{
    public class SheetViewCollection : Collection<SheetView>
    {
        private readonly FpSpread owner;

        internal SheetViewCollection(FpSpread owner)
        {
            this.owner = owner;
        }

        public void AddRange(SheetView[] sheets)
        {
            foreach (SheetView sheet in sheets)
                Add(sheet);
        }

        protected override void InsertItem(int index, SheetView item)
        {
            item.Owner = owner;
            base.InsertItem(index, item);
            owner.Invalidate();
        }
    }

    public class FpSpread : Control, ISupportInitialize
    {
        private enum Area
        {
            None,
            Cells,
            ColumnHeader,
            RowHeader
        }

        /// <summary>Pixel edges of the rows and columns of each area, and the cells' rectangle.</summary>
        private class Layout
        {
            public int[] ColumnX, RowY, HeaderRowY, HeaderColumnX;
            public Rectangle Data;
        }

        private readonly VScrollBar vScroll = new VScrollBar();
        private ScrollBarPolicy verticalPolicy;
        private SizeF scale = new SizeF(1F, 1F);
        private int topRow;
        private Control editor;
        private SheetView editSheet;
        private BaseCellType editType;
        private int editRow, editColumn;

        public FpSpread()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            Sheets = new SheetViewCollection(this);
            vScroll.Dock = DockStyle.Right;
            vScroll.Visible = false;
            vScroll.ValueChanged += delegate
            {
                EndEdit(true);
                topRow = vScroll.Value;
                Invalidate();
            };
            Controls.Add(vScroll);
        }

        public event EditorNotifyEventHandler ButtonClicked;
        public event CellClickEventHandler CellDoubleClick;

        public SheetViewCollection Sheets { get; private set; }

        /// <summary>The sheet shown: the first one.</summary>
        public SheetView ActiveSheet
        {
            // This stub always shows Sheets[0] and has no setter, unlike FarPoint Spread, where
            // the active sheet follows ActiveSheetIndex and can be any sheet in Sheets.
            get { return Sheets.Count > 0 ? Sheets[0] : null; }
        }

        /// <summary>Kept; the stand-in scrolls rows only (its callers all turn the horizontal bar off).</summary>
        public ScrollBarPolicy HorizontalScrollBarPolicy { get; set; }

        public ScrollBarPolicy VerticalScrollBarPolicy
        {
            get { return verticalPolicy; }
            set { verticalPolicy = value; Invalidate(); }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        /// <summary>Follows the form's autoscaling, so that rows and columns keep their share of the control.</summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            scale = new SizeF(scale.Width * factor.Width, scale.Height * factor.Height);
        }

        private int SizeOf(Band band, float factor)
        {
            return band.Visible ? (int)Math.Round(band.Size * factor) : 0;
        }

        private static int[] Edges(int start, int count, Func<int, int> size)
        {
            int[] edges = new int[Math.Max(0, count) + 1];
            edges[0] = start;
            for (int i = 0; i < count; i++)
                edges[i + 1] = edges[i] + size(i);
            return edges;
        }

        private static int Find(int[] edges, int v)
        {
            for (int i = 0; i + 1 < edges.Length; i++)
            {
                if (v >= edges[i] && v < edges[i + 1])
                    return i;
            }
            return -1;
        }

        private Layout Measure(SheetView sheet)
        {
            Layout l = new Layout();
            l.HeaderColumnX = Edges(1, sheet.RowHeader.ColumnCount, i => sheet.RowHeader.Visible ? SizeOf(sheet.RowHeader.Columns.At(i), scale.Width) : 0);
            l.HeaderRowY = Edges(1, sheet.ColumnHeader.RowCount, i => sheet.ColumnHeader.Visible ? SizeOf(sheet.ColumnHeader.Rows.At(i), scale.Height) : 0);
            int left = l.HeaderColumnX[l.HeaderColumnX.Length - 1], top = l.HeaderRowY[l.HeaderRowY.Length - 1];
            int offset = 0;
            for (int r = 0; r < topRow && r < sheet.RowCount; r++)
                offset += SizeOf(sheet.Rows.At(r), scale.Height);
            l.ColumnX = Edges(left, sheet.ColumnCount, i => SizeOf(sheet.Columns.At(i), scale.Width));
            l.RowY = Edges(top - offset, sheet.RowCount, i => SizeOf(sheet.Rows.At(i), scale.Height));
            l.Data = Rectangle.FromLTRB(left, top, ClientSize.Width - 1 - (vScroll.Visible ? vScroll.Width : 0), ClientSize.Height - 1);
            return l;
        }

        /// <summary>Shows the row scroll bar when the policy asks for it or the rows do not fit.</summary>
        private void UpdateScroll(SheetView sheet)
        {
            int top = 1;
            for (int i = 0; sheet.ColumnHeader.Visible && i < sheet.ColumnHeader.RowCount; i++)
                top += SizeOf(sheet.ColumnHeader.Rows.At(i), scale.Height);
            int room = ClientSize.Height - 1 - top, total = 0, fit = 0;
            for (int r = sheet.RowCount - 1; r >= 0; r--)
            {
                total += SizeOf(sheet.Rows.At(r), scale.Height);
                if (total <= room)
                    fit++;
            }
            bool show = verticalPolicy == ScrollBarPolicy.Always || (verticalPolicy == ScrollBarPolicy.AsNeeded && total > room);
            topRow = show ? Math.Min(topRow, Math.Max(0, sheet.RowCount - fit)) : 0;
            if (vScroll.Visible != show)
                vScroll.Visible = show;
            if (show)
            {
                vScroll.Maximum = Math.Max(0, sheet.RowCount - 1);
                vScroll.LargeChange = Math.Max(1, fit);
                if (vScroll.Value != topRow)
                    vScroll.Value = topRow;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            SheetView sheet = ActiveSheet;
            if (sheet != null)
            {
                UpdateScroll(sheet);
                Layout l = Measure(sheet);
                g.FillRectangle(SystemBrushes.Control, Rectangle.FromLTRB(1, 1, l.Data.Left, l.Data.Top));
                g.SetClip(l.Data);
                PaintArea(g, sheet, sheet.Store, l.RowY, l.ColumnX, Area.Cells);
                g.SetClip(Rectangle.FromLTRB(l.Data.Left, 1, l.Data.Right, l.Data.Top));
                PaintArea(g, sheet, sheet.ColumnHeader.Store, l.HeaderRowY, l.ColumnX, Area.ColumnHeader);
                g.SetClip(Rectangle.FromLTRB(1, l.Data.Top, l.Data.Left, l.Data.Bottom));
                PaintArea(g, sheet, sheet.RowHeader.Store, l.RowY, l.HeaderColumnX, Area.RowHeader);
                g.ResetClip();
            }
            ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            base.OnPaint(e);
        }

        private void PaintArea(Graphics g, SheetView sheet, CellStore store, int[] ys, int[] xs, Area area)
        {
            HashSet<long> done = new HashSet<long>();
            RectangleF clip = g.ClipBounds;
            int rows = ys.Length - 1, columns = xs.Length - 1;
            for (int r = 0; r < rows; r++)
            {
                if (ys[r + 1] <= ys[r] || ys[r + 1] <= clip.Top || ys[r] >= clip.Bottom)
                    continue;
                for (int c = 0; c < columns; c++)
                {
                    if (xs[c + 1] <= xs[c])
                        continue;
                    int ar = r, ac = c;
                    store.Anchor(ref ar, ref ac);
                    if (!done.Add(((long)ar << 32) | (uint)ac))
                        continue;
                    CellData d = store.Find(ar, ac);
                    Rectangle rect = Rectangle.FromLTRB(xs[ac], ys[ar], xs[Math.Min(ac + d.ColumnSpan, columns)], ys[Math.Min(ar + d.RowSpan, rows)]);
                    string text = sheet.TextAt(store, ar, ac);
                    CellHorizontalAlignment h = sheet.HorizontalAt(store, ar, ac);
                    CellVerticalAlignment v = sheet.VerticalAt(store, ar, ac);
                    if (area == Area.Cells)
                    {
                        using (SolidBrush back = new SolidBrush(d.BackColor.IsEmpty ? SystemColors.Window : d.BackColor))
                            g.FillRectangle(back, rect);
                        sheet.TypeAt(ar, ac).Paint(g, rect, d.Value, text, h, v, Font);
                    }
                    else
                    {
                        // An empty label cell shows the column letter or row number.
                        if (text.Length == 0 && area == Area.ColumnHeader && ar + d.RowSpan >= rows)
                            text = ColumnLetters(ac);
                        if (text.Length == 0 && area == Area.RowHeader && ac + d.ColumnSpan >= columns)
                            text = (ar + 1).ToString();
                        g.FillRectangle(SystemBrushes.Control, rect);
                        BaseCellType.DrawText(g, rect, text, h, v, Font, false);
                    }
                    Pen pen = area == Area.Cells ? Pens.LightGray : SystemPens.ControlDark;
                    g.DrawLine(pen, rect.Right - 1, rect.Top, rect.Right - 1, rect.Bottom - 1);
                    g.DrawLine(pen, rect.Left, rect.Bottom - 1, rect.Right - 1, rect.Bottom - 1);
                }
            }
        }

        private static string ColumnLetters(int column)
        {
            string s = "";
            for (int n = column + 1; n > 0; n = (n - 1) / 26)
                s = (char)('A' + (n - 1) % 26) + s;
            return s;
        }

        private Area HitTest(Point p, out int row, out int column)
        {
            row = column = -1;
            SheetView sheet = ActiveSheet;
            if (sheet == null)
                return Area.None;
            Layout l = Measure(sheet);
            if (p.X >= l.Data.Left && p.X < l.Data.Right)
                column = Find(l.ColumnX, p.X);
            if (p.Y >= l.Data.Top && p.Y < l.Data.Bottom)
                row = Find(l.RowY, p.Y);
            if (row >= 0 && column >= 0)
                return Area.Cells;
            if (column >= 0 && p.Y < l.Data.Top)
            {
                row = Find(l.HeaderRowY, p.Y);
                return row >= 0 ? Area.ColumnHeader : Area.None;
            }
            if (row >= 0 && p.X < l.Data.Left)
            {
                column = Find(l.HeaderColumnX, p.X);
                return column >= 0 ? Area.RowHeader : Area.None;
            }
            return Area.None;
        }

        /// <summary>A click on an unlocked cell: a button raises ButtonClicked, a check box toggles, others open an editor.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            EndEdit(true);
            int row, column;
            SheetView sheet = ActiveSheet;
            if (e.Button != MouseButtons.Left || HitTest(e.Location, out row, out column) != Area.Cells)
                return;
            sheet.Store.Anchor(ref row, ref column);
            if (sheet.OperationMode == OperationMode.ReadOnly || sheet.LockedAt(row, column))
                return;
            BaseCellType type = sheet.TypeAt(row, column);
            Cell cell = sheet.Cells[row, column];
            if (type is ButtonCellType)
            {
                if (ButtonClicked != null)
                    ButtonClicked(this, new EditorNotifyEventArgs(row, column));
            }
            else if (type is CheckBoxCellType)
                cell.Value = !CheckBoxCellType.IsChecked(cell.Value);
            else
                StartEdit(sheet, row, column, type);
        }

        /// <summary>Reports the cell or header cell under the mouse (not the top-left of its span).</summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            int row, column;
            Area area = HitTest(e.Location, out row, out column);
            if (area != Area.None && CellDoubleClick != null)
                CellDoubleClick(this, new CellClickEventArgs(row, column, area == Area.ColumnHeader, area == Area.RowHeader));
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (vScroll.Visible)
                vScroll.Value = Math.Max(0, Math.Min(vScroll.Maximum - vScroll.LargeChange + 1, vScroll.Value - e.Delta / 40));
        }

        private void StartEdit(SheetView sheet, int row, int column, BaseCellType type)
        {
            Layout l = Measure(sheet);
            CellData d = sheet.Store.Find(row, column);
            Rectangle r = Rectangle.FromLTRB(l.ColumnX[column], l.RowY[row], l.ColumnX[Math.Min(column + d.ColumnSpan, sheet.ColumnCount)], l.RowY[Math.Min(row + d.RowSpan, sheet.RowCount)]);
            r.Intersect(l.Data);
            editor = type.CreateEditor(d.Value);
            editSheet = sheet;
            editType = type;
            editRow = row;
            editColumn = column;
            editor.Bounds = r;
            editor.Font = Font;
            editor.KeyDown += EditorKeyDown;
            editor.Leave += EditorLeave;
            ComboBox combo = editor as ComboBox;
            if (combo != null)
                combo.SelectionChangeCommitted += delegate { EndEdit(true); };
            Controls.Add(editor);
            editor.Focus();
            if (combo != null)
                combo.DroppedDown = true;
        }

        /// <summary>Stores the editor's value (unless dropped) and removes the editor; the removal is posted so it never runs inside the editor's own event.</summary>
        private void EndEdit(bool commit)
        {
            Control ed = editor;
            if (ed == null)
                return;
            editor = null;
            if (commit)
            {
                object value = editType.GetEditorValue(ed);
                if (value != null)
                    editSheet.Cells[editRow, editColumn].Value = value;
            }
            BeginInvoke(new MethodInvoker(delegate
            {
                Controls.Remove(ed);
                ed.Dispose();
            }));
        }

        private void EditorKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                EndEdit(e.KeyCode == Keys.Enter);
                Focus();
            }
        }

        private void EditorLeave(object sender, EventArgs e)
        {
            if (sender == editor)
                EndEdit(true);
        }
    }
}
