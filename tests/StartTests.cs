/*
 * Checks what Harness.Start leaves: an Albers equal-area first projection centred on -96 with
 * NAD83 shown, and the search, fit and grid buttons disabled before any scan opens.
 */
using System.IO;
using System.Windows.Forms;
using ThemaG;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsAlbers102003WithNAD83()
    {
        MainForm form = Harness.Start();
        MapProjection MP = Common.projectionLayout.ProjList[0];
        string proj4;
        MP.SRS.ExportToProj4(out proj4);
        Assert.Equal(1, MP.SRS.IsProjected());
        // Only the prefix is compared: the projection, its origin and its two standard parallels.
        Assert.StartsWith("+proj=aea +lat_0=37.5 +lon_0=-96 +lat_1=29.5 +lat_2=45.5", proj4);
        Assert.Equal("-96", Harness.Find<TextBox>(form, "TB_lon0").Text);
        Assert.Contains("NAD83", Harness.Find<ComboBox>(form, "CB_GeogCS").Text);
        Assert.False(Common.BtnSearch.Enabled || Common.BtnFit.Enabled || Common.BtnMakeGrid.Enabled);
        Assert.Same(Common.projLayoutPanel, Harness.Find<Panel>(form, "PNL_LayoutContainer"));
        Assert.True(File.Exists(GDALtools.GDAL_Translate));
    }
}
