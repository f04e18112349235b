using System;
using System.Globalization;
using OSGeo.OSR; //v1-10-0

namespace ThemaG
{
    /// <summary>
    /// A map projection: the geographic system LL (lon/lat) and the projected system SRS, with
    /// transformations between them. A parameter of -999 means "blank", to be filled later.
    /// </summary>
    public class MapProjection
    {
        /// <summary>
        /// Names for the projection lists. The Albers variants come first, so that a lookup finds
        /// them before the general Albers, which would match their Proj4 text as well.
        /// </summary>
        public static string[] ProjNames = { "Albers Equal Area (Lower 48)", "Albers Equal Area (Alaska)",
            "Albers Equal Area (Hawaii)", "Albers Equal Area", "Lambert Conformal Conic",
            "Transverse Mercator", "UTM", "Polyconic" };
        // Parameters each name needs, in ParmsNeeded's order: lon0, lat0, lat1, lat2, utm, scale.
        private static string[] needs = { "110000", "110000", "110000", "111100", "111100", "110001", "000010", "110000" };
        // Fixed standard parallels of the three Albers variants.
        private static double[,] parallels = { { 29.5, 45.5 }, { 55, 65 }, { 8, 18 } };
        private const double B = -999; //blank

        public string Name = "";
        public double Lon0 = B, Lat0 = B, Lat1 = B, Lat2 = B;
        public int UTMzone = (int)B;

        private SpatialReference srs = new SpatialReference("");
        private SpatialReference LL = new SpatialReference("");
        private CoordinateTransformation toXY, toLL;
        private bool ctMade; //false: transformations still to be made

        /// <summary>
        /// The projected system, or the geographic one while needed parameters are blank.
        /// </summary>
        public SpatialReference SRS
        {
            get { return srs; }
            set { srs = value; ctMade = false; }
        }

        /// <summary>
        /// Sets SRS from "EPSG:n" (or ESRI:n) or Proj4 text, and LL to its geographic part.
        /// </summary>
        public bool SetLLandXY(string def)
        {
            SpatialReference s = Import(def);
            SpatialReference g = (s == null) ? null : s.CloneGeogCS();
            if (g == null) { return false; }
            SRS = s;
            LL = g;
            Name = def;
            return true;
        }

        /// <summary>
        /// Replaces only the geographic system, e.g. "EPSG:4269".
        /// </summary>
        public bool SetLLSRS(string def)
        {
            SpatialReference s = Import(def);
            SpatialReference g = (s == null) ? null : s.CloneGeogCS();
            if (g == null) { return false; }
            LL = g;
            ctMade = false;
            return true;
        }

        // "EPSG:n" falls back on "ESRI:n" (GDAL 3 knows 102003 only there); other text is Proj4.
        private static SpatialReference Import(string def)
        {
            SpatialReference s = new SpatialReference("");
            if (!def.StartsWith("EPSG:")) { return (s.ImportFromProj4(def) == 0) ? s : null; }
            if (s.SetFromUserInput(def) == 0) { return s; }
            s = new SpatialReference("");
            return (s.SetFromUserInput("ESRI:" + def.Substring(5)) == 0) ? s : null;
        }

        /// <summary>
        /// Builds SRS for a ProjNames name on LL's datum. With blanks among the needed parameters
        /// SRS is LL's geographic system until they are filled. False (nothing changed) for an
        /// unknown name or parameters CheckParms refuses.
        /// </summary>
        public bool SetXYSRS(string name, double lon0, double lat0, double lat1, double lat2, int utmZone, double scale, double fe, double fn)
        {
            int i = Array.IndexOf(ProjNames, name);
            string llParms, p;
            if ((i < 0) || (CheckParms(name, lon0, lat0, lat1, lat2, utmZone, scale) != "")) { return false; }
            if ((LL.IsGeographic() == 0) || (LL.ExportToProj4(out llParms) != 0)) { return false; }
            if (i < 3) { lat1 = parallels[i, 0]; lat2 = parallels[i, 1]; }
            double[] v = { lon0, lat0, lat1, lat2, utmZone, scale };
            bool blank = false;
            for (int k = 0; k < 6; k++) { blank |= (needs[i][k] == '1') && (v[k] == B); }
            SpatialReference s = LL.CloneGeogCS();
            IFormatProvider ic = CultureInfo.InvariantCulture;
            if (!blank)
            {
                if (i < 5) { p = String.Format(ic, "+proj={0} +lat_1={1} +lat_2={2} +lat_0={3} +lon_0={4}", (i == 4) ? "lcc" : "aea", lat1, lat2, lat0, lon0); }
                else if (i == 5) { p = String.Format(ic, "+proj=tmerc +lat_0={0} +lon_0={1} +k={2}", lat0, lon0, scale); }
                else if (i == 6) { p = "+proj=utm +zone=" + Math.Abs(utmZone) + ((utmZone < 0) ? " +south" : ""); }
                else { p = String.Format(ic, "+proj=poly +lat_0={0} +lon_0={1}", lat0, lon0); }
                // UTM has its own false easting and northing.
                if (i != 6) { p += String.Format(ic, " +x_0={0} +y_0={1}", fe, fn); }
                // The datum or ellipsoid tokens of LL's Proj4 text.
                foreach (string t in llParms.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!t.StartsWith("+proj=") && !t.StartsWith("+type=") && (t != "+no_defs")) { p += " " + t; }
                }
                s = new SpatialReference("");
                if (s.ImportFromProj4(p + " +units=m +no_defs") != 0) { return false; }
            }
            Name = name;
            Lon0 = lon0; Lat0 = lat0; Lat1 = lat1; Lat2 = lat2; UTMzone = utmZone;
            SRS = s;
            return true;
        }

        public Pointd LLtoXY(Pointd lonLat)
        {
            return Transform(true, lonLat.X, lonLat.Y);
        }

        public Pointd LLtoXY(double lon, double lat)
        {
            return Transform(true, lon, lat);
        }

        public Pointd XYtoLL(Pointd xy)
        {
            return Transform(false, xy.X, xy.Y);
        }

        // Infinity when a transformation can't be made or the point fails.
        private Pointd Transform(bool forward, double x, double y)
        {
            if (!ctMade)
            {
                ctMade = true;
                toXY = toLL = null;
                try { toXY = new CoordinateTransformation(LL, srs); toLL = new CoordinateTransformation(srs, LL); }
                catch (ApplicationException) { }
            }
            CoordinateTransformation ct = forward ? toXY : toLL;
            if (ct == null) { return new Pointd(double.PositiveInfinity, double.PositiveInfinity); }
            double[] p = { x, y };
            ct.TransformPoint(p);
            return new Pointd(p[0], p[1]);
        }

        /// <summary>
        /// Which parameters a name needs; other is the scale factor. All false for unknown names.
        /// </summary>
        public void ParmsNeeded(string name, out bool lon0, out bool lat0, out bool lat1, out bool lat2, out bool utm, out bool other)
        {
            int i = Array.IndexOf(ProjNames, name);
            string n = (i < 0) ? "000000" : needs[i];
            lon0 = n[0] == '1'; lat0 = n[1] == '1'; lat1 = n[2] == '1'; lat2 = n[3] == '1'; utm = n[4] == '1'; other = n[5] == '1';
        }

        /// <summary>
        /// "" when the needed parameters are good or blank, else one line per problem.
        /// </summary>
        public string CheckParms(string name, double lon0, double lat0, double lat1, double lat2, int utm, double scale)
        {
            bool nLon0, nLat0, nLat1, nLat2, nUtm, nScale;
            ParmsNeeded(name, out nLon0, out nLat0, out nLat1, out nLat2, out nUtm, out nScale);
            string e = "";
            if (Array.IndexOf(ProjNames, name) < 0) { e += "Unknown projection " + name + "\n"; }
            if (nLon0 && (lon0 != B) && ((lon0 < -180) || (lon0 > 180))) { e += "lon_0 not in range [-180, 180]\n"; }
            if (nLat0 && (lat0 != B) && ((lat0 < -90) || (lat0 > 90))) { e += "lat_0 not in range [-90, 90]\n"; }
            if (nLat1 && (lat1 != B) && ((lat1 < -90) || (lat1 > 90))) { e += "lat_1 not in range [-90, 90]\n"; }
            if (nLat2 && (lat2 != B) && ((lat2 < -90) || (lat2 > 90))) { e += "lat_2 not in range [-90, 90]\n"; }
            if (nLat1 && nLat2 && (lat1 != B) && (lat2 != B))
            {
                if (lat1 >= lat2) { e += "lat_2 not greater than lat_1\n"; }
                if (lat1 == -lat2) { e += "lat_1 and lat_2 symmetric about the equator\n"; }
            }
            if (nUtm && (utm != B) && ((utm < -60) || (utm == 0) || (utm > 60))) { e += "UTM zone not in range [1, 60] (negative for SH)\n"; }
            if (nScale && (scale != B) && (scale <= 0)) { e += "Scale factor not positive\n"; }
            return e;
        }
    }
}
