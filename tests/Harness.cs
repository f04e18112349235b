using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using OSGeo.GDAL;
using ThemaG;

/// <summary>
/// Starts the program as Program.Main does, answers its modal dialogs, and reaches its handlers.
/// </summary>
static class Harness
{
    // Scans and files the tests make, in the test output folder, made anew each run.
    public static readonly string Dir = Scratch();

    static string Scratch()
    {
        string d = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scratch");
        if (Directory.Exists(d)) { Directory.Delete(d, true); }
        return Directory.CreateDirectory(d).FullName;
    }

    /// <summary>
    /// A fresh MainForm, shown, with Common's shared state back at its start values.
    /// </summary>
    public static MainForm Start()
    {
        foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) { f.Dispose(); }
        Common.controlMarks.Clear();
        Common.currentMarkerNum = -1;
        Common.navPanel = null;
        Common.imageFile = new ImageFile();
        Common.wantDMS = true;
        Common.wantCVErrors = false;
        Common.DefaultMarkType = MarkType.Plus;
        Common.thumbWindowSize = new Size(240, 240);
        Common.searchWindowSize = new Size(200, 200);
        Common.preferencesXMLFile = Path.Combine(Dir, "preferences.xml");
        MainForm form = new MainForm();
        form.Show();
        Application.DoEvents();
        return form;
    }

    /// <summary>
    /// Runs action; message boxes shown meanwhile are closed and their texts returned, and any
    /// other modal form is handed to answer.
    /// </summary>
    public static List<string> Modal(Action action, Action<Form> answer = null)
    {
        List<string> texts = new List<string>();
        Timer timer = new Timer();
        timer.Interval = 50;
        timer.Tick += delegate
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (f.GetType().Name == "MessageBoxForm")
                {
                    FieldInfo fi = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    texts.Add(f.Text + ": " + fi.GetValue(f));
                    f.Close();
                }
                else if (f.Modal && answer != null) { answer(f); }
            }
        };
        timer.Start();
        try { action(); }
        finally { timer.Dispose(); }
        return texts;
    }

    /// <summary>
    /// Calls a form's private handler or method, as its control would.
    /// </summary>
    public static object Call(object target, string method, params object[] args)
    {
        try
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
        }
        catch (TargetInvocationException e) { throw e.InnerException; }
    }

    public static object Click(object target, string handler)
    {
        return Call(target, handler, null, EventArgs.Empty);
    }

    public static T Find<T>(Control parent, string name) where T : Control
    {
        return (T)parent.Controls.Find(name, true)[0];
    }

    /// <summary>
    /// Places a mark as a user does: add-mark click on the map near (u, v), then its lon/lat and
    /// exact U, V typed into its grid row.
    /// </summary>
    public static MarkBox PlaceMark(MainForm form, int u, int v, double lon, double lat)
    {
        NavPanel nav = Common.navPanel;
        int ratio = Common.imageFile.ScanWidth / Common.imageFile.ThumbWidth;
        // The view starts at zoom 1 centred on the thumbnail.
        Point screen = new Point(u / ratio - Common.imageFile.ThumbWidth / 2 + nav.Width / 2, v / ratio - Common.imageFile.ThumbHeight / 2 + nav.Height / 2);
        nav.addControlPointScreen(screen, "any");
        int row = Common.controlMarks.Count - 1;
        DataGridViewRow r = Common.markBoxGridView.Rows[row];
        r.Cells["Longitude"].Value = DMSDD.ToDisplayString(lon);
        r.Cells["Latitude"].Value = DMSDD.ToDisplayString(lat);
        r.Cells["U"].Value = u;
        r.Cells["V"].Value = v;
        Call(form, "DGV_Marks_CellEndEdit", null, new DataGridViewCellEventArgs(3, row));
        return Common.controlMarks[row];
    }
}

/// <summary>
/// A scan made by the tests: black plus marks at the half-degree lattice points of a known map
/// (Albers Lower 48, lon_0 -98, lat_0 41, NAD83), rotated a little and scaled into pixels.
/// </summary>
class SyntheticMap
{
    public const double LonMin = -100, LatMin = 40, Step = 0.5;
    public const int Cols = 9, Rows = 5, Width = 2800, Height = 2000;
    const double Scale = 0.007, Angle = 0.02, U0 = 1400, V0 = 1000;
    public MapProjection Proj = new MapProjection();

    public SyntheticMap()
    {
        Proj.SetLLSRS("EPSG:4269");
        Proj.SetXYSRS("Albers Equal Area (Lower 48)", -98, 41, -999, -999, -999, 1, 0, 0);
    }

    public Point Pixel(double lon, double lat)
    {
        Pointd xy = Proj.LLtoXY(lon, lat);
        return new Point((int)Math.Round(U0 + Scale * (Math.Cos(Angle) * xy.X - Math.Sin(Angle) * xy.Y)),
            (int)Math.Round(V0 - Scale * (Math.Sin(Angle) * xy.X + Math.Cos(Angle) * xy.Y)));
    }

    /// <summary>
    /// Writes the scan as kind "rgb", "grey", "bit1" (1-bit min-is-black) or "lzw" (compressed
    /// RGB), once per run, and gives its path.
    /// </summary>
    public string Write(string kind)
    {
        string path = Path.Combine(Harness.Dir, kind + ".tif");
        if (File.Exists(path)) { return path; }
        byte white = (byte)(kind == "bit1" ? 1 : 255);
        byte[,] img = new byte[Height, Width];
        for (int y = 0; y < Height; y++) { for (int x = 0; x < Width; x++) { img[y, x] = white; } }
        for (int i = 0; i < Cols; i++)
        {
            for (int j = 0; j < Rows; j++)
            {
                Point p = Pixel(LonMin + i * Step, LatMin + j * Step);
                for (int a = -20; a <= 20; a++)
                {
                    for (int t = -1; t <= 1; t++) { img[p.Y + t, p.X + a] = 0; img[p.Y + a, p.X + t] = 0; }
                }
            }
        }
        int bands = (kind == "rgb" || kind == "lzw") ? 3 : 1;
        string[] options = kind == "rgb" ? new[] { "PHOTOMETRIC=RGB" } : kind == "lzw" ? new[] { "COMPRESS=LZW" }
            : kind == "bit1" ? new[] { "NBITS=1", "PHOTOMETRIC=MINISBLACK" } : new[] { "PHOTOMETRIC=MINISBLACK" };
        Gdal.AllRegister();
        using (Dataset ds = Gdal.GetDriverByName("GTiff").Create(path, Width, Height, bands, DataType.GDT_Byte, options))
        {
            byte[] row = new byte[Width];
            for (int b = 1; b <= bands; b++)
            {
                Band band = ds.GetRasterBand(b);
                for (int y = 0; y < Height; y++)
                {
                    for (int x = 0; x < Width; x++) { row[x] = img[y, x]; }
                    band.WriteRaster(0, y, Width, 1, row, Width, 1, 0, 0);
                }
            }
        }
        return path;
    }
}
