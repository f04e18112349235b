using System;
using System.Drawing;
using ThemaG;
using Xunit;

public class SearchTests
{
    /// <summary>Search moves marks placed tens of pixels off onto the printed pluses, on RGB and 1-bit scans, and the grid shows the new U, V.</summary>
    [Fact]
    public void SearchFindsPrintedMarksOnRgbAndOneBitScans()
    {
        MainForm form = Harness.Start();
        SyntheticMap map = new SyntheticMap();
        double[,] lonLat = { { -100, 40 }, { -99, 41 }, { -97.5, 40.5 }, { -96, 42 }, { -98, 41.5 } };
        Size[] off = { new Size(25, -18), new Size(-30, 12), new Size(15, 28), new Size(-22, -25), new Size(35, 5) };
        foreach (string kind in new[] { "rgb", "bit1" })
        {
            Assert.Empty(Harness.Modal(() =>
            {
                Assert.True(form.OpenScan(map.Write(kind)));
                for (int i = 0; i < off.Length; i++)
                {
                    Point p = map.Pixel(lonLat[i, 0], lonLat[i, 1]) + off[i];
                    Harness.PlaceMark(form, p.X, p.Y, lonLat[i, 0], lonLat[i, 1]);
                }
                Harness.Click(form, "BTN_Search_Click");
            }));
            for (int i = 0; i < off.Length; i++)
            {
                Point p = map.Pixel(lonLat[i, 0], lonLat[i, 1]), uv = Common.controlMarks[i].MarkUV;
                Assert.True(Math.Abs(uv.X - p.X) <= 1 && Math.Abs(uv.Y - p.Y) <= 1, kind + " mark " + i + ": " + uv + " for " + p);
                Assert.Equal(uv.X, Common.markBoxGridView.Rows[i].Cells["U"].Value);
                Assert.Equal(uv.Y, Common.markBoxGridView.Rows[i].Cells["V"].Value);
            }
        }

        // A 60-pixel search window keeps the mark within 30 pixels of where it was placed, off
        // a printed plus 50 pixels away.
        Common.searchWindowSize = new Size(60, 60);
        Point plus = map.Pixel(-98, 41), start = plus + new Size(50, 0);
        Assert.Empty(Harness.Modal(() =>
        {
            Assert.True(form.OpenScan(map.Write("rgb")));
            Harness.PlaceMark(form, start.X, start.Y, -98, 41);
            Harness.Click(form, "BTN_Search_Click");
        }));
        Point moved = Common.controlMarks[0].MarkUV;
        Assert.True(Math.Abs(moved.X - start.X) <= 30 && Math.Abs(moved.Y - start.Y) <= 30, moved + " for " + start);
    }
}
