// Stand-in for GDAL's C# OSR binding (OSGeo.OSR): only the members ThemaG calls, each calling
// the OSR/OCT C API of Debian's GDAL library (libgdal.so.32). Axis order is always x = lon, y = lat,
// as with the GDAL 1.x bindings the code was written for.
using System;
using System.Runtime.InteropServices;

namespace OSGeo.OSR
{
    public class SpatialReference : IDisposable
    {
        const string Lib = "libgdal.so.32";

        [DllImport(Lib)] static extern IntPtr OSRNewSpatialReference(string wkt);
        [DllImport(Lib)] static extern void OSRRelease(IntPtr h);
        [DllImport(Lib)] static extern void OSRSetAxisMappingStrategy(IntPtr h, int strategy);
        [DllImport(Lib)] static extern int OSRImportFromEPSG(IntPtr h, int code);
        [DllImport(Lib)] static extern int OSRImportFromProj4(IntPtr h, string proj4);
        [DllImport(Lib)] static extern int OSRSetFromUserInput(IntPtr h, string definition);
        [DllImport(Lib)] static extern int OSRExportToProj4(IntPtr h, out IntPtr text);
        [DllImport(Lib)] static extern int OSRExportToWkt(IntPtr h, out IntPtr text);
        [DllImport(Lib)] static extern int OSRIsProjected(IntPtr h);
        [DllImport(Lib)] static extern int OSRIsGeographic(IntPtr h);
        [DllImport(Lib)] static extern IntPtr OSRCloneGeogCS(IntPtr h);
        [DllImport(Lib)] static extern void VSIFree(IntPtr p);

        internal IntPtr h;

        /// <summary>
        /// A system read from WKT; "" gives an empty one.
        /// </summary>
        public SpatialReference(string wkt) : this(OSRNewSpatialReference(string.IsNullOrEmpty(wkt) ? null : wkt))
        {
        }

        SpatialReference(IntPtr h)
        {
            this.h = h;
            OSRSetAxisMappingStrategy(h, 0); // OAMS_TRADITIONAL_GIS_ORDER
        }

        ~SpatialReference()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (h != IntPtr.Zero)
                OSRRelease(h);
            h = IntPtr.Zero;
            GC.SuppressFinalize(this);
        }

        // The methods return OGRErr: 0 is success.
        public int ImportFromEPSG(int code)
        {
            return OSRImportFromEPSG(h, code);
        }

        public int ImportFromProj4(string proj4)
        {
            return OSRImportFromProj4(h, proj4);
        }

        /// <summary>
        /// Accepts "EPSG:n", "ESRI:n", Proj4 text, WKT and so on.
        /// </summary>
        public int SetFromUserInput(string definition)
        {
            return OSRSetFromUserInput(h, definition);
        }

        public int ExportToProj4(out string argout)
        {
            IntPtr p;
            int err = OSRExportToProj4(h, out p);
            argout = TakeString(p);
            return err;
        }

        public int ExportToWkt(out string argout)
        {
            IntPtr p;
            int err = OSRExportToWkt(h, out p);
            argout = TakeString(p);
            return err;
        }

        public int IsProjected()
        {
            return OSRIsProjected(h);
        }

        public int IsGeographic()
        {
            return OSRIsGeographic(h);
        }

        /// <summary>
        /// The geographic part, or null when there is none.
        /// </summary>
        public SpatialReference CloneGeogCS()
        {
            IntPtr g = OSRCloneGeogCS(h);
            return g == IntPtr.Zero ? null : new SpatialReference(g);
        }

        // copy a string GDAL allocated and free it; NULL gives ""
        static string TakeString(IntPtr p)
        {
            if (p == IntPtr.Zero)
                return "";
            string s = Marshal.PtrToStringAnsi(p);
            VSIFree(p);
            return s;
        }
    }

    public class CoordinateTransformation : IDisposable
    {
        const string Lib = "libgdal.so.32";

        [DllImport(Lib)] static extern IntPtr OCTNewCoordinateTransformation(IntPtr src, IntPtr dst);
        [DllImport(Lib)] static extern void OCTDestroyCoordinateTransformation(IntPtr h);
        [DllImport(Lib)] static extern int OCTTransformEx(IntPtr h, int count, ref double x, ref double y, ref double z, out int ok);

        IntPtr h;

        public CoordinateTransformation(SpatialReference src, SpatialReference dst)
        {
            h = OCTNewCoordinateTransformation(src.h, dst.h);
            if (h == IntPtr.Zero)
                throw new ApplicationException("Cannot create the coordinate transformation");
        }

        ~CoordinateTransformation()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (h != IntPtr.Zero)
                OCTDestroyCoordinateTransformation(h);
            h = IntPtr.Zero;
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Transform x, y (and z when given) in place; a point that fails comes back as HUGE_VAL.
        /// </summary>
        public void TransformPoint(double[] inout)
        {
            double z = inout.Length > 2 ? inout[2] : 0.0;
            int ok;
            if (OCTTransformEx(h, 1, ref inout[0], ref inout[1], ref z, out ok) == 0 || ok == 0
                || double.IsNaN(inout[0]) || double.IsNaN(inout[1]))
            {
                inout[0] = inout[1] = double.PositiveInfinity;
                return;
            }
            if (inout.Length > 2)
                inout[2] = z;
        }
    }
}
