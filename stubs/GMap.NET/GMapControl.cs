// Stand-in for the GMap.NET map control library (a renderer): the map control. It keeps Position
// (the centre) and Zoom, projects lat/lng to pixels with Web Mercator (256-px tiles, world size
// 256 * 2^Zoom), and paints the visible overlays' routes, polygons and markers on a plain background
// (no tiles, no network). Clicks on markers raise OnMarkerClick, zoom changes OnMapZoomChanged;
// the wheel zooms by one level and a left drag pans.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GMap.NET.ObjectModel;

namespace GMap.NET.WindowsForms
{
    public delegate void MarkerClick(GMapMarker item, MouseEventArgs e);

    public class GMapControl : UserControl
    {
        private const double MaxLat = 85.05112878;
        private PointLatLng position;
        private double zoom = 1;
        private bool holdInvalidation;
        private Point dragStart;
        private double dragX, dragY;
        private bool dragging, dragged;
        private GMapMarker hovered;

        public GMapControl()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = Color.FromArgb(222, 232, 240);
            Overlays.Attach = (o, added) =>
            {
                if (added) o.Control = this;
                else if (o.Control == this) o.Control = null;
            };
            Overlays.Changed = Repaint;
        }

        public event MarkerClick OnMarkerClick;
        public event MapZoomChanged OnMapZoomChanged;

        public MapCollection<GMapOverlay> Overlays { get; } = new MapCollection<GMapOverlay>();
        public int MinZoom { get; set; } = 1;
        public int MaxZoom { get; set; } = 20;

        /// <summary>The map centre.</summary>
        public PointLatLng Position
        {
            get => position;
            set { position = value; Repaint(); }
        }

        public double Zoom
        {
            get => zoom;
            set
            {
                double z = Math.Max(MinZoom, Math.Min(MaxZoom, value));
                if (z == zoom) return;
                zoom = z;
                Repaint();
                OnMapZoomChanged?.Invoke();
            }
        }

        /// <summary>While true, changes do not repaint the map; Refresh() clears it and repaints.</summary>
        public bool HoldInvalidation
        {
            get => holdInvalidation;
            set { holdInvalidation = value; if (!value) Repaint(); }
        }

        /// <summary>The visible lat/lng box (clipped to the projection's range).</summary>
        public RectLatLng ViewArea
        {
            get
            {
                PointLatLng tl = FromLocalToLatLng(0, 0), br = FromLocalToLatLng(Width, Height);
                return new RectLatLng(tl.Lat, tl.Lng, br.Lng - tl.Lng, tl.Lat - br.Lat);
            }
        }

        public override void Refresh()
        {
            holdInvalidation = false;
            base.Refresh();
        }

        public PointLatLng FromLocalToLatLng(int x, int y)
        {
            double w = WorldSize;
            ToWorld(position, out double cx, out double cy);
            double wx = cx + x - Width / 2.0, wy = cy + y - Height / 2.0;
            double lng = Math.Max(-180, Math.Min(180, wx / w * 360 - 180));
            double lat = 90 - 360 / Math.PI * Math.Atan(Math.Exp((wy / w - 0.5) * 2 * Math.PI));
            return new PointLatLng(Math.Max(-MaxLat, Math.Min(MaxLat, lat)), lng);
        }

        public Point FromLatLngToLocal(PointLatLng p)
        {
            ToLocal(p, out double x, out double y);
            return new Point(ToInt(x), ToInt(y));
        }

        private double WorldSize => 256 * Math.Pow(2, zoom);

        private void ToWorld(PointLatLng p, out double x, out double y)
        {
            double w = WorldSize;
            double s = Math.Sin(Math.Max(-MaxLat, Math.Min(MaxLat, p.Lat)) * Math.PI / 180);
            x = (p.Lng + 180) / 360 * w;
            y = (0.5 - Math.Log((1 + s) / (1 - s)) / (4 * Math.PI)) * w;
        }

        private void ToLocal(PointLatLng p, out double x, out double y)
        {
            ToWorld(position, out double cx, out double cy);
            ToWorld(p, out x, out y);
            x += Width / 2.0 - cx;
            y += Height / 2.0 - cy;
        }

        private static int ToInt(double v) => (int)Math.Round(Math.Max(-1e8, Math.Min(1e8, v)));

        /// <summary>Asks for a repaint unless held; safe from other threads.</summary>
        internal void Repaint()
        {
            if (holdInvalidation || !IsHandleCreated || IsDisposed) return;
            try
            {
                if (InvokeRequired) BeginInvoke((Action)Invalidate);
                else Invalidate();
            }
            catch (InvalidOperationException) { } // handle going away
        }

        private void PlaceMarker(GMapMarker m)
        {
            Point p = FromLatLngToLocal(m.Position);
            m.LocalPosition = new Point(p.X + m.Offset.X, p.Y + m.Offset.Y);
        }

        private IEnumerable<GMapMarker> HitMarkers(Point at) =>
            Overlays.ToList().Where(o => o.IsVisibile).Reverse()
                .SelectMany(o => o.Markers.ToList().AsEnumerable().Reverse())
                .Where(m => m.IsVisible && m.IsHitTestVisible)
                .Where(m => { PlaceMarker(m); return m.LocalArea.Contains(at); });

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            var box = RectangleF.Inflate(ClientRectangle, 500, 500);
            var tips = new List<GMapMarker>();
            foreach (var o in Overlays.ToList().Where(o => o.IsVisibile))
            {
                foreach (var r in o.Routes.ToList().Where(r => r.IsVisible && r.Points.Count > 1))
                    DrawPath(g, r.Stroke, null, Project(r.Points), false, box);
                foreach (var pg in o.Polygons.ToList().Where(pg => pg.IsVisible && pg.Points.Count > 1))
                    DrawPath(g, pg.Stroke, pg.Fill, Project(pg.Points), true, box);
                foreach (var m in o.Markers.ToList().Where(m => m.IsVisible))
                {
                    PlaceMarker(m);
                    if (!m.DisableRegionCheck && !m.LocalArea.IntersectsWith(ClientRectangle)) continue;
                    m.OnRender(g);
                    if (!string.IsNullOrEmpty(m.ToolTipText) && (m.ToolTipMode == MarkerTooltipMode.Always
                        || (m.ToolTipMode == MarkerTooltipMode.OnMouseOver && m == hovered)))
                        tips.Add(m);
                }
            }
            // Tooltips are drawn after every overlay, so they sit on top of all markers. Each is a
            // plain white box in the control's font, placed 4 pixels right of the marker's area.
            // The library draws them through each marker's own tooltip object, and no such object
            // is used here.
            foreach (var m in tips)
            {
                SizeF sz = g.MeasureString(m.ToolTipText, Font);
                var r = new RectangleF(m.LocalArea.Right + 4, m.LocalArea.Top, sz.Width + 6, sz.Height + 4);
                using (var back = new SolidBrush(Color.FromArgb(230, Color.White)))
                    g.FillRectangle(back, r);
                g.DrawRectangle(Pens.Gray, r.X, r.Y, r.Width, r.Height);
                g.DrawString(m.ToolTipText, Font, Brushes.Black, r.X + 3, r.Y + 2);
            }
        }

        private PointF[] Project(List<PointLatLng> points) => points.ToList().Select(p =>
        {
            ToLocal(p, out double x, out double y);
            return new PointF((float)x, (float)y);
        }).ToArray();

        // Draws a polyline/polygon; when a point lies far outside the control (deep zoom), each
        // segment is clipped to the box instead (graphics back ends overflow on huge coordinates)
        // and a polygon's fill is left out.
        private static void DrawPath(Graphics g, Pen pen, Brush fill, PointF[] pts, bool closed, RectangleF box)
        {
            if (pts.All(box.Contains))
            {
                if (closed && fill != null) g.FillPolygon(fill, pts);
                if (pen == null) return;
                if (closed) g.DrawPolygon(pen, pts);
                else g.DrawLines(pen, pts);
                return;
            }
            if (pen == null) return;
            int n = closed ? pts.Length : pts.Length - 1;
            for (int i = 0; i < n; i++)
            {
                PointF a = pts[i], b = pts[(i + 1) % pts.Length];
                if (Clip(ref a, ref b, box)) g.DrawLine(pen, a, b);
            }
        }

        // Liang-Barsky line clipping.
        private static bool Clip(ref PointF a, ref PointF b, RectangleF r)
        {
            double t0 = 0, t1 = 1, dx = b.X - a.X, dy = b.Y - a.Y;
            double[] p = { -dx, dx, -dy, dy };
            double[] q = { a.X - r.Left, r.Right - a.X, a.Y - r.Top, r.Bottom - a.Y };
            for (int i = 0; i < 4; i++)
            {
                if (p[i] == 0) { if (q[i] < 0) return false; continue; }
                double t = q[i] / p[i];
                if (p[i] < 0) { if (t > t1) return false; t0 = Math.Max(t0, t); }
                else { if (t < t0) return false; t1 = Math.Min(t1, t); }
            }
            b = new PointF((float)(a.X + t1 * dx), (float)(a.Y + t1 * dy));
            a = new PointF((float)(a.X + t0 * dx), (float)(a.Y + t0 * dy));
            return true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Panning starts on the left button here, whereas the library's control drags with the
            // right button by default. The world position of the centre is stored now, so each
            // later move sets Position from that start point rather than adding up small steps.
            if (e.Button == MouseButtons.Left)
            {
                dragging = true;
                dragged = false;
                dragStart = e.Location;
                ToWorld(position, out dragX, out dragY);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (dragging && e.Button == MouseButtons.Left)
            {
                int dx = e.X - dragStart.X, dy = e.Y - dragStart.Y;
                if (Math.Abs(dx) + Math.Abs(dy) > 3) dragged = true;
                if (dragged)
                {
                    double w = WorldSize, x = dragX - dx, y = dragY - dy;
                    double lat = 90 - 360 / Math.PI * Math.Atan(Math.Exp((y / w - 0.5) * 2 * Math.PI));
                    double lng = ((x / w * 360 - 180) % 360 + 540) % 360 - 180;
                    Position = new PointLatLng(Math.Max(-MaxLat, Math.Min(MaxLat, lat)), lng);
                }
            }
            var over = HitMarkers(e.Location).FirstOrDefault(m => m.ToolTipMode == MarkerTooltipMode.OnMouseOver);
            if (over != hovered)
            {
                hovered = over;
                Repaint();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left) dragging = false;
            base.OnMouseUp(e);
        }

        // The map takes the focus when the pointer enters it, so the wheel zooms without a click first.
        protected override void OnMouseEnter(EventArgs e)
        {
            Focus();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (hovered != null)
            {
                hovered = null;
                Repaint();
            }
            base.OnMouseLeave(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (!dragged)
            {
                GMapMarker hit = HitMarkers(e.Location).FirstOrDefault();
                if (hit != null) OnMarkerClick?.Invoke(hit, e);
            }
            dragged = false;
            base.OnMouseClick(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // One wheel event changes the zoom by exactly one level, however large its delta, and
            // the centre stays where it is. The library's default wheel mode also moves the view
            // toward the pointer.
            if (e.Delta != 0) Zoom += e.Delta > 0 ? 1 : -1;
            base.OnMouseWheel(e);
        }
    }
}
