// Stand-in for the LiveCharts chart library (WPF-based, cannot run on Mono): chart values,
// series and a WinForms CartesianChart that draws each series' points as a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace LiveCharts
{
    /// <summary>The values of a series; Changed fires on every change so the chart redraws.</summary>
    public interface IChartValues : IList
    {
        event EventHandler Changed;
    }

    public class ChartValues<T> : Collection<T>, IChartValues
    {
        public event EventHandler Changed;
        private void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); OnChanged(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }
    }

    /// <summary>
    /// Holds only LineSeries, whereas the LiveCharts SeriesCollection takes any series type.
    /// </summary>
    public class SeriesCollection : Collection<Wpf.LineSeries>
    {
        public event EventHandler Changed;
        private void OnChanged(object s, EventArgs e) => Changed?.Invoke(this, EventArgs.Empty);
        protected override void InsertItem(int index, Wpf.LineSeries item)
        {
            base.InsertItem(index, item); item.Changed += OnChanged; OnChanged(this, null);
        }
        protected override void SetItem(int index, Wpf.LineSeries item)
        {
            this[index].Changed -= OnChanged; base.SetItem(index, item); item.Changed += OnChanged; OnChanged(this, null);
        }
        protected override void RemoveItem(int index)
        {
            this[index].Changed -= OnChanged; base.RemoveItem(index); OnChanged(this, null);
        }
        protected override void ClearItems()
        {
            foreach (var s in this) s.Changed -= OnChanged;
            base.ClearItems(); OnChanged(this, null);
        }
    }
}

namespace LiveCharts.Defaults
{
    /// <summary>
    /// Has only X and Y; the LiveCharts ScatterPoint also carries a Weight.
    /// </summary>
    public class ScatterPoint
    {
        public ScatterPoint() { }
        public ScatterPoint(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }
}

namespace LiveCharts.Wpf
{
    public class LineSeries
    {
        private IChartValues values;
        /// <summary>
        /// A System.Drawing colour, whereas LiveCharts' LineSeries.Stroke is a WPF Brush.
        /// </summary>
        private Color stroke = Color.Empty;
        public event EventHandler Changed;
        private void OnChanged(object s, EventArgs e) => Changed?.Invoke(this, EventArgs.Empty);

        public string Title { get; set; }

        /// <summary>Line colour; Color.Empty lets the chart pick one by the series' index.</summary>
        public Color Stroke { get => stroke; set { stroke = value; OnChanged(this, null); } }

        public IChartValues Values
        {
            get => values;
            set
            {
                if (values != null) values.Changed -= OnChanged;
                values = value;
                if (values != null) values.Changed += OnChanged;
                OnChanged(this, null);
            }
        }
    }
}

namespace LiveCharts.WinForms
{
    /// <summary>Draws every series as a line: X shared by all series, each series scaled to its own Y range.</summary>
    public class CartesianChart : Control
    {
        private static readonly Color[] Palette = { Color.RoyalBlue, Color.Red, Color.Goldenrod, Color.SeaGreen, Color.Purple };
        private SeriesCollection series;

        public CartesianChart()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = Color.White;
        }

        public SeriesCollection Series
        {
            get => series;
            set
            {
                if (series != null) series.Changed -= OnSeriesChanged;
                series = value;
                if (series != null) series.Changed += OnSeriesChanged;
                OnSeriesChanged(this, EventArgs.Empty);
            }
        }

        private void OnSeriesChanged(object sender, EventArgs e)
        {
            if (IsDisposed) return;
            if (InvokeRequired) BeginInvoke((Action)Invalidate); else Invalidate();
        }

        private static List<PointF> PointsOf(IChartValues values)
        {
            var pts = new List<PointF>();
            if (values == null) return pts;
            int i = 0;
            foreach (var v in values)
            {
                double x = i++, y;
                if (v is Defaults.ScatterPoint p) { x = p.X; y = p.Y; }
                else y = Convert.ToDouble(v);
                if (!double.IsNaN(x) && !double.IsInfinity(x) && !double.IsNaN(y) && !double.IsInfinity(y))
                    pts.Add(new PointF((float)x, (float)y));
            }
            return pts;
        }

        /// <summary>
        /// Draws no axes, axis labels, tooltips or animation, unlike LiveCharts; it draws only the
        /// series titles in a row across the top and one polyline per series, or a single dot when
        /// a series has just one valid point.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (series == null) return;
            var g = e.Graphics;
            var all = new List<List<PointF>>();
            float xmin = float.MaxValue, xmax = float.MinValue;
            foreach (var s in series)
            {
                var pts = PointsOf(s.Values);
                all.Add(pts);
                foreach (var p in pts) { xmin = Math.Min(xmin, p.X); xmax = Math.Max(xmax, p.X); }
            }
            if (xmax <= xmin) { xmin -= 1; xmax += 1; }
            var area = new RectangleF(4, 18, Width - 8, Height - 22);
            float tx = 4;
            for (int k = 0; k < all.Count; k++)
            {
                var s = series[k];
                var color = s.Stroke.IsEmpty ? Palette[k % Palette.Length] : s.Stroke;
                using (var pen = new Pen(color, 1.5f))
                using (var brush = new SolidBrush(color))
                {
                    string title = s.Title ?? "";
                    g.DrawString(title, Font, brush, tx, 2);
                    tx += g.MeasureString(title, Font).Width + 8;
                    var pts = all[k];
                    if (pts.Count == 0) continue;
                    float ymin = float.MaxValue, ymax = float.MinValue;
                    foreach (var p in pts) { ymin = Math.Min(ymin, p.Y); ymax = Math.Max(ymax, p.Y); }
                    if (ymax <= ymin) { ymin -= 1; ymax += 1; }
                    var screen = new PointF[pts.Count];
                    for (int i = 0; i < pts.Count; i++)
                        screen[i] = new PointF(area.Left + (pts[i].X - xmin) / (xmax - xmin) * area.Width,
                                               area.Bottom - (pts[i].Y - ymin) / (ymax - ymin) * area.Height);
                    if (screen.Length > 1) g.DrawLines(pen, screen);
                    else g.FillEllipse(brush, screen[0].X - 2, screen[0].Y - 2, 4, 4);
                }
            }
        }
    }
}
