/*
 * Map marker that carries an aircraft's data as settable properties and draws its bitmap rotated
 * about its own centre. The Planesize setter keeps the marker's Size and Offset in step with the
 * drawing size. setRotation only stores an angle, which OnRender applies on the next repaint.
 */
using System;
using System.Drawing;
using GMap.NET;
using GMap.NET.WindowsForms;

namespace Demo.WindowsForms
{
    /// <summary>
    /// An aircraft marker: its image drawn Planesize pixels square, centred on the position and
    /// turned by the rotation set with setRotation (the bearing, degrees clockwise from north).
    /// </summary>
    public class GMapMarkerImage2 : GMapMarker
    {
        public Bitmap image;
        private int planesize;
        /// <summary>
        /// Degrees for Graphics.RotateTransform, positive clockwise on screen; 0 until setRotation
        /// is called. Bearing is stored separately and is not read here.
        /// </summary>
        private float rotation;

        public string Hexcode { get; set; }
        public DateTime Markertime { get; set; }
        public string Registr { get; set; }
        public double Altitude { get; set; }
        public double RCS { get; set; }
        public bool Local { get; set; }
        public double Bearing { get; set; }
        public double Speed { get; set; }
        public PointLatLng InitPos { get; set; }
        public double HomeEl { get; set; }
        public double DxEl { get; set; }
        public string Airtype { get; set; }
        public string Nationality { get; set; }

        public int Planesize
        {
            get { return planesize; }
            set
            {
                planesize = value;
                Size = new Size(value, value);
                // The negative half-size offset centres the marker box on its map point; for 24
                // pixels the offset is (-12, -12).
                Offset = new Point(-value / 2, -value / 2);
            }
        }

        public GMapMarkerImage2(PointLatLng p, Bitmap image, int planesize, string hexcode, DateTime markertime, string registr, double altitude, double rcs, bool local, double bearing, double speed, PointLatLng initPos, double homeEl, double dxEl, string airtype, string nationality)
            : base(p)
        {
            this.image = image;
            // Assigned through the property so that Size and Offset are set too.
            Planesize = planesize;
            Hexcode = hexcode;
            Markertime = markertime;
            Registr = registr;
            Altitude = altitude;
            RCS = rcs;
            Local = local;
            Bearing = bearing;
            Speed = speed;
            InitPos = initPos;
            HomeEl = homeEl;
            DxEl = dxEl;
            Airtype = airtype;
            Nationality = nationality;
        }

        public void setRotation(float degrees)
        {
            rotation = degrees;
        }

        public override void OnRender(Graphics g)
        {
            // Without an image nothing is drawn, though the marker keeps its size.
            if (image == null) return;
            // Save and Restore undo the translate and rotate, so whatever is drawn next uses the
            // unchanged transform.
            var state = g.Save();
            // Moves the origin to the marker centre so the rotation turns the image about that
            // point rather than its top-left corner.
            g.TranslateTransform(LocalPosition.X + planesize / 2f, LocalPosition.Y + planesize / 2f);
            g.RotateTransform(rotation);
            // Drawn from minus half to plus half around the new origin: for 24, from -12 to 12 on
            // both axes.
            g.DrawImage(image, -planesize / 2f, -planesize / 2f, planesize, planesize);
            g.Restore(state);
        }
    }
}
