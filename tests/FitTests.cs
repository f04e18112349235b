/*
 * Tests for the Fit button on a synthetic map of known Albers geography. Each test builds a fresh
 * form through Open, places marks at the pixels where SyntheticMap draws given lon/lat points,
 * clicks Fit, and then checks the results text, the fitted projection and the grid rows that
 * Common.markBoxGridView shares with the form. Thresholds 2, 3 and 4 are set before each scan
 * opens, so a row's colour band shows how far its mark lies from the fit.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ThemaG;
using Xunit;

public class FitTests
{
    const string Albers = "Albers Equal Area (Lower 48)";
    static readonly SyntheticMap map = new SyntheticMap();

    static MainForm Open()
    {
        MainForm form = Harness.Start();
        // Setting the thresholds here keeps the colour checks independent of any settings a user
        // has saved.
        Common.threshold1 = 2; Common.threshold2 = 3; Common.threshold3 = 4;
        Assert.True(form.OpenScan(map.Write("rgb")));
        return form;
    }

    static void Place(MainForm form, double[][] lonLats, int moved = -1)
    {
        for (int i = 0; i < lonLats.Length; i++)
        {
            Point p = map.Pixel(lonLats[i][0], lonLats[i][1]);
            // Only the mark at index moved is shifted 20 pixels right, while its lon/lat stays
            // exact, so that one mark disagrees with the others.
            Harness.PlaceMark(form, p.X + (i == moved ? 20 : 0), p.Y, lonLats[i][0], lonLats[i][1]);
        }
    }

    /// <summary>
    /// A 9 × 5 grid at half-degree spacing covering lon -100..-96 and lat 40..42, keeping every
    /// step-th point; for example, k = 13 gives lon -98, lat 40.5, and step 4 keeps k = 0, 4, …,
    /// 44, which is 12 points.
    /// </summary>
    static double[][] Lattice(int step)
    {
        return Enumerable.Range(0, 45).Where(k => k % step == 0).Select(k => new[] { -100 + k % 9 * 0.5, 40 + k / 9 * 0.5 }).ToArray();
    }

    static string Fit(MainForm form)
    {
        // The Modal wrapper collects any message boxes, and an empty list means the fit raised no
        // message.
        Assert.Empty(Harness.Modal(() => Harness.Click(form, "BTN_Fit_Click")));
        return Harness.Find<TextBox>(form, "TB_FitResults").Text;
    }

    static Color Back(int row) { return Common.markBoxGridView.Rows[row].DefaultCellStyle.BackColor; }

    /// <summary>Picking the map's own Albers in the panel, Fit gets under a pixel and colours every row threshold1Color.</summary>
    [Fact]
    public void FitPickedAlbersUnderAPixel()
    {
        MainForm form = Open();
        Harness.Find<RadioButton>(form, "RB_Pick").Checked = true;
        Harness.Find<ComboBox>(form, "CB_ProjNames").SelectedItem = Albers;
        Harness.Find<TextBox>(form, "TB_lon0").Text = "-98";
        Harness.Find<TextBox>(form, "TB_lat0").Text = "41";
        ComboBox gcs = Harness.Find<ComboBox>(form, "CB_GeogCS");
        // Picks the first datum entry whose text contains NAD83, so the test does not depend on
        // the list order.
        gcs.SelectedIndex = gcs.Items.Cast<object>().ToList().FindIndex(o => o.ToString().Contains("NAD83"));
        Assert.Empty(Harness.Modal(() => Harness.Click(Common.projectionLayout, "BTN_ApplyMapParameters_Click")));
        Place(form, Lattice(4));
        string text = Fit(form);
        Assert.StartsWith("RMSE: 0.", text);
        Assert.Equal(Albers, form.fitProjection.Name);
        for (int i = 0; i < 12; i++) { Assert.Equal(Common.threshold1Color, Back(i)); }
    }

    /// <summary>Best fit over four candidates: blank parameters from the marks' extent, every candidate listed best first, the least used.</summary>
    [Fact]
    public void BestFitListsCandidatesBestFirst()
    {
        MainForm form = Open();
        string[] keep = { Albers, "Lambert Conformal Conic", "UTM", "Polyconic" };
        Harness.Modal(() => Harness.Find<RadioButton>(form, "RB_Fit").Checked = true, f =>
        {
            foreach (CheckBox cb in Common.projectionLayout.ProjCanForm.CKB_Candidates) { cb.Checked = keep.Contains(cb.Text); }
            Harness.Find<Button>(f, "BTN_Ok").PerformClick();
        });
        Place(form, Lattice(4));
        string text = Fit(form);
        string[] lines = text.Split(new[] { "\r\n" }, StringSplitOptions.None);
        Assert.Equal(5, lines.Length);
        double[] rmse = lines.Skip(1).Select(l => double.Parse(l.Substring(0, l.IndexOf(' ')))).ToArray();
        Assert.Equal(rmse.OrderBy(r => r), rmse);
        Assert.Equal(keep.OrderBy(s => s), lines.Skip(1).Select(l => l.Substring(l.IndexOf("  ") + 2)).OrderBy(s => s));
        Assert.True(rmse[0] < 1);
        Assert.Contains(form.fitProjection.Name, new[] { Albers, "Lambert Conformal Conic" });
        Assert.EndsWith(form.fitProjection.Name, lines[1]);
        var list = Common.projectionLayout.ProjList;
        // The blank centre is the middle of the marks' extent: lon (-100 + -96)/2 = -98 and lat
        // (40 + 42)/2 = 41.
        Assert.All(list.Where(p => p.Name != "UTM"), p => Assert.Equal(new[] { -98.0, 41 }, new[] { p.Lon0, p.Lat0 }));
        MapProjection lcc = list.Single(p => p.Name == "Lambert Conformal Conic");
        // The standard parallels sit one sixth of the 2-degree latitude span in from each edge: 40
        // + 1/3 and 42 − 1/3.
        Assert.Equal(40 + 1 / 3.0, lcc.Lat1, 9);
        Assert.Equal(42 - 1 / 3.0, lcc.Lat2, 9);
        // Lon -98 falls in UTM zone floor((-98 + 180)/6) + 1 = 14.
        Assert.Equal(14, list.Single(p => p.Name == "UTM").UTMzone);
    }

    /// <summary>A mark 20 pixels off is the only row past threshold3; with cross-validation the Error column shows PixelErrorCV.</summary>
    [Fact]
    public void MovedMarkPastThreshold3AndCVErrors()
    {
        MainForm form = Open();
        double[][] lonLats = Lattice(1);
        // With Lattice(1), index 22 is the grid centre, lon -98 and lat 41.
        int moved = lonLats.Length / 2;
        Place(form, lonLats, moved);
        foreach (bool cv in new[] { false, true })
        {
            Common.wantCVErrors = cv;
            Fit(form);
            for (int i = 0; i < lonLats.Length; i++)
            {
                MarkBox mk = Common.controlMarks[i];
                double err = cv ? mk.PixelErrorCV : mk.PixelError;
                Assert.Equal(err.ToString("F1"), Common.markBoxGridView.Rows[i].Cells["Error"].Value);
                Assert.Equal(i == moved ? Common.threshold4Color : Common.threshold1Color, Back(i));
            }
        }
        // With cross-validation the moved mark is left out of its own fit, so it cannot pull the
        // fit toward itself and its error grows.
        Assert.True(Common.controlMarks[moved].PixelErrorCV > Common.controlMarks[moved].PixelError);
    }

    /// <summary>Marks on one line (the start's central meridian) can't be fitted: the message, no fit, no colours.</summary>
    [Fact]
    public void CollinearMarksFitFails()
    {
        MainForm form = Open();
        // All five marks lie on lon -96, lat 40..42, a single line. Placing them runs under Modal
        // in case a message box appears.
        Harness.Modal(() => Place(form, Enumerable.Range(0, 5).Select(j => new[] { -96.0, 40 + j * 0.5 }).ToArray()));
        var texts = Harness.Modal(() => Harness.Click(form, "BTN_Fit_Click"));
        Assert.Equal(new[] { "Fit: Fit failed: the marks can't be fitted (infinite RMSE)." }, texts);
        Assert.Null(form.lsFit);
        for (int i = 0; i < 5; i++) { Assert.True(Back(i).IsEmpty); Assert.Null(Common.markBoxGridView.Rows[i].Cells["Error"].Value); }
    }
}
