// Stand-in for the GMap.NET map control library (a renderer): overlays, markers, routes and
// polygons as this repository's code builds them. GMapControl paints them.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using GMap.NET.ObjectModel;

namespace GMap.NET.WindowsForms
{
    public enum MarkerTooltipMode { OnMouseOver, Never, Always }

    public class GMapOverlay
    {
        private bool isVisible = true;

        public GMapOverlay(string id)
        {
            Id = id;
            Markers.Attach = (m, added) =>
            {
                if (added) m.Overlay = this;
                else if (m.Overlay == this) m.Overlay = null;
            };
            Markers.Changed = Routes.Changed = Polygons.Changed = () => Control?.Repaint();
        }

        public string Id { get; set; }
        public MapCollection<GMapMarker> Markers { get; } = new MapCollection<GMapMarker>();
        public MapCollection<GMapRoute> Routes { get; } = new MapCollection<GMapRoute>();
        public MapCollection<GMapPolygon> Polygons { get; } = new MapCollection<GMapPolygon>();

        /// <summary>The map this overlay is in (set by GMapControl.Overlays).</summary>
        public GMapControl Control { get; internal set; }

        public bool IsVisibile
        {
            get => isVisible;
            set { isVisible = value; Control?.Repaint(); }
        }

        public override string ToString() => Id;
    }

    public abstract class GMapMarker
    {
        private PointLatLng position;
        private bool isVisible = true;

        protected GMapMarker(PointLatLng pos)
        {
            position = pos;
        }

        public PointLatLng Position
        {
            get => position;
            set { position = value; Overlay?.Control?.Repaint(); }
        }

        public bool IsVisible
        {
            get => isVisible;
            set { isVisible = value; Overlay?.Control?.Repaint(); }
        }

        public object Tag { get; set; }
        public bool IsHitTestVisible { get; set; } = true;
        /// <summary>True: rendered even when outside the visible area.</summary>
        public bool DisableRegionCheck { get; set; }
        public MarkerTooltipMode ToolTipMode { get; set; } = MarkerTooltipMode.OnMouseOver;
        public string ToolTipText { get; set; }
        public Size Size { get; set; }
        /// <summary>Added to the projected position to give LocalPosition (the top-left corner).</summary>
        public Point Offset { get; set; }
        /// <summary>Top-left corner in control pixels, set by the map before each render.</summary>
        public Point LocalPosition { get; set; }
        public Rectangle LocalArea => new Rectangle(LocalPosition, Size);
        public GMapOverlay Overlay { get; internal set; }

        public virtual void OnRender(Graphics g) { }
    }

    public class GMapRoute
    {
        public GMapRoute(string name)
        {
            Name = name;
        }

        public GMapRoute(IEnumerable<PointLatLng> points, string name) : this(name)
        {
            Points.AddRange(points);
        }

        public string Name { get; set; }
        public List<PointLatLng> Points { get; } = new List<PointLatLng>();
        public Pen Stroke { get; set; } = new Pen(Color.MidnightBlue, 2);
        public bool IsVisible { get; set; } = true;
        public override string ToString() => Name;
    }

    public class GMapPolygon
    {
        public GMapPolygon(List<PointLatLng> points, string name)
        {
            Name = name;
            Points.AddRange(points);
        }

        public string Name { get; set; }
        public List<PointLatLng> Points { get; } = new List<PointLatLng>();
        public Pen Stroke { get; set; } = new Pen(Color.FromArgb(155, Color.MidnightBlue), 2);
        public Brush Fill { get; set; } = new SolidBrush(Color.FromArgb(60, Color.AliceBlue));
        public bool IsVisible { get; set; } = true;
        public override string ToString() => Name;
    }
}

namespace GMap.NET.WindowsForms.Markers
{
    /// <summary>
    /// Only four colours; the GMap.NET enum has many more pin and dot types.
    /// </summary>
    public enum GMarkerGoogleType { green, red, blue, yellow }

    /// <summary>A coloured pin whose tip sits on Position.</summary>
    public class GMarkerGoogle : GMapMarker
    {
        public GMarkerGoogle(PointLatLng p, GMarkerGoogleType type) : base(p)
        {
            Type = type;
            Size = new Size(16, 24);
            Offset = new Point(-8, -24);
        }

        public GMarkerGoogleType Type { get; }

        /// <summary>
        /// Paints a vector pin in the type's colour, whereas GMap.NET's GMarkerGoogle draws a
        /// bitmap image.
        /// </summary>
        public override void OnRender(Graphics g)
        {
            Color c = Type == GMarkerGoogleType.green ? Color.LimeGreen
                : Type == GMarkerGoogleType.red ? Color.Red
                : Type == GMarkerGoogleType.blue ? Color.RoyalBlue
                : Color.Gold;
            int x = LocalPosition.X, y = LocalPosition.Y;
            var old = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (var path = new GraphicsPath())
            using (var fill = new SolidBrush(c))
            using (var edge = new Pen(Color.FromArgb(c.R / 2, c.G / 2, c.B / 2), 1))
            {
                path.AddArc(x, y, 15, 15, 135, 270);
                path.AddLine(x + 13, y + 13, x + 8, y + 24);
                path.AddLine(x + 8, y + 24, x + 2, y + 13);
                path.CloseFigure();
                g.FillPath(fill, path);
                g.DrawPath(edge, path);
                g.FillEllipse(Brushes.White, x + 5, y + 5, 6, 6);
            }
            g.SmoothingMode = old;
        }
    }
}
