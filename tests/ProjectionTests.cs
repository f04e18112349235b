/*
 * Exercises the ProjectionLayout handlers that fill ProjList and the panel's boxes from an EPSG
 * code, a Proj4 string, a projection picked by name, or best-fit candidates. It also tests
 * MapProjection's transforms directly. The helpers look up controls by name under the static form
 * field, which each test sets from Harness.Start. Bad input must leave ProjList[0] as the same
 * object.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ThemaG;
using Xunit;

public class ProjectionTests
{
    static MainForm form;
    /// <summary>
    /// Read on each use so that it follows the panel of the latest Start.
    /// </summary>
    static ProjectionLayout PL { get { return Common.projectionLayout; } }
    static TextBox TB(string name) { return Harness.Find<TextBox>(form, name); }
    static ComboBox CB(string name) { return Harness.Find<ComboBox>(form, name); }
    static RadioButton RB(string name) { return Harness.Find<RadioButton>(form, name); }

    /// <summary>
    /// A null argument leaves that box untouched, while an empty string clears it.
    /// </summary>
    static void Pick(string name, string lon0, string lat0, string lat1, string lat2)
    {
        RB("RB_Pick").Checked = true;
        CB("CB_ProjNames").SelectedItem = name;
        if (lon0 != null) { TB("TB_lon0").Text = lon0; }
        if (lat0 != null) { TB("TB_lat0").Text = lat0; }
        if (lat1 != null) { TB("TB_lat1").Text = lat1; }
        if (lat2 != null) { TB("TB_lat2").Text = lat2; }
    }

    /// <summary>EPSG, Proj4 and Pick applies fill ProjList[0] and the panel's boxes.</summary>
    [Fact]
    public void ApplyEpsgProj4AndPick()
    {
        form = Harness.Start();
        TB("TB_Epsg").Text = "26715";
        Harness.Click(PL, "BTN_ApplyEpsg_Click");
        Assert.Equal("+proj=utm +zone=15 +datum=NAD27 +units=m +no_defs", TB("TB_Proj4").Text);
        Assert.Equal("15", TB("TB_utmZone").Text);
        Assert.Contains("NAD27", CB("CB_GeogCS").Text);

        RB("RB_Proj4").Checked = true;
        TB("TB_Proj4").Text = "+proj=lcc +lat_1=33 +lat_2=45 +lat_0=39 +lon_0=-96 +datum=NAD27";
        Assert.Empty(Harness.Modal(() => Harness.Click(PL, "BTN_ApplyProj4_Click")));
        string proj4;
        PL.ProjList[0].SRS.ExportToProj4(out proj4);
        // The exported string orders the parameters itself (lat_0 before lat_1) and may add more
        // after them, so only the start is compared, and the box must show this exported form.
        Assert.StartsWith("+proj=lcc +lat_0=39 +lon_0=-96 +lat_1=33 +lat_2=45", proj4);
        Assert.Equal(proj4, TB("TB_Proj4").Text);
        Assert.Equal(new[] { "-96", "39", "33", "45" }, new[] { "TB_lon0", "TB_lat0", "TB_lat1", "TB_lat2" }.Select(n => TB(n).Text));

        // lat1 and lat2 are left as they are, and picking the name fills in 29.5 and 45.5.
        Pick("Albers Equal Area (Lower 48)", "-96", "23", null, null);
        Assert.Equal("29.5", TB("TB_lat1").Text);
        Assert.Equal("45.5", TB("TB_lat2").Text);
        CB("CB_GeogCS").SelectedItem = "4269 : NAD83";
        Assert.Empty(Harness.Modal(() => Harness.Click(PL, "BTN_ApplyMapParameters_Click")));
        Pointd xy = PL.ProjList[0].LLtoXY(-96, 23);
        // (-96, 23) is the projection's origin, so it maps to within 1 of (0, 0).
        Assert.True(Math.Abs(xy.X) < 1 && Math.Abs(xy.Y) < 1);
        Assert.Equal(1, PL.ProjList.Count);
        Assert.Equal("Albers Equal Area (Lower 48)", CB("CB_ProjNames").Text);
        Assert.Contains("+datum=NAD83", TB("TB_Proj4").Text);
    }

    /// <summary>Bad input gives the handlers' messages and keeps the projection that stood before.</summary>
    [Fact]
    public void BadInputKeepsProjection()
    {
        form = Harness.Start();
        TB("TB_Epsg").Text = "26715";
        Harness.Click(PL, "BTN_ApplyEpsg_Click");
        MapProjection before = PL.ProjList[0];
        // An unknown code: the box goes back to 26715, and ProjList[0] stays the same object.
        TB("TB_Epsg").Text = "999999";
        Harness.Click(PL, "BTN_ApplyEpsg_Click");
        Assert.Equal("26715", TB("TB_Epsg").Text);
        Assert.Same(before, PL.ProjList[0]);

        RB("RB_Proj4").Checked = true;
        TB("TB_Proj4").Text = "nonsense";
        // The message box has an empty caption, hence the leading ": ".
        Assert.Equal(new[] { ": Sorry, can't interpret input as Proj4 definition." }, Harness.Modal(() => Harness.Click(PL, "BTN_ApplyProj4_Click")));
        Assert.Same(before, PL.ProjList[0]);

        Pick("Albers Equal Area (Lower 48)", "", "23", null, null);
        Assert.Equal(new[] { "Parameter error(s): Error parsing lon_0\n" }, Harness.Modal(() => Harness.Click(PL, "BTN_ApplyMapParameters_Click")));
        Pick("Lambert Conformal Conic", "-96", "23", "95", "45");
        // lat_1 = 95 is out of range and 45 is not above it, so both problems appear in one
        // message, each ending in \n.
        Assert.Equal(new[] { "Problem w/ Projection Parameters: lat_1 not in range [-90, 90]\nlat_2 not greater than lat_1\n" }, Harness.Modal(() => Harness.Click(PL, "BTN_ApplyMapParameters_Click")));
        Assert.Same(before, PL.ProjList[0]);
    }

    /// <summary>LLtoXY then XYtoLL gives the point back; failures give 1e20 or more, never an exception.</summary>
    [Fact]
    public void TransformRoundTripAndFailure()
    {
        // With no SRS set, both directions fail and return values of at least 1e20.
        MapProjection mp = new MapProjection();
        Assert.True(mp.LLtoXY(-96, 40).X >= 1e20);
        Assert.True(mp.XYtoLL(new Pointd(0, 0)).Y >= 1e20);
        Assert.True(mp.SetLLandXY("+proj=ortho +lat_0=40 +lon_0=-96 +datum=WGS84"));
        Pointd ll = mp.XYtoLL(mp.LLtoXY(new Pointd(-90.5, 43.25)));
        Assert.Equal(-90.5, ll.X, 6);
        Assert.Equal(43.25, ll.Y, 6);
        // (84, -40) is the antipode of the orthographic centre (-96, 40), so it is not on the
        // visible side.
        Assert.True(mp.LLtoXY(84, -40).X >= 1e20);
        // 1e8 in both coordinates lies outside the projected disk.
        Assert.True(mp.XYtoLL(new Pointd(1e8, 1e8)).X >= 1e20);
    }

    /// <summary>Best fit: the candidates dialog's checks choose the enabled boxes and ProjList's entries.</summary>
    [Fact]
    public void BestFitCandidates()
    {
        form = Harness.Start();
        // Checking RB_Fit opens the candidates dialog modally. The answer callback checks only two
        // boxes and closes the dialog with OK.
        var texts = Harness.Modal(() => RB("RB_Fit").Checked = true, f =>
        {
            foreach (CheckBox c in f.Controls.OfType<CheckBox>()) { c.Checked = c.Text == "Transverse Mercator" || c.Text == "UTM"; }
            f.DialogResult = DialogResult.OK;
        });
        Assert.Empty(texts);
        Assert.Equal(MapProjection.ProjNames, PL.ProjCanForm.CKB_Candidates.Select(c => c.Text));
        // Order: lon0, lat0, lat1, lat2, zone. The chosen candidates use a central meridian, an
        // origin and a zone, but no standard parallels.
        Assert.Equal(new[] { true, true, false, false, true }, new[] { "TB_lon0", "TB_lat0", "TB_lat1", "TB_lat2", "TB_utmZone" }.Select(n => TB(n).Enabled));
        TB("TB_utmZone").Text = "15";
        Assert.Empty(Harness.Modal(() => Harness.Click(PL, "BTN_ApplyMapParameters_Click")));
        Assert.Equal(new[] { "Transverse Mercator", "UTM" }, PL.ProjList.Select(p => p.Name));
        // Only the UTM entry, given its zone, holds a projected SRS.
        Assert.Equal(1, PL.ProjList[1].SRS.IsProjected());
        Assert.Equal(0, PL.ProjList[0].SRS.IsProjected());

        // No candidate checked leaves ProjList empty; the selected mark is still drawn, and a
        // pick afterwards enables its boxes.
        form = Harness.Start();
        SyntheticMap map = new SyntheticMap();
        // The mark is set at the projection centre's lattice point.
        System.Drawing.Point at = map.Pixel(-98, 41);
        Assert.Empty(Harness.Modal(() => { Assert.True(form.OpenScan(map.Write("rgb"))); Harness.PlaceMark(form, at.X, at.Y, -98, 41); }));
        Assert.Empty(Harness.Modal(() => RB("RB_Fit").Checked = true, f =>
        {
            foreach (CheckBox c in f.Controls.OfType<CheckBox>()) { c.Checked = false; }
            f.DialogResult = DialogResult.OK;
        }));
        Assert.Empty(Harness.Modal(() => Harness.Click(PL, "BTN_ApplyMapParameters_Click")));
        Assert.Empty(PL.ProjList);
        // Picking afterwards must not raise a message box even though ProjList is empty.
        Assert.Empty(Harness.Modal(() => Pick("Lambert Conformal Conic", null, null, null, null)));
        Assert.True(TB("TB_lat1").Enabled);
    }
}
