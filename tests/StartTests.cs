using ThemaG;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsAlbers102003()
    {
        MainForm form = new MainForm();
        Assert.Equal(1, Common.projectionLayout.ProjList[0].SRS.IsProjected());
        string proj4;
        Common.projectionLayout.ProjList[0].SRS.ExportToProj4(out proj4);
        Assert.StartsWith("+proj=aea +lat_0=37.5 +lon_0=-96 +lat_1=29.5 +lat_2=45.5", proj4);
    }
}
