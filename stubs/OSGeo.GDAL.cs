// Stand-in for GDAL's C# binding (OSGeo.GDAL): only the members ThemaG calls, each calling
// Debian's GDAL C library (libgdal.so.32) directly.
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace OSGeo.GDAL
{
    public enum DataType { GDT_Unknown = 0, GDT_Byte = 1 }

    public enum CPLErr { CE_None = 0, CE_Debug, CE_Warning, CE_Failure, CE_Fatal }

    /// <summary>
    /// Driver registry.
    /// </summary>
    public static class Gdal
    {
        internal const string Lib = "libgdal.so.32";

        [DllImport(Lib)] static extern void GDALAllRegister();
        [DllImport(Lib)] static extern IntPtr GDALGetDriverByName(string name);

        public static void AllRegister()
        {
            GDALAllRegister();
        }

        /// <summary>
        /// The named driver, or null when there is none.
        /// </summary>
        public static Driver GetDriverByName(string name)
        {
            IntPtr h = GDALGetDriverByName(name);
            return h == IntPtr.Zero ? null : new Driver(h);
        }
    }

    public class Driver
    {
        [DllImport(Gdal.Lib)]
        static extern IntPtr GDALCreate(IntPtr drv, byte[] path, int x, int y, int bands, DataType t, string[] options);

        readonly IntPtr h;

        internal Driver(IntPtr h)
        {
            this.h = h;
        }

        /// <summary>
        /// Create (or overwrite) a file; null when GDAL fails.
        /// </summary>
        public Dataset Create(string utf8_path, int xsize, int ysize, int bands, DataType eType, string[] options)
        {
            // the options list goes over as a NULL-terminated char** (null array gives NULL)
            string[] opts = options == null ? null : options.Concat(new string[] { null }).ToArray();
            IntPtr ds = GDALCreate(h, Encoding.UTF8.GetBytes(utf8_path + "\0"), xsize, ysize, bands, eType, opts);
            return ds == IntPtr.Zero ? null : new Dataset(ds);
        }
    }

    public class Dataset : IDisposable
    {
        [DllImport(Gdal.Lib)] static extern IntPtr GDALGetRasterBand(IntPtr ds, int n);
        [DllImport(Gdal.Lib)] static extern CPLErr GDALSetGeoTransform(IntPtr ds, double[] gt);
        [DllImport(Gdal.Lib)] static extern CPLErr GDALSetProjection(IntPtr ds, string wkt);
        [DllImport(Gdal.Lib)] static extern void GDALFlushCache(IntPtr ds);
        [DllImport(Gdal.Lib)] static extern void GDALClose(IntPtr ds);

        IntPtr h;

        internal Dataset(IntPtr h)
        {
            this.h = h;
        }

        public Band GetRasterBand(int nBand)
        {
            IntPtr b = GDALGetRasterBand(h, nBand);
            return b == IntPtr.Zero ? null : new Band(b);
        }

        public CPLErr SetGeoTransform(double[] argin)
        {
            return GDALSetGeoTransform(h, argin);
        }

        public CPLErr SetProjection(string prj)
        {
            return GDALSetProjection(h, prj);
        }

        public void FlushCache()
        {
            GDALFlushCache(h);
        }

        /// <summary>
        /// Close the file (writes it out); later calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (h != IntPtr.Zero)
                GDALClose(h);
            h = IntPtr.Zero;
        }
    }

    public class Band
    {
        [DllImport(Gdal.Lib)]
        static extern CPLErr GDALRasterIO(IntPtr band, int rw, int xOff, int yOff, int xSize, int ySize,
            IntPtr buf, int bufX, int bufY, DataType t, int pixelSpace, int lineSpace);

        readonly IntPtr h;

        internal Band(IntPtr h)
        {
            this.h = h;
        }

        /// <summary>
        /// Write a window of byte pixels (GF_Write = 1).
        /// </summary>
        public CPLErr WriteRaster(int xOff, int yOff, int xSize, int ySize, byte[] buffer, int buf_xSize, int buf_ySize, int pixelSpace, int lineSpace)
        {
            GCHandle pin = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                return GDALRasterIO(h, 1, xOff, yOff, xSize, ySize, pin.AddrOfPinnedObject(),
                    buf_xSize, buf_ySize, DataType.GDT_Byte, pixelSpace, lineSpace);
            }
            finally
            {
                pin.Free();
            }
        }
    }
}
