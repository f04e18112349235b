/*
 * Tests for GeoTIFF export from a fitted scan. Each test places six marks on a synthetic map (lons
 * -99.5, -98, -96.5 by lats 40.5, 41.5), fits, and sets Common.activeRegion, the area to write.
 * The Georef dialog is then driven through Harness.Modal. The written file is checked with the
 * gdalinfo and gdallocationinfo command-line tools against the fit's own uv2xy and the fitted
 * projection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ThemaG;
using Xunit;

public class GeoTiffTests
{
    static readonly SyntheticMap Map = new SyntheticMap();

    static MainForm PlacedMarks(string kind)
    {
        MainForm form = Harness.Start();
        Assert.True(form.OpenScan(Map.Write(kind)));
        foreach (double lon in new[] { -99.5, -98, -96.5 })
        {
            foreach (double lat in new[] { 40.5, 41.5 }) { Point p = Map.Pixel(lon, lat); Harness.PlaceMark(form, p.X, p.Y, lon, lat); }
        }
        return form;
    }

    static MainForm FittedScan(string kind)
    {
        MainForm form = PlacedMarks(kind);
        Assert.Empty(Harness.Modal(() => Harness.Click(form, "BTN_Fit_Click")));
        Point a = Map.Pixel(-99.5, 41), b = Map.Pixel(-99, 40.5);
        // Pixel a belongs to the north-west corner (-99.5, 41) and pixel b to the south-east one
        // (-99, 40.5); the region is their bounding box widened by 40 pixels on each side.
        Common.activeRegion = Rectangle.FromLTRB(a.X - 40, a.Y - 40, b.X + 40, b.Y + 40);
        return form;
    }

    static DialogResult Create(MainForm form, string path, bool bilinear)
    {
        DialogResult result = DialogResult.None;
        bool clicked = false;
        Exception error = null;
        // The handler acts only on the first Georef form shown. The OK click is posted with
        // BeginInvoke so it runs once the dialog's message loop is running.
        Harness.Modal(() => result = form.CreateGeoTIFF(path), f =>
        {
            if (!(f is Georef) || clicked) { return; }
            clicked = true;
            Harness.Find<RadioButton>(f, "rb_bilinear").Checked = bilinear;
            f.BeginInvoke((Action)(() =>
            {
                try { Harness.Click(f, "btn_OK_Click"); }
                catch (Exception e) { error = e; f.Close(); }
            }));
        });
        if (error != null) { throw error; }
        return result;
    }

    static string Run(string exe, string args)
    {
        ProcessStartInfo psi = new ProcessStartInfo(exe, args) { UseShellExecute = false, RedirectStandardOutput = true };
        using (Process p = Process.Start(psi)) { string s = p.StandardOutput.ReadToEnd(); p.WaitForExit(); return s; }
    }

    static double[] Numbers(string json, string key)
    {
        // Captures the text between the brackets of the "key": [...] array in the JSON, which must
        // be a flat list of numbers.
        string list = Regex.Match(json, "\"" + key + "\":\\s*\\[([^\\]]*)\\]").Groups[1].Value;
        return list.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
    }

    static string ValueAt(MainForm form, string path, double lon, double lat)
    {
        Pointd xy = form.fitProjection.LLtoXY(lon, lat);
        // The -geoloc coordinates are in the file's SRS, so the lon/lat is first projected with
        // the fitted projection. R formatting keeps the full double precision.
        string s = Run("gdallocationinfo", string.Format(CultureInfo.InvariantCulture, "-valonly -geoloc \"{0}\" {1:R} {2:R}", path, xy.X, xy.Y));
        // Puts one band value per output line onto one line, for example "0 0 0" for a black RGB
        // pixel.
        return string.Join(" ", s.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
    }

    /// <summary>
    /// An RGB scan written nearest: geotransform spans the active region's projected corners,
    /// the SRS is the fitted projection, marks are black and the space between them white.
    /// </summary>
    [Fact]
    public void RgbScanWritesGeoTiffOfActiveRegion()
    {
        MainForm form = FittedScan("rgb");
        string path = Path.Combine(Harness.Dir, "rgb-out.tif");
        Assert.Equal(DialogResult.OK, Create(form, path, false));

        string json = Run("gdalinfo", "-json -proj4 \"" + path + "\"");
        double[] gt = Numbers(json, "geoTransform"), size = Numbers(json, "size");
        Rectangle R = Common.activeRegion;
        // The tolerance is two pixel widths, allowing for rounding of the region's corners to
        // whole output pixels.
        double xLo, yLo, xHi, yHi, tol = 2 * gt[1];
        // Image v grows downward, so the bottom-left pixel gives the smallest projected x and y,
        // and the top-right pixel gives the largest.
        form.lsFit.uv2xy(R.Left, R.Bottom, out xLo, out yLo);
        form.lsFit.uv2xy(R.Right, R.Top, out xHi, out yHi);
        // A north-up image with square pixels has a pixel height equal to minus the pixel width.
        Assert.Equal(gt[1], -gt[5], 9);
        Assert.InRange(gt[0], xLo - tol, xLo + tol);
        Assert.InRange(gt[3], yHi - tol, yHi + tol);
        Assert.InRange(gt[0] + size[0] * gt[1], xHi - tol, xHi + tol);
        Assert.InRange(gt[3] + size[1] * gt[5], yLo - tol, yLo + tol);

        string proj4;
        form.fitProjection.SRS.ExportToProj4(out proj4);
        Assert.Contains("Albers", json);
        Assert.Equal(proj4.Trim(), Regex.Match(json, @"""proj4"":\s*""([^""]*)""").Groups[1].Value.Trim());

        Assert.Equal("0 0 0", ValueAt(form, path, -99.5, 41));
        Assert.Equal("0 0 0", ValueAt(form, path, -99, 40.5));
        // The point midway between the two black test points is expected to be white background.
        Assert.Equal("255 255 255", ValueAt(form, path, -99.25, 40.75));
    }

    /// <summary>
    /// A 1-bit scan written bilinear shows its marks (black at a mark, white between marks);
    /// Cancel leaves no file.
    /// </summary>
    [Fact]
    public void OneBitScanWritesBilinearAndCancelLeavesNoFile()
    {
        MainForm form = FittedScan("bit1");
        string path = Path.Combine(Harness.Dir, "bit1-out.tif");
        Assert.Equal(DialogResult.OK, Create(form, path, true));
        Assert.Equal("0 0 0", ValueAt(form, path, -99.5, 41));
        Assert.Equal("0 0 0", ValueAt(form, path, -99, 40.5));
        Assert.Equal("255 255 255", ValueAt(form, path, -99.25, 40.75));

        string canceled = Path.Combine(Harness.Dir, "canceled.tif");
        DialogResult result = DialogResult.None;
        // Clicking Cancel before OK must return Cancel and create nothing.
        Harness.Modal(() => result = form.CreateGeoTIFF(canceled), f => { if (f is Georef) { Harness.Click(f, "btn_cancel_Click"); } });
        Assert.Equal(DialogResult.Cancel, result);
        Assert.False(File.Exists(canceled));

        // Cancel before OK keeps a file that was there; Cancel while rows are written gives
        // Cancel and no file.
        File.WriteAllText(canceled, "kept");
        Harness.Modal(() => result = form.CreateGeoTIFF(canceled), f => { if (f is Georef) { Harness.Click(f, "btn_cancel_Click"); } });
        Assert.Equal("kept", File.ReadAllText(canceled));
        string stopped = Path.Combine(Harness.Dir, "stopped.tif");
        bool clicked = false;
        Harness.Modal(() => result = form.CreateGeoTIFF(stopped), f =>
        {
            if (!(f is Georef) || clicked) { return; }
            clicked = true;
            f.BeginInvoke((Action)(() =>
            {
                // This Cancel click is queued before OK is clicked, so it runs only when the OK
                // handler lets the message loop run, which is while rows are being written.
                f.BeginInvoke((Action)(() => Harness.Click(f, "btn_cancel_Click")));
                Harness.Click(f, "btn_OK_Click");
            }));
        });
        Assert.Equal(DialogResult.Cancel, result);
        Assert.False(File.Exists(stopped));
    }

    /// <summary>
    /// The menu with no fit yet: a failed fit stops with its message before any dialog; a good
    /// one is made before the file dialog is shown.
    /// </summary>
    [Fact]
    public void MenuFitsFirstOrStopsOnFailedFit()
    {
        MainForm form = Harness.Start();
        Assert.True(form.OpenScan(Map.Write("rgb")));
        // All four marks get lon -99, and their latitude follows the pixel x alone (for example,
        // 900 gives 40.9), so the pixel positions cannot match a real projection and the fit
        // fails.
        foreach (Point p in new[] { new Point(500, 500), new Point(900, 520), new Point(560, 900), new Point(950, 880) })
        {
            Harness.PlaceMark(form, p.X, p.Y, -99, 40 + p.X / 1000.0);
        }
        List<string> dialogs = new List<string>();
        // Records each dialog the menu opens and closes it, so the test sees which dialogs
        // appeared without blocking.
        Action<Form> close = f => { dialogs.Add(f.GetType().Name); f.Close(); };
        List<string> texts = Harness.Modal(() => Harness.Click(form, "MNU_CreateGeoTIFF_Click"), close);
        Assert.Contains(texts, t => t.StartsWith("Fit: Fit failed"));
        Assert.Empty(dialogs);
        Assert.Null(form.lsFit);

        form = PlacedMarks("rgb");
        // With good marks and no fit yet, the menu fits first and then shows its dialogs.
        Assert.Empty(Harness.Modal(() => Harness.Click(form, "MNU_CreateGeoTIFF_Click"), close));
        Assert.NotEmpty(dialogs);
        Assert.NotNull(form.lsFit);
    }
}
