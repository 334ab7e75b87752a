// Stand-in for System.Windows.Forms.DataVisualization.Charting (Mono's Chart throws on Series.Add):
// a Chart control that draws each series as a line in its Color.
using System;
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class DataPoint
    {
        public DataPoint() { YValues = new double[1]; }
        public DataPoint(double x, double y) { XValue = x; YValues = new[] { y }; }
        public double XValue { get; set; }
        public double[] YValues { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        internal event EventHandler Changed;
        private void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
        public int AddXY(double xValue, double yValue) { Add(new DataPoint(xValue, yValue)); return Count - 1; }
        protected override void InsertItem(int index, DataPoint item) { base.InsertItem(index, item); OnChanged(); }
        protected override void SetItem(int index, DataPoint item) { base.SetItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }
    }

    public class Series
    {
        private Color color = Color.Empty;
        internal event EventHandler Changed;
        private void OnChanged(object s, EventArgs e) => Changed?.Invoke(this, EventArgs.Empty);

        public Series() : this("") { }
        public Series(string name) { Name = name; Points = new DataPointCollection(); Points.Changed += OnChanged; }
        public string Name { get; set; }
        /// <summary>Line colour; Color.Empty lets the chart pick one by the series' index.</summary>
        public Color Color { get => color; set { color = value; OnChanged(this, null); } }
        public DataPointCollection Points { get; }
    }

    public class SeriesCollection : Collection<Series>
    {
        internal event EventHandler Changed;
        private void OnChanged(object s, EventArgs e) => Changed?.Invoke(this, EventArgs.Empty);
        protected override void InsertItem(int index, Series item) { base.InsertItem(index, item); item.Changed += OnChanged; OnChanged(this, null); }
        protected override void SetItem(int index, Series item) { this[index].Changed -= OnChanged; base.SetItem(index, item); item.Changed += OnChanged; OnChanged(this, null); }
        protected override void RemoveItem(int index) { this[index].Changed -= OnChanged; base.RemoveItem(index); OnChanged(this, null); }
        protected override void ClearItems() { foreach (var s in this) s.Changed -= OnChanged; base.ClearItems(); OnChanged(this, null); }
    }

    /// <summary>Draws all series on one pair of axes, scaled to the data's X and Y ranges (plain background, no legend).</summary>
    public class Chart : Control
    {
        /// <summary>
        /// Series left at Color.Empty take these five colours in turn by their index, so the sixth
        /// series gets RoyalBlue again. The library takes such colours from the Chart's Palette
        /// setting instead.
        /// </summary>
        private static readonly Color[] Palette = { Color.RoyalBlue, Color.Red, Color.Goldenrod, Color.SeaGreen, Color.Purple };

        public Chart()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = Color.White;
            Series = new SeriesCollection();
            Series.Changed += (s, e) =>
            {
                if (IsDisposed) return;
                if (InvokeRequired) BeginInvoke((Action)Invalidate); else Invalidate();
            };
        }

        public SeriesCollection Series { get; }

        private static bool Finite(double v) => !double.IsNaN(v) && !double.IsInfinity(v);
        private static bool Usable(DataPoint p) => p.YValues != null && p.YValues.Length > 0 && Finite(p.XValue) && Finite(p.YValues[0]);

        /// <summary>
        /// Every series is drawn as a 1.5-pixel line, or as an 8-pixel dot when it has only one
        /// finite point, on a plain background with no axes, grid lines or labels. The library
        /// instead follows each series' chart type, whose default is Column, and draws series only
        /// inside a ChartArea.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            double xmin = double.MaxValue, xmax = double.MinValue, ymin = double.MaxValue, ymax = double.MinValue;
            foreach (var s in Series)
                foreach (var p in s.Points)
                    if (Usable(p))
                    {
                        xmin = Math.Min(xmin, p.XValue); xmax = Math.Max(xmax, p.XValue);
                        ymin = Math.Min(ymin, p.YValues[0]); ymax = Math.Max(ymax, p.YValues[0]);
                    }
            if (xmax <= xmin) { xmin -= 1; xmax += 1; }
            if (ymax <= ymin) { ymin -= 1; ymax += 1; }
            var area = new RectangleF(4, 4, Width - 8, Height - 8);
            for (int k = 0; k < Series.Count; k++)
            {
                var s = Series[k];
                var pts = new Collections.Generic.List<DataPoint>();
                foreach (var p in s.Points)
                    if (Usable(p)) pts.Add(p);
                if (pts.Count == 0) continue;
                var screen = new PointF[pts.Count];
                for (int i = 0; i < pts.Count; i++)
                    screen[i] = new PointF(area.Left + (float)((pts[i].XValue - xmin) / (xmax - xmin)) * area.Width,
                                           area.Bottom - (float)((pts[i].YValues[0] - ymin) / (ymax - ymin)) * area.Height);
                var color = s.Color.IsEmpty ? Palette[k % Palette.Length] : s.Color;
                using (var pen = new Pen(color, 1.5f))
                using (var brush = new SolidBrush(color))
                {
                    if (screen.Length > 1) e.Graphics.DrawLines(pen, screen);
                    else e.Graphics.FillEllipse(brush, screen[0].X - 4, screen[0].Y - 4, 8, 8);
                }
            }
        }
    }
}
