/*
 * Tests the Make Grid command on the synthetic RGB scan. Open places marks at the true pixels of
 * given lon/lat pairs, so the grid starts from exact corners. Off measures how far a mark's stored
 * pixel sits from where the map's projection puts its lon/lat. The handlers are reached through
 * Harness, and each test begins with Harness.Start, so Common is back at its start values.
 */
using System;
using System.Drawing;
using System.Linq;
using ThemaG;
using Xunit;

public class MakeGridTests
{
    /// <summary>
    /// Each entry is {lon, lat}. Marks are placed in the given order, so controlMarks[0..n-1] match
    /// the arguments.
    /// </summary>
    static SyntheticMap Open(params double[][] lonLats)
    {
        SyntheticMap map = new SyntheticMap();
        MainForm form = Harness.Start();
        Assert.True(form.OpenScan(map.Write("rgb")));
        foreach (double[] ll in lonLats) { Point p = map.Pixel(ll[0], ll[1]); Harness.PlaceMark(form, p.X, p.Y, ll[0], ll[1]); }
        return map;
    }

    /// <summary>
    /// Euclidean pixel distance; for example, an offset of (3, 4) gives 5.
    /// </summary>
    static double Off(SyntheticMap map, MarkBox mk)
    {
        Point p = map.Pixel(mk.MarkLonLat.X, mk.MarkLonLat.Y);
        return Math.Sqrt(Math.Pow(p.X - mk.MarkUV.X, 2) + Math.Pow(p.Y - mk.MarkUV.Y, 2));
    }

    /// <summary>Four corner marks: Make Grid fills the 9 x 5 lattice (the printed marks) near their pixels with the default type; Search puts them on.</summary>
    [Fact]
    public void CornersFillLatticeThenSearch()
    {
        // These are lattice columns 0 and 8 and rows 0 and 4: -100 + 8 * 0.5 = -96 and 40 + 4 *
        // 0.5 = 42.
        SyntheticMap map = Open(new[] { -100.0, 40 }, new[] { -96.0, 40 }, new[] { -100.0, 42 }, new[] { -96.0, 42 });
        // Set after the corners are placed, so only the marks Make Grid adds are checked for this
        // type.
        Common.DefaultMarkType = MarkType.TopTee;
        Assert.True(Common.BtnMakeGrid.Enabled);
        Assert.Empty(Harness.Modal(() => Harness.Click(Common.mainForm, "BTN_MakeGrid_Click")));
        Assert.Equal(45, Common.controlMarks.Count);
        Assert.Equal(45, Common.markBoxGridView.Rows.Cast<System.Windows.Forms.DataGridViewRow>().Count(r => !r.IsNewRow));
        // k % 9 is the column and k / 9 is the row; for example, k = 10 gives (-99.5, 40.5).
        var lattice = Enumerable.Range(0, 45).Select(k => new Pointd(-100 + k % 9 * 0.5, 40 + k / 9 * 0.5));
        // Single also proves that no corner was added a second time.
        Assert.All(lattice, ll => Assert.Single(Common.controlMarks, mk => mk.MarkLonLat.X == ll.X && mk.MarkLonLat.Y == ll.Y));
        // The four placed marks keep the first slots, and the added marks follow them.
        var added = Common.controlMarks.Skip(4).ToList();
        Assert.All(added, mk => { Assert.Equal(MarkType.TopTee, mk.Type); Assert.InRange(Off(map, mk), 0, 5); });
        Harness.Click(Common.mainForm, "BTN_Search_Click");
        Assert.All(Common.controlMarks, mk => Assert.InRange(Off(map, mk), 0, 1));
    }

    /// <summary>Three corners and a mark inside: the missing corner is named and no mark is added.</summary>
    [Fact]
    public void MissingCornerNamedNoMarkAdded()
    {
        Open(new[] { -100.0, 40 }, new[] { -96.0, 40 }, new[] { -100.0, 42 }, new[] { -98.0, 41 });
        var texts = Harness.Modal(() => Harness.Click(Common.mainForm, "BTN_MakeGrid_Click"));
        Assert.Equal(new[] { "Make Grid: Missing top right\n" }, texts);
        Assert.Equal(4, Common.controlMarks.Count);
        Assert.Null(((MainForm)Common.mainForm).lsFit);
    }
}
