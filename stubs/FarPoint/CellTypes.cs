// Stand-in for the FarPoint Spread grid, written for this project from its callers:
// the cell types (how a value is shown, drawn and edited).
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace FarPoint.Win.Spread.CellType
{
    /// <summary>What a combo box cell's Value holds: the item's index, its text, or its ItemData entry.</summary>
    public enum EditorValue
    {
        Index,
        String,
        ItemData
    }

    public enum DateTimeFormat
    {
        ShortDate,
        UserDefined
    }

    /// <summary>Base of the cell types. Without overrides: a text cell edited in a TextBox.</summary>
    public abstract class BaseCellType
    {
        internal virtual string Format(object value)
        {
            return Convert.ToString(value, CultureInfo.CurrentCulture) ?? "";
        }

        internal virtual void Paint(Graphics g, Rectangle r, object value, string text, CellHorizontalAlignment h, CellVerticalAlignment v, Font font)
        {
            DrawText(g, r, text, h, v, font, false);
        }

        internal static void DrawText(Graphics g, Rectangle r, string text, CellHorizontalAlignment h, CellVerticalAlignment v, Font font, bool wrap)
        {
            TextFormatFlags flags = TextFormatFlags.NoPrefix | (wrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
            flags |= h == CellHorizontalAlignment.Center ? TextFormatFlags.HorizontalCenter : h == CellHorizontalAlignment.Right ? TextFormatFlags.Right : TextFormatFlags.Left;
            flags |= v == CellVerticalAlignment.Top ? TextFormatFlags.Top : v == CellVerticalAlignment.Bottom ? TextFormatFlags.Bottom : TextFormatFlags.VerticalCenter;
            TextRenderer.DrawText(g, text, font, Rectangle.Inflate(r, -2, 0), SystemColors.ControlText, flags);
        }

        internal virtual Control CreateEditor(object value)
        {
            return new TextBox { Text = Format(value) };
        }

        /// <summary>The value to store from the editor; null keeps the cell's value.</summary>
        internal virtual object GetEditorValue(Control editor)
        {
            return editor.Text;
        }
    }

    public class TextCellType : BaseCellType
    {
    }

    /// <summary>A number: shown with DecimalPlaces, edited in a NumericUpDown, stored as a double.</summary>
    public class NumberCellType : BaseCellType
    {
        public NumberCellType()
        {
            DecimalPlaces = 2;
            MinimumValue = -99999999999999D;
            MaximumValue = 99999999999999D;
        }

        public int DecimalPlaces { get; set; }
        public double MinimumValue { get; set; }
        public double MaximumValue { get; set; }

        /// <summary>Shown while the cell has no value.</summary>
        public string NullDisplay { get; set; }

        /// <summary>Kept; the NumericUpDown editor always has its spin buttons.</summary>
        public bool SpinButton { get; set; }

        private static bool ToDouble(object value, out double d)
        {
            return double.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), NumberStyles.Any, CultureInfo.CurrentCulture, out d);
        }

        private double Clamp(double d)
        {
            return Math.Max(MinimumValue, Math.Min(MaximumValue, d));
        }

        internal override string Format(object value)
        {
            double d;
            if (value == null || value as string == "")
                return NullDisplay ?? "";
            return ToDouble(value, out d) ? d.ToString("F" + Math.Max(0, DecimalPlaces), CultureInfo.CurrentCulture) : base.Format(value);
        }

        internal override Control CreateEditor(object value)
        {
            double d;
            NumericUpDown editor = new NumericUpDown();
            editor.DecimalPlaces = Math.Max(0, DecimalPlaces);
            editor.Minimum = (decimal)MinimumValue;
            editor.Maximum = (decimal)MaximumValue;
            editor.Value = (decimal)Clamp(ToDouble(value, out d) ? d : MinimumValue);
            return editor;
        }

        internal override object GetEditorValue(Control editor)
        {
            double d;
            if (ToDouble(editor.Text, out d))
                return Math.Round(Clamp(d), Math.Max(0, DecimalPlaces));
            return (double)((NumericUpDown)editor).Value;
        }
    }

    /// <summary>
    /// A list of Items. The cell's Value holds what EditorValue names for the chosen item; with
    /// ItemData that is ItemData[i], or the index as text where ItemData has no entry. The cell
    /// shows the item whose value reads the same as Value, so 3 and "3" both show item data "3".
    /// </summary>
    public class ComboBoxCellType : BaseCellType
    {
        public ComboBoxCellType()
        {
            MaxDrop = 8;
            ButtonAlign = ButtonAlign.Right;
        }

        public string[] Items { get; set; }
        public string[] ItemData { get; set; }
        public EditorValue EditorValue { get; set; }

        /// <summary>True: the user may type text that is not an item.</summary>
        public bool Editable { get; set; }

        public int MaxDrop { get; set; }
        public AutoSearch AutoSearch { get; set; }
        public ButtonAlign ButtonAlign { get; set; }

        private object ValueOf(int index)
        {
            switch (EditorValue)
            {
                case EditorValue.Index:
                    return index;
                case EditorValue.String:
                    return Items[index];
                default:
                    return ItemData != null && index < ItemData.Length ? ItemData[index] : index.ToString(CultureInfo.InvariantCulture);
            }
        }

        private int IndexOf(object value)
        {
            string s = Convert.ToString(value, CultureInfo.InvariantCulture);
            for (int i = 0; value != null && Items != null && i < Items.Length; i++)
            {
                if (Convert.ToString(ValueOf(i), CultureInfo.InvariantCulture) == s)
                    return i;
            }
            return -1;
        }

        internal override string Format(object value)
        {
            int i = IndexOf(value);
            return i >= 0 ? Items[i] : Editable ? base.Format(value) : "";
        }

        internal override void Paint(Graphics g, Rectangle r, object value, string text, CellHorizontalAlignment h, CellVerticalAlignment v, Font font)
        {
            int w = Math.Min(16, r.Width);
            bool left = ButtonAlign == ButtonAlign.Left;
            ControlPaint.DrawComboButton(g, new Rectangle(left ? r.Left : r.Right - w, r.Top + 1, w, Math.Max(1, r.Height - 2)), ButtonState.Normal);
            base.Paint(g, left ? Rectangle.FromLTRB(r.Left + w, r.Top, r.Right, r.Bottom) : Rectangle.FromLTRB(r.Left, r.Top, r.Right - w, r.Bottom), value, text, h, v, font);
        }

        internal override Control CreateEditor(object value)
        {
            ComboBox editor = new ComboBox();
            editor.DropDownStyle = Editable ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            editor.MaxDropDownItems = Math.Max(1, MaxDrop);
            editor.Items.AddRange(Items ?? new string[0]);
            editor.SelectedIndex = IndexOf(value);
            if (editor.SelectedIndex < 0 && Editable)
                editor.Text = base.Format(value);
            return editor;
        }

        internal override object GetEditorValue(Control editor)
        {
            int i = ((ComboBox)editor).SelectedIndex;
            return i >= 0 ? ValueOf(i) : Editable ? editor.Text : null;
        }
    }

    /// <summary>A bool shown as a check box; a click on an unlocked cell toggles it.</summary>
    public class CheckBoxCellType : BaseCellType
    {
        internal static bool IsChecked(object value)
        {
            return value is bool && (bool)value;
        }

        internal override void Paint(Graphics g, Rectangle r, object value, string text, CellHorizontalAlignment h, CellVerticalAlignment v, Font font)
        {
            int x = h == CellHorizontalAlignment.Center ? r.Left + (r.Width - 13) / 2 : h == CellHorizontalAlignment.Right ? r.Right - 15 : r.Left + 2;
            ControlPaint.DrawCheckBox(g, new Rectangle(x, r.Top + (r.Height - 13) / 2, 13, 13), IsChecked(value) ? ButtonState.Checked : ButtonState.Normal);
        }
    }

    /// <summary>A date and time: shown and edited in the format, stored as a DateTime (text values are parsed).</summary>
    public class DateTimeCellType : BaseCellType
    {
        public DateTimeCellType()
        {
            DateDefault = TimeDefault = DateTime.Now;
            MaximumTime = TimeSpan.FromDays(1) - TimeSpan.FromTicks(1);
            CalendarSurroundingDaysColor = SystemColors.GrayText;
        }

        /// <summary>Kept (the editor uses the culture's calendar).</summary>
        public Calendar Calendar { get; set; }
        public Color CalendarSurroundingDaysColor { get; set; }

        /// <summary>Where the editor starts for a cell without a date.</summary>
        public DateTime DateDefault { get; set; }

        /// <summary>Kept.</summary>
        public DateTime TimeDefault { get; set; }
        public TimeSpan MaximumTime { get; set; }

        public DateTimeFormat DateTimeFormat { get; set; }
        public string UserDefinedFormat { get; set; }

        /// <summary>True: the editor drops down a calendar; false: it has up-down buttons.</summary>
        public bool DropDownButton { get; set; }
        public bool WordWrap { get; set; }

        private string Pattern
        {
            get
            {
                if (DateTimeFormat == DateTimeFormat.UserDefined && !string.IsNullOrEmpty(UserDefinedFormat))
                    return UserDefinedFormat;
                return CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
            }
        }

        private static bool ToDate(object value, out DateTime d)
        {
            if (value is DateTime)
            {
                d = (DateTime)value;
                return true;
            }
            return DateTime.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), out d);
        }

        internal override string Format(object value)
        {
            DateTime d;
            return ToDate(value, out d) ? d.ToString(Pattern, CultureInfo.CurrentCulture) : base.Format(value);
        }

        internal override void Paint(Graphics g, Rectangle r, object value, string text, CellHorizontalAlignment h, CellVerticalAlignment v, Font font)
        {
            DrawText(g, r, text, h, v, font, WordWrap);
        }

        internal override Control CreateEditor(object value)
        {
            DateTime d;
            if (!ToDate(value, out d))
                d = DateDefault;
            if (d < DateTimePicker.MinimumDateTime || d > DateTimePicker.MaximumDateTime)
                d = DateTime.Now;
            DateTimePicker editor = new DateTimePicker();
            editor.Format = DateTimePickerFormat.Custom;
            editor.CustomFormat = Pattern;
            editor.ShowUpDown = !DropDownButton;
            editor.Value = d;
            return editor;
        }

        internal override object GetEditorValue(Control editor)
        {
            return ((DateTimePicker)editor).Value;
        }
    }

    /// <summary>A push button showing Text; a click on an unlocked cell raises FpSpread.ButtonClicked.</summary>
    public class ButtonCellType : BaseCellType
    {
        public ButtonCellType()
        {
            ButtonColor = ButtonColor2 = SystemColors.Control;
        }

        public Color ButtonColor { get; set; }

        /// <summary>The lower colour of the button's gradient.</summary>
        public Color ButtonColor2 { get; set; }
        public string Text { get; set; }

        internal override string Format(object value)
        {
            return Text ?? "";
        }

        internal override void Paint(Graphics g, Rectangle r, object value, string text, CellHorizontalAlignment h, CellVerticalAlignment v, Font font)
        {
            Rectangle b = Rectangle.Inflate(r, -1, -1);
            if (b.Width <= 0 || b.Height <= 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(b, ButtonColor, ButtonColor2, LinearGradientMode.Vertical))
                g.FillRectangle(brush, b);
            ControlPaint.DrawBorder3D(g, b, Border3DStyle.Raised);
            DrawText(g, b, text, CellHorizontalAlignment.Center, CellVerticalAlignment.Center, font, false);
        }
    }
}
