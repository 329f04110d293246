// Stand-in for the FarPoint Spread grid, written for this project from its callers:
// the sheet model (cells, rows, columns, headers, spans).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using FarPoint.Win.Spread.CellType;

namespace FarPoint.Win.Spread
{
    /// <summary>What is stored for one cell position.</summary>
    internal class CellData
    {
        public static readonly CellData Empty = new CellData();

        public object Value;
        public bool? Locked;
        public BaseCellType CellType;
        public Color BackColor;
        public CellHorizontalAlignment HorizontalAlignment;
        public CellVerticalAlignment VerticalAlignment;
        public IFormatProvider ParseFormatInfo;
        public string ParseFormatString;
        public int RowSpan = 1;
        public int ColumnSpan = 1;
    }

    /// <summary>The cells of one area (data, column header or row header), kept sparse.</summary>
    internal class CellStore
    {
        private readonly Dictionary<long, CellData> map = new Dictionary<long, CellData>();

        public CellStore(SheetView sheet)
        {
            Sheet = sheet;
        }

        public SheetView Sheet { get; private set; }

        private static long Key(int row, int column)
        {
            return ((long)row << 32) | (uint)column;
        }

        public CellData Find(int row, int column)
        {
            CellData data;
            return map.TryGetValue(Key(row, column), out data) ? data : CellData.Empty;
        }

        public CellData Get(int row, int column)
        {
            CellData data;
            if (!map.TryGetValue(Key(row, column), out data))
                map[Key(row, column)] = data = new CellData();
            return data;
        }

        /// <summary>Moves (row, column) to the top-left cell of the span covering it, if any.</summary>
        public void Anchor(ref int row, ref int column)
        {
            foreach (KeyValuePair<long, CellData> kv in map)
            {
                int r = (int)(kv.Key >> 32), c = (int)kv.Key;
                CellData d = kv.Value;
                if ((d.RowSpan > 1 || d.ColumnSpan > 1) && row >= r && row < r + d.RowSpan && column >= c && column < c + d.ColumnSpan)
                {
                    row = r;
                    column = c;
                    return;
                }
            }
        }
    }

    /// <summary>One cell, or a block of cells when got through Cells[r1, c1, r2, c2]: setters write every cell of the block.</summary>
    public class Cell
    {
        private readonly CellStore store;
        private readonly int row, column, row2, column2;

        internal Cell(CellStore store, int row, int column, int row2, int column2)
        {
            this.store = store;
            this.row = row;
            this.column = column;
            this.row2 = row2;
            this.column2 = column2;
        }

        private CellData Data
        {
            get { return store.Find(row, column); }
        }

        private void Set(Action<CellData> set)
        {
            for (int r = row; r <= row2; r++)
                for (int c = column; c <= column2; c++)
                    set(store.Get(r, c));
            store.Sheet.Changed();
        }

        public object Value
        {
            get { return Data.Value; }
            set { Set(d => d.Value = value); }
        }

        /// <summary>The text shown: the value formatted by the cell type.</summary>
        public string Text
        {
            get { return store.Sheet.TextAt(store, row, column); }
            // Stores the given string itself as the value, with no parsing; in FarPoint Spread,
            // setting Text parses the string through the cell's type, so a number cell there gets
            // a numeric value rather than the string.
            set { Value = value; }
        }

        /// <summary>Set on the cell, else taken from its row, then its column.</summary>
        public bool Locked
        {
            get { return store == store.Sheet.Store ? store.Sheet.LockedAt(row, column) : Data.Locked == true; }
            set { Set(d => d.Locked = value); }
        }

        public BaseCellType CellType
        {
            get { return Data.CellType; }
            set { Set(d => d.CellType = value); }
        }

        public Color BackColor
        {
            get { return Data.BackColor; }
            set { Set(d => d.BackColor = value); }
        }

        public CellHorizontalAlignment HorizontalAlignment
        {
            get { return Data.HorizontalAlignment; }
            set { Set(d => d.HorizontalAlignment = value); }
        }

        public CellVerticalAlignment VerticalAlignment
        {
            get { return Data.VerticalAlignment; }
            set { Set(d => d.VerticalAlignment = value); }
        }

        /// <summary>With ParseFormatString, formats a number value for display.</summary>
        public IFormatProvider ParseFormatInfo
        {
            get { return Data.ParseFormatInfo; }
            set { Set(d => d.ParseFormatInfo = value); }
        }

        public string ParseFormatString
        {
            get { return Data.ParseFormatString; }
            set { Set(d => d.ParseFormatString = value); }
        }

        public int RowSpan
        {
            get { return Data.RowSpan; }
            set { Set(d => d.RowSpan = Math.Max(1, value)); }
        }

        public int ColumnSpan
        {
            get { return Data.ColumnSpan; }
            set { Set(d => d.ColumnSpan = Math.Max(1, value)); }
        }
    }

    /// <summary>The cells of one area.</summary>
    public class Cells
    {
        private readonly CellStore store;

        internal Cells(CellStore store)
        {
            this.store = store;
        }

        public Cell this[int row, int column]
        {
            get { return Get(row, column); }
        }

        public Cell this[int row, int column, int row2, int column2]
        {
            get { return new Cell(store, row, column, row2, column2); }
        }

        public Cell Get(int row, int column)
        {
            return new Cell(store, row, column, row, column);
        }
    }

    /// <summary>What rows and columns share; Row and Column add their size.</summary>
    public abstract class Band
    {
        internal float Size;
        internal bool? IsLocked;

        internal Band(SheetView sheet, int index)
        {
            Sheet = sheet;
            Index = index;
            Resizable = true;
            Visible = true;
        }

        internal SheetView Sheet { get; private set; }
        internal int Index { get; private set; }

        /// <summary>The header cell that labels this row or column.</summary>
        internal abstract Cell LabelCell { get; }

        public string Label
        {
            get { return LabelCell.Text; }
            set { LabelCell.Text = value; }
        }

        /// <summary>Kept; the stand-in has no resizing by mouse.</summary>
        public bool Resizable { get; set; }

        public bool Locked
        {
            get { return IsLocked == true; }
            set { IsLocked = value; Sheet.Changed(); }
        }

        private bool visible;
        public bool Visible
        {
            get { return visible; }
            set { visible = value; Sheet.Changed(); }
        }

        private BaseCellType cellType;
        public BaseCellType CellType
        {
            get { return cellType; }
            set { cellType = value; Sheet.Changed(); }
        }

        private CellHorizontalAlignment horizontalAlignment;
        public CellHorizontalAlignment HorizontalAlignment
        {
            get { return horizontalAlignment; }
            set { horizontalAlignment = value; Sheet.Changed(); }
        }

        private CellVerticalAlignment verticalAlignment;
        public CellVerticalAlignment VerticalAlignment
        {
            get { return verticalAlignment; }
            set { verticalAlignment = value; Sheet.Changed(); }
        }
    }

    public class Row : Band
    {
        internal Row(SheetView sheet, int index) : base(sheet, index)
        {
        }

        internal override Cell LabelCell
        {
            get { return Sheet.RowHeader.Cells[Index, Sheet.RowHeader.ColumnCount - 1]; }
        }

        public float Height
        {
            get { return Size; }
            set { Size = value; Sheet.Changed(); }
        }
    }

    public class Column : Band
    {
        internal Column(SheetView sheet, int index) : base(sheet, index)
        {
        }

        internal override Cell LabelCell
        {
            get { return Sheet.ColumnHeader.Cells[Sheet.ColumnHeader.RowCount - 1, Index]; }
        }

        public float Width
        {
            get { return Size; }
            set { Size = value; Sheet.Changed(); }
        }
    }

    /// <summary>Rows or columns of an area; a row or column is made when first asked for, from Default.</summary>
    public class BandCollection<T> where T : Band
    {
        private readonly Dictionary<int, T> bands = new Dictionary<int, T>();
        private readonly Func<int, T> make;
        private readonly Func<int> getCount;
        private readonly Action<int> setCount;

        internal BandCollection(Func<int, T> make, Func<int> getCount, Action<int> setCount, float size)
        {
            this.make = make;
            this.getCount = getCount;
            this.setCount = setCount;
            Default = make(-1);
            Default.Size = size;
        }

        public T Default { get; private set; }

        public int Count
        {
            get { return getCount(); }
            set { setCount(value); }
        }

        public T this[int index]
        {
            get { return Get(index); }
        }

        public T Get(int index)
        {
            T band;
            if (!bands.TryGetValue(index, out band))
            {
                bands[index] = band = make(index);
                band.Size = Default.Size;
                band.Resizable = Default.Resizable;
            }
            return band;
        }

        /// <summary>The row or column if made, else Default (nothing is made).</summary>
        internal T At(int index)
        {
            T band;
            return bands.TryGetValue(index, out band) ? band : Default;
        }
    }

    public class ColumnHeader
    {
        private readonly SheetView sheet;
        private int rowCount = 1;
        private bool visible = true;

        internal ColumnHeader(SheetView sheet)
        {
            this.sheet = sheet;
            Store = new CellStore(sheet);
            Cells = new Cells(Store);
            Rows = new BandCollection<Row>(i => new Row(sheet, i), () => RowCount, n => RowCount = n, 20F);
        }

        internal CellStore Store { get; private set; }
        public Cells Cells { get; private set; }
        public BandCollection<Row> Rows { get; private set; }

        public int RowCount
        {
            get { return rowCount; }
            set { rowCount = value; sheet.Changed(); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; sheet.Changed(); }
        }
    }

    public class RowHeader
    {
        private readonly SheetView sheet;
        private int columnCount = 1;
        private bool visible = true;

        internal RowHeader(SheetView sheet)
        {
            this.sheet = sheet;
            Store = new CellStore(sheet);
            Cells = new Cells(Store);
            Columns = new BandCollection<Column>(i => new Column(sheet, i), () => ColumnCount, n => ColumnCount = n, 40F);
        }

        internal CellStore Store { get; private set; }
        public Cells Cells { get; private set; }
        public BandCollection<Column> Columns { get; private set; }

        public int ColumnCount
        {
            get { return columnCount; }
            set { columnCount = value; sheet.Changed(); }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; sheet.Changed(); }
        }
    }

    /// <summary>One sheet: data cells, rows, columns and the two headers.</summary>
    public class SheetView : ISupportInitialize
    {
        private static readonly BaseCellType General = new TextCellType();
        private int rowCount, columnCount;
        private OperationMode operationMode;

        public SheetView()
        {
            Reset();
        }

        internal FpSpread Owner { get; set; }
        internal CellStore Store { get; private set; }

        public string SheetName { get; set; }
        public Model.ReferenceStyle ReferenceStyle { get; set; }
        public Cells Cells { get; private set; }
        public BandCollection<Row> Rows { get; private set; }
        public BandCollection<Column> Columns { get; private set; }
        public ColumnHeader ColumnHeader { get; private set; }
        public RowHeader RowHeader { get; private set; }

        public int RowCount
        {
            get { return rowCount; }
            set { rowCount = value; Changed(); }
        }

        public int ColumnCount
        {
            get { return columnCount; }
            set { columnCount = value; Changed(); }
        }

        public OperationMode OperationMode
        {
            get { return operationMode; }
            set { operationMode = value; Changed(); }
        }

        /// <summary>Empties the sheet: no rows, columns, cells or header text.</summary>
        public void Reset()
        {
            rowCount = columnCount = 0;
            operationMode = OperationMode.Normal;
            Store = new CellStore(this);
            Cells = new Cells(Store);
            Rows = new BandCollection<Row>(i => new Row(this, i), () => RowCount, n => RowCount = n, 20F);
            Columns = new BandCollection<Column>(i => new Column(this, i), () => ColumnCount, n => ColumnCount = n, 60F);
            ColumnHeader = new ColumnHeader(this);
            RowHeader = new RowHeader(this);
            Changed();
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        internal void Changed()
        {
            if (Owner != null)
                Owner.Invalidate();
        }

        internal BaseCellType TypeAt(int row, int column)
        {
            return Store.Find(row, column).CellType ?? Rows.At(row).CellType ?? Columns.At(column).CellType ?? General;
        }

        internal bool LockedAt(int row, int column)
        {
            return (Store.Find(row, column).Locked ?? Rows.At(row).IsLocked ?? Columns.At(column).IsLocked) == true;
        }

        internal CellHorizontalAlignment HorizontalAt(CellStore store, int row, int column)
        {
            CellHorizontalAlignment h = store.Find(row, column).HorizontalAlignment;
            if (store != Store)
                return h == CellHorizontalAlignment.General ? CellHorizontalAlignment.Center : h;
            if (h == CellHorizontalAlignment.General)
                h = Rows.At(row).HorizontalAlignment;
            if (h == CellHorizontalAlignment.General)
                h = Columns.At(column).HorizontalAlignment;
            if (h != CellHorizontalAlignment.General)
                return h;
            object value = store.Find(row, column).Value;
            bool number = TypeAt(row, column) is NumberCellType || (value is IConvertible && !(value is string) && !(value is bool) && !(value is DateTime));
            return number ? CellHorizontalAlignment.Right : CellHorizontalAlignment.Left;
        }

        internal CellVerticalAlignment VerticalAt(CellStore store, int row, int column)
        {
            CellVerticalAlignment v = store.Find(row, column).VerticalAlignment;
            if (store == Store && v == CellVerticalAlignment.General)
                v = Rows.At(row).VerticalAlignment;
            if (store == Store && v == CellVerticalAlignment.General)
                v = Columns.At(column).VerticalAlignment;
            return v == CellVerticalAlignment.General ? CellVerticalAlignment.Center : v;
        }

        /// <summary>Shown text: header cells show their value, data cells their value formatted by the cell type.</summary>
        internal string TextAt(CellStore store, int row, int column)
        {
            CellData d = store.Find(row, column);
            if (store != Store)
                return Convert.ToString(d.Value, CultureInfo.CurrentCulture) ?? "";
            IFormattable formattable = d.Value as IFormattable;
            if (d.ParseFormatString != null && formattable != null && !(d.Value is DateTime))
                return formattable.ToString(d.ParseFormatString, d.ParseFormatInfo);
            return TypeAt(row, column).Format(d.Value);
        }
    }
}
