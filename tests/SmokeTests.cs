using System.Drawing;
using ThemaG;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void OpenPlaceSearchFit()
    {
        MainForm form = Harness.Start();
        SyntheticMap map = new SyntheticMap();
        Assert.True(form.OpenScan(map.Write("rgb")));
        Point p = map.Pixel(-100, 40);
        MarkBox mk = Harness.PlaceMark(form, p.X + 7, p.Y - 9, -100, 40);
        Harness.Click(form, "BTN_Search_Click");
        Assert.Equal(p, mk.MarkUV);
        for (int i = 1; i < 4; i++) { Point q = map.Pixel(-100 + i, 40 + i * 0.5); Harness.PlaceMark(form, q.X, q.Y, -100 + i, 40 + i * 0.5); }
        var texts = Harness.Modal(() => Harness.Click(form, "BTN_Fit_Click"));
        Assert.Empty(texts);
        Assert.NotNull(form.lsFit);
    }
}
