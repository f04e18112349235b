/*
 * Checks SaveMarks and LoadMarks. The first test writes three marks and loads them into a fresh
 * start. The second test feeds files with one bad line and requires that nothing changes. Each
 * file line holds a type, lon, lat, U and V separated by spaces. StartWithMarks opens a scan and
 * places marks on known lattice points, so the marks before and after a load can be compared by
 * value.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ThemaG;
using Xunit;

public class MarksFileTests
{
    /// <summary>
    /// Mark i sits at (-99.5 + i, 40.5 + 0.5 i); for example, n = 3 gives (-99.5, 40.5), (-98.5,
    /// 41) and (-97.5, 41.5).
    /// </summary>
    static MainForm StartWithMarks(string path, SyntheticMap map, int n)
    {
        MainForm form = Harness.Start();
        Assert.True(form.OpenScan(path));
        for (int i = 0; i < n; i++)
        {
            Point p = map.Pixel(-99.5 + i, 40.5 + i * 0.5);
            Harness.PlaceMark(form, p.X, p.Y, -99.5 + i, 40.5 + i * 0.5);
        }
        return form;
    }

    /// <summary>
    /// Save writes the grid's current types, lon/lat and U, V; Load into a fresh start with the
    /// same scan replaces its marks, grid rows and buttons with the saved ones.
    /// </summary>
    [Fact]
    public void SavedMarksLoadBackIntoAFreshStart()
    {
        SyntheticMap map = new SyntheticMap();
        string scan = map.Write("rgb"), file = Path.Combine(Harness.Dir, "marks.txt");
        MainForm form = StartWithMarks(scan, map, 3);
        DataGridView grid = Common.markBoxGridView;
        // Row 1 goes through updateMarkerTypeCell, but row 2 gets only its Tag and U cell set,
        // with no edit handler run. The checks below show that the saved types and U are read from
        // the grid cells.
        form.updateMarkerTypeCell((DataGridViewImageCell)grid.Rows[1].Cells["Mark Type"], new Bitmap(1, 1), "LeftTee");
        grid.Rows[2].Cells["Mark Type"].Tag = "BotRightCorn";
        int u2 = (int)grid.Rows[2].Cells["U"].Value + 5;
        grid.Rows[2].Cells["U"].Value = u2;
        form.SaveMarks(file);
        // Taken after SaveMarks, which has already pushed the grid values into controlMarks.
        var saved = Common.controlMarks.Select(m => new { m.Type, m.MarkLonLat.X, m.MarkLonLat.Y, m.MarkUV }).ToList();
        Assert.Equal(new[] { MarkType.Plus, MarkType.LeftTee, MarkType.BotRightCorn }, saved.Select(s => s.Type).ToArray());
        Assert.Equal(u2, saved[2].MarkUV.X);
        // One line per mark.
        Assert.Equal(3, File.ReadAllLines(file).Length);

        // A fresh start with one mark of its own: a count of 3 after the load, not 4, shows that
        // Load replaces the marks.
        form = StartWithMarks(scan, map, 1);
        bool ok = false;
        Assert.Empty(Harness.Modal(() => ok = form.LoadMarks(file)));
        Assert.True(ok);
        Assert.Equal(3, Common.controlMarks.Count);
        Assert.Equal(3, Common.markBoxGridView.Rows.Count);
        for (int i = 0; i < 3; i++)
        {
            MarkBox mk = Common.controlMarks[i];
            DataGridViewRow r = Common.markBoxGridView.Rows[i];
            Assert.Equal(saved[i], new { mk.Type, mk.MarkLonLat.X, mk.MarkLonLat.Y, mk.MarkUV });
            Assert.Equal(mk.MarkUV, mk.CenterUV);
            // Contains is used because the Tag may hold more than the bare type name.
            Assert.Contains(saved[i].Type.ToString(), (string)r.Cells["Mark Type"].Tag);
            // The grid shows DMS, so the text is parsed back to degrees before comparing.
            Assert.Equal(saved[i].X, DMSDD.ToDD(r.Cells["Longitude"].Value.ToString()), 6);
            Assert.Equal(saved[i].Y, DMSDD.ToDD(r.Cells["Latitude"].Value.ToString()), 6);
            Assert.Equal(saved[i].MarkUV, new Point((int)r.Cells["U"].Value, (int)r.Cells["V"].Value));
        }
        Assert.True(Common.BtnSearch.Enabled && Common.SaveControlMarks.Enabled);
        Assert.False(Common.BtnFit.Enabled);
    }

    /// <summary>
    /// A file with an unreadable line names that line and leaves the open scan's marks and grid
    /// as they were: unknown or numeric type, missing field, bad number, fractional U.
    /// </summary>
    [Fact]
    public void BrokenLineIsNamedAndNoMarkChanges()
    {
        SyntheticMap map = new SyntheticMap();
        MainForm form = StartWithMarks(map.Write("rgb"), map, 2);
        var before = Common.controlMarks.Select(m => new { m.Type, m.MarkLonLat.X, m.MarkLonLat.Y, m.MarkUV }).ToList();
        string file = Path.Combine(Harness.Dir, "broken.txt");
        // The cases are an unknown type name, a numeric type, a missing V, a non-number latitude,
        // and a fractional U. Each sits between two good lines, so the good first line must not
        // survive as a partial load.
        foreach (string bad in new[] { "Star -99 41 100 200", "42 -99 41 100 200", "Plus -99 41 100", "Plus -99 north 100 200", "Plus -99 41 100.5 200" })
        {
            File.WriteAllLines(file, new[] { "Plus -99.5 40.5 10 20", bad, "TopTee -98 41 30 40" });
            bool ok = true;
            List<string> texts = Harness.Modal(() => ok = form.LoadMarks(file));
            Assert.False(ok);
            Assert.Single(texts);
            Assert.Contains("line 2", texts[0]);
            Assert.Contains(bad, texts[0]);
            // Anonymous-type instances compare by value, so this checks every field of every mark.
            Assert.Equal(before, Common.controlMarks.Select(m => new { m.Type, m.MarkLonLat.X, m.MarkLonLat.Y, m.MarkUV }).ToList());
            Assert.Equal(2, Common.markBoxGridView.Rows.Count);
        }
    }
}
