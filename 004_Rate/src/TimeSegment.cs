/*
 * Draws a 24-hour dial as a Windows Forms control. Each time in dtTime starts a pie slice that
 * runs to the next time, and the slice is colored by the matching iType value, which picks one of
 * Color1 to Color4. The Paint handler renders through Draw into the off-screen bitmap pb_Bitmap
 * and then copies that bitmap to the screen. Resize keeps the control square and rebuilds the
 * bitmap, and Update swaps in new data and repaints.
 */
namespace Rate
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public class TimeSegment : UserControl
    {
        /// <summary>
        /// Colors are kept as ARGB integers and rebuilt with Color.FromArgb in the properties, so a
        /// named color comes back as an unnamed Color with the same value.
        /// </summary>
        private int mFillColor = Color.Transparent.ToArgb();
        private int mBorderColor = Color.Black.ToArgb();
        private IContainer components = null;
        private Point p1;
        private Point p2;
        private Point pS;
        public Bitmap pb_Bitmap;
        public Graphics pb_Graphics;
        private Rectangle rectangleString;
        private Rectangle PercentRect;
        private Rectangle TableRect;
        private int cSharpColor = Color.DarkRed.ToArgb();
        private int cPeakColor = Color.Red.ToArgb();
        private int cShoulderColor = Color.Lime.ToArgb();
        private int cOffPeakColor = Color.PaleTurquoise.ToArgb();
        private float fPieStart;
        private float fPieEnd;
        /// <summary>
        /// Holds up to 12 slice start times, which Draw reads in order.
        /// </summary>
        private DateTime[] dtTime = new DateTime[12];
        /// <summary>
        /// Each value indexes iColor, so every value must be 0 to 3 and the array must reach as far
        /// as the entries Draw reaches.
        /// </summary>
        private int[] iType = new int[] { 0, 1, 2, 3, 0, 0, 0, 0, 0, 0, 0, 0 };
        private Color[] iColor = new Color[4];
        public RealTimeSegments[] Segments = new RealTimeSegments[12];

        public TimeSegment()
        {
            this.InitializeComponent();
            this.DoubleBuffered = true;
            this.FillColor = Color.Transparent;
            // This first buffer matches the size at construction, and TimeSegment_Resize replaces
            // it whenever the size changes.
            this.pb_Bitmap = new Bitmap(this.Rect.Width, this.Rect.Height);
            this.pb_Graphics = Graphics.FromImage(this.pb_Bitmap);
            // A time-only string parses to the current date. Draw measures every entry from
            // midnight of its own date, so entries must carry one same date. The entries left
            // unset stay at DateTime.MinValue, which is earlier than any of these times.
            this.dtTime[0] = DateTime.Parse("00:00");
            this.dtTime[1] = DateTime.Parse("08:00");
            this.dtTime[2] = DateTime.Parse("17:00");
            this.dtTime[3] = DateTime.Parse("20:00");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Paints the whole dial onto the given Graphics. The Paint handler passes the off-screen
        /// graphics, so nothing shows until the bitmap is copied.
        /// </summary>
        public void Draw(Graphics e)
        {
            e.SmoothingMode = SmoothingMode.AntiAlias;

            this.PercentRect = new Rectangle(this.Rect.X, this.Rect.Y, this.Rect.Width, this.Rect.Height);
            // The dial sits 30 pixels inside each edge, so a 200 by 200 control gets a 140 by 140
            // circle at (30, 30).
            this.TableRect = new Rectangle(this.Rect.X + 30, this.Rect.Y + 30, this.Rect.Width - 60, this.Rect.Height - 60);

            e.Clear(this.BackColor);

            e.Clip = new Region(this.PercentRect);

            // A control 60 pixels or smaller would give a zero or negative size here, so each side
            // is held at 1 or more.
            if (this.TableRect.Width <= 0)
            {
                this.TableRect.Width = 1;
            }
            if (this.TableRect.Height <= 0)
            {
                this.TableRect.Height = 1;
            }

            Pen pen = new Pen(this.BorderColor);

            pen.DashPattern = new float[] { 5f, 5f };

            // The outline is always black, whatever BorderColor holds.
            e.DrawEllipse(new Pen(Color.Black), this.TableRect);

            // Colors are read again on every draw, so changes to Color1 to Color4 show at the next
            // paint.
            this.iColor[0] = this.Color1;
            this.iColor[1] = this.Color2;
            this.iColor[2] = this.Color3;
            this.iColor[3] = this.Color4;

            for (int i = 0; i < this.dtTime.Length; i++)
            {
                if (i + 1 == this.dtTime.Length)
                {
                    // GDI+ measures angles clockwise from the positive x axis, so subtracting 90
                    // puts midnight at the top. For example, 20:00 is 1200 minutes, and 1200 * 360
                    // / 1440 = 300, minus 90 gives 210. The last entry always sweeps on to the
                    // next midnight.
                    this.fPieStart = (float)((360.0 * (this.dtTime[i] - this.dtTime[i].Date).TotalMinutes) / 1440.0) - 90f;
                    this.fPieEnd = (float)((360.0 * (this.dtTime[i].Date.AddDays(1.0) - this.dtTime[i]).TotalMinutes) / 1440.0);
                    e.FillPie(new SolidBrush(this.iColor[this.iType[i]]), this.TableRect, this.fPieStart, this.fPieEnd);
                }
                else
                {
                    this.fPieStart = (float)((360.0 * (this.dtTime[i] - this.dtTime[i].Date).TotalMinutes) / 1440.0) - 90f;
                    // An entry no later than the current one ends the series: the current slice is
                    // closed at midnight and the loop stops. With the default data, entry 4 is
                    // still DateTime.MinValue, so the 20:00 slice sweeps 240 minutes, which is 60
                    // degrees, and nothing follows it.
                    if (this.dtTime[i + 1] <= this.dtTime[i])
                    {
                        this.fPieEnd = (float)((360.0 * (this.dtTime[i].Date.AddDays(1.0) - this.dtTime[i]).TotalMinutes) / 1440.0);
                        e.FillPie(new SolidBrush(this.iColor[this.iType[i]]), this.TableRect, this.fPieStart, this.fPieEnd);
                        break;
                    }
                    // The sweep is the gap to the next entry, so 00:00 to 08:00 is 480 minutes,
                    // giving 120 degrees.
                    this.fPieEnd = (float)((360.0 * (this.dtTime[i + 1] - this.dtTime[i]).TotalMinutes) / 1440.0);
                    e.FillPie(new SolidBrush(this.iColor[this.iType[i]]), this.TableRect, this.fPieStart, this.fPieEnd);
                }
            }

            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;

            // j steps by 375 up to 36000, giving 96 ticks. degrees = j/100 advances 3.75 degrees per
            // tick, which is every 15 minutes.
            for (int j = 0; j < 36000; j += 375)
            {
                // Integer division truncates, so j = 375 gives 3 and j = 1125 gives 11. Only
                // multiples of 1500 land on whole 15-degree steps.
                int degrees = j / 100;

                // Every 3000 steps (30 degrees, or two hours) a labelled major tick is drawn,
                // which gives 12 of them, one for each case of the switch below.
                if ((j % 3000) == 0)
                {
                    // The centre uses Height / 2 for both coordinates, which relies on
                    // TimeSegment_Resize keeping Width equal to Height. Because screen y points
                    // down, degrees 0 puts the label point left of the centre and degrees 90 above
                    // it, matching the slices where 18:00 is on the left and midnight on top.
                    this.pS = new Point((int)((this.Height / 2) - (this.r * Math.Cos((degrees * Math.PI) / 180.0))), (int)((this.Height / 2) - (this.r * Math.Sin((degrees * Math.PI) / 180.0))));
                    // Tick points use 180 - degrees, which flips the cosine sign, so ticks step
                    // from the right side while label points step from the left. Major ticks run
                    // from r - 10 in to r - 20.
                    this.p1 = new Point((int)((this.Height / 2) - ((this.r - 10f) * Math.Cos(((180 - degrees) * Math.PI) / 180.0))), (int)((this.Height / 2) - ((this.r - 10f) * Math.Sin(((180 - degrees) * Math.PI) / 180.0))));
                    this.p2 = new Point((int)((this.Height / 2) - ((this.r - 20f) * Math.Cos(((180 - degrees) * Math.PI) / 180.0))), (int)((this.Height / 2) - ((this.r - 20f) * Math.Sin(((180 - degrees) * Math.PI) / 180.0))));

                    // Each label position gets its own offset and box size so that the text box
                    // lies around pS at that spot on the dial.
                    switch (j / 3000)
                    {
                        case 0:
                            this.rectangleString = new Rectangle(this.pS.X - 27, this.pS.Y - 9, 40, 20);
                            break;

                        case 1:
                            this.rectangleString = new Rectangle(this.pS.X - 29, this.pS.Y - 11, 40, 20);
                            break;

                        case 2:
                            this.rectangleString = new Rectangle(this.pS.X - 26, this.pS.Y - 14, 40, 20);
                            break;

                        case 3:
                            this.rectangleString = new Rectangle(this.pS.X - 20, this.pS.Y - 17, 40, 20);
                            break;

                        case 4:
                            this.rectangleString = new Rectangle(this.pS.X - 18, this.pS.Y - 14, 40, 20);
                            break;

                        case 5:
                            this.rectangleString = new Rectangle(this.pS.X - 15, this.pS.Y - 11, 40, 20);
                            break;

                        case 6:
                            this.rectangleString = new Rectangle(this.pS.X - 9, this.pS.Y - 9, 30, 20);
                            break;

                        case 7:
                            this.rectangleString = new Rectangle(this.pS.X - 11, this.pS.Y - 8, 40, 20);
                            break;

                        case 8:
                            this.rectangleString = new Rectangle(this.pS.X - 11, this.pS.Y - 6, 40, 20);
                            break;

                        case 9:
                            this.rectangleString = new Rectangle(this.pS.X - 14, this.pS.Y - 6, 30, 20);
                            break;

                        case 10:
                            this.rectangleString = new Rectangle(this.pS.X - 25, this.pS.Y - 4, 40, 20);
                            break;

                        case 11:
                            this.rectangleString = new Rectangle(this.pS.X - 30, this.pS.Y - 8, 40, 20);
                            break;
                    }
                    // j / 1500 counts 15-degree hours from the left side, and adding 18 names that
                    // side 18:00. So j = 0 shows 18, j = 9000 shows 0 at the top, and j = 18000
                    // shows 6 on the right.
                    e.DrawString((((j / 1500) + 18) % 24).ToString(), this.Font, new SolidBrush(this.ForeColor), this.rectangleString, format);
                }
                else
                {
                    // Minor ticks are shorter, running from r - 10 in to r - 15.
                    this.p1 = new Point((int)((this.Height / 2) - ((this.r - 10f) * Math.Cos(((180 - degrees) * Math.PI) / 180.0))), (int)((this.Height / 2) - ((this.r - 10f) * Math.Sin(((180 - degrees) * Math.PI) / 180.0))));
                    this.p2 = new Point((int)((this.Height / 2) - ((this.r - 15f) * Math.Cos(((180 - degrees) * Math.PI) / 180.0))), (int)((this.Height / 2) - ((this.r - 15f) * Math.Sin(((180 - degrees) * Math.PI) / 180.0))));
                }
                e.DrawLine(new Pen(this.BorderColor), this.p1, this.p2);
            }

            // Dashed horizontal and vertical lines cross at the centre, each stopping 30 pixels
            // from the edges.
            float[] dashValues = new float[] { 5f, 2f, 5f, 4f };
            Pen pen2 = new Pen(this.BorderColor);
            pen2.DashPattern = dashValues;
            e.DrawLine(pen2, 30, this.Height / 2, this.Width - 30, this.Height / 2);
            e.DrawLine(pen2, ((this.Width - 60) / 2) + 30, 30, ((this.Width - 60) / 2) + 30, this.Height - 30);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TimeSegment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "TimeSegment";
            this.Paint += new PaintEventHandler(this.TimeSegment_Paint);
            this.Resize += new EventHandler(this.TimeSegment_Resize);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Because the base method is not called, the MouseDoubleClick event is never raised for
        /// this control.
        /// </summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
        }

        protected override void OnPaintBackground(PaintEventArgs paintg)
        {
            base.OnPaintBackground(paintg);
        }

        /// <summary>
        /// Drawing goes to pb_Graphics first, and the finished bitmap is then copied to the screen
        /// at the control's top-left corner.
        /// </summary>
        private void TimeSegment_Paint(object sender, PaintEventArgs e)
        {
            this.Draw(this.pb_Graphics);
            e.Graphics.DrawImage(this.pb_Bitmap, 0, 0);
        }

        private void TimeSegment_Resize(object sender, EventArgs e)
        {
            // Keeps the control square, since Draw and r depend on Width and Height being equal.
            this.Width = this.Height;

            // The old Graphics is released before a new bitmap of the new size replaces the
            // buffer.
            if (this.pb_Graphics != null)
            {
                this.pb_Graphics.Dispose();
                this.pb_Graphics = null;
                this.pb_Bitmap = null;
            }

            // The Bitmap constructor rejects a zero width or height, so a collapsed control still
            // gets a 1 by 1 buffer.
            this.pb_Bitmap = new Bitmap(Math.Max(1, this.Rect.Width), Math.Max(1, this.Rect.Height));
            this.pb_Graphics = Graphics.FromImage(this.pb_Bitmap);
        }

        /// <summary>
        /// Stores the caller's arrays themselves rather than copies, so later changes to them show
        /// on the next paint, while Refresh repaints right away. The times must share one date and
        /// rise in order, and iType must cover every entry that gets drawn.
        /// </summary>
        public void Update(DateTime[] dtTime, int[] iType)
        {
            this.dtTime = dtTime;
            this.iType = iType;
            this.Refresh();
        }

        public Color BorderColor
        {
            get
            {
                return Color.FromArgb(this.mBorderColor);
            }
            set
            {
                this.mBorderColor = value.ToArgb();
                // Unlike Color1 to Color4, changing the border color triggers a repaint at once.
                this.Refresh();
            }
        }

        /// <summary>
        /// This color is used for entries whose iType value is 0, and Color2, Color3 and Color4
        /// match the values 1, 2 and 3.
        /// </summary>
        public Color Color1
        {
            get
            {
                return Color.FromArgb(this.cSharpColor);
            }
            set
            {
                this.cSharpColor = value.ToArgb();
            }
        }

        public Color Color2
        {
            get
            {
                return Color.FromArgb(this.cPeakColor);
            }
            set
            {
                this.cPeakColor = value.ToArgb();
            }
        }

        public Color Color3
        {
            get
            {
                return Color.FromArgb(this.cShoulderColor);
            }
            set
            {
                this.cShoulderColor = value.ToArgb();
            }
        }

        public Color Color4
        {
            get
            {
                return Color.FromArgb(this.cOffPeakColor);
            }
            set
            {
                this.cOffPeakColor = value.ToArgb();
            }
        }

        public Color FillColor
        {
            get
            {
                return Color.FromArgb(this.mFillColor);
            }
            set
            {
                this.mFillColor = value.ToArgb();
                this.Refresh();
            }
        }

        private Point p0
        {
            get
            {
                return new Point(this.Width / 2, this.Height / 2);
            }
        }

        /// <summary>
        /// The rectangle is always anchored at (0, 0), and setting it takes only the size, so the X
        /// and Y of the value are ignored.
        /// </summary>
        public Rectangle Rect
        {
            get
            {
                return new Rectangle(0, 0, this.Size.Width, this.Size.Height);
            }
            set
            {
                this.Size = value.Size;
            }
        }

        /// <summary>
        /// The label radius is half the width less 40 pixels, rounded down before the float cast. A
        /// 200-wide control gives 80, which is 10 pixels outside the 70-pixel dial, so labels sit
        /// outside the slices and ticks run inward over them.
        /// </summary>
        public float r
        {
            get
            {
                return (float)(((this.Width - 30) - 10) / 2);
            }
        }

        public struct RealTimeSegments
        {
            public DateTime Time;
            public int Rate;
            public string Text;
            public int AreaColor;
        }
    }
}
