// Stand-in for the FarPoint Spread grid, written for this project from its callers:
// the enums, event arguments and delegates that the forms name.
using System;

namespace FarPoint.Win
{
    /// <summary>Side of a combo box cell on which its drop-down button is drawn.</summary>
    public enum ButtonAlign
    {
        Left,
        Right
    }

    /// <summary>Search-as-you-type of a combo box cell (kept; the editor is a plain ComboBox).</summary>
    public enum AutoSearch
    {
        Off,
        SingleCharacter
    }
}

namespace FarPoint.Win.Spread.Model
{
    /// <summary>How formulas name cells (kept only: the stand-in has no formulas).</summary>
    public enum ReferenceStyle
    {
        A1,
        R1C1
    }
}

namespace FarPoint.Win.Spread
{
    /// <summary>General: text left, numbers right.</summary>
    public enum CellHorizontalAlignment
    {
        General,
        Left,
        Center,
        Right
    }

    /// <summary>General is drawn centred.</summary>
    public enum CellVerticalAlignment
    {
        General,
        Top,
        Center,
        Bottom
    }

    public enum ScrollBarPolicy
    {
        AsNeeded,
        Always,
        Never
    }

    /// <summary>ReadOnly: no cell can be edited; Normal and RowMode edit unlocked cells.</summary>
    public enum OperationMode
    {
        Normal,
        ReadOnly,
        RowMode
    }

    public delegate void EditorNotifyEventHandler(object sender, EditorNotifyEventArgs e);

    /// <summary>Raised for a button cell: the cell's row and column.</summary>
    public class EditorNotifyEventArgs : EventArgs
    {
        public EditorNotifyEventArgs(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; private set; }
        public int Column { get; private set; }
    }

    public delegate void CellClickEventHandler(object sender, CellClickEventArgs e);

    /// <summary>Row and column under the mouse, in the header's own rows when a header was hit.</summary>
    public class CellClickEventArgs : EventArgs
    {
        public CellClickEventArgs(int row, int column, bool columnHeader, bool rowHeader)
        {
            Row = row;
            Column = column;
            ColumnHeader = columnHeader;
            RowHeader = rowHeader;
        }

        public int Row { get; private set; }
        public int Column { get; private set; }
        public bool ColumnHeader { get; private set; }
        public bool RowHeader { get; private set; }
    }
}
