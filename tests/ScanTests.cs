/*
 * Drives the main form through Harness to open scans written by SyntheticMap or GDAL, then checks
 * the shared Common state each open leaves: the thumbnail file, the NavPanel in its holder, the
 * active region and the marks. Each open runs inside Harness.Modal, whose returned texts must be
 * empty unless a refusal message is expected. The navigation and region tests send mouse events
 * straight to the panel's handlers by name. They then check the result against values traced
 * through the thumbnail, which is one fifth of the scan's size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OSGeo.GDAL;
using ThemaG;
using Xunit;

public class ScanTests
{
    static readonly string[] Kinds = { "rgb", "grey", "bit1" };

    /// <summary>Each kind opens as the menu opens it: thumbnail made beside it, shown in a new NavPanel; the previous scan's marks go.</summary>
    [Fact]
    public void OpenScanMakesThumbnailAndShowsMapForEachKind()
    {
        MainForm form = Harness.Start();
        SyntheticMap map = new SyntheticMap();
        // Scan pixel of the point marked at the end of each pass, so the next open has a mark to
        // clear.
        Point p = map.Pixel(-98, 41);
        NavPanel before = null;
        foreach (string kind in Kinds)
        {
            string scan = map.Write(kind), thumbFile = Path.ChangeExtension(scan, ".bmp");
            // Deleting the thumbnail first means the File.Exists check proves that this open wrote
            // it, not an earlier pass.
            File.Delete(thumbFile);
            Assert.Empty(Harness.Modal(() => Assert.True(form.OpenScan(scan))));
            Assert.True(File.Exists(thumbFile));
            Assert.Empty(Common.controlMarks);
            Assert.Equal(0, Common.markBoxGridView.RowCount);
            NavPanel nav = Common.navPanel;
            // before is null on the first pass, so from the second kind on this proves that each
            // open builds a new NavPanel.
            Assert.NotSame(before, nav);
            Assert.Equal(new Control[] { nav }, Common.navPanelHolder.Controls.Cast<Control>());
            Assert.Equal(Common.navPanelHolder.ClientSize, nav.Size);
            Assert.Equal(new Rectangle(0, 0, SyntheticMap.Width, SyntheticMap.Height), Common.activeRegion);

            Bitmap thumb = Common.imageFile.ThumbImage, shown = (Bitmap)nav.Controls.OfType<PictureBox>().Single().Image;
            Assert.Equal(SyntheticMap.Width / 5, thumb.Width);
            // Offsets that centre the thumbnail in the shown image: with the 560-pixel-wide
            // thumbnail and a 600-pixel-wide image, ox is 300 - 280 = 20.
            int ox = shown.Width / 2 - thumb.Width / 2, oy = shown.Height / 2 - thumb.Height / 2, wrong = 0, dark = 0;
            for (int x = 4; x < thumb.Width - 4; x++)
            {
                for (int y = 4; y < thumb.Height - 4; y++)
                {
                    Color c = thumb.GetPixel(x, y);
                    if (c.ToArgb() != shown.GetPixel(ox + x, oy + y).ToArgb()) { wrong++; }
                    if (c.GetBrightness() < 0.5) { dark++; }
                }
            }
            // A dark count between 200 and 5000 shows the thumbnail carries printed lines without
            // being mostly dark, so a blank or black image fails even when every pixel matches.
            Assert.True(wrong == 0 && dark > 200 && dark < 5000, kind + ": " + wrong + " differ, " + dark + " dark");
            // The mark left here gives the next kind's open a mark to clear, which the
            // controlMarks and grid checks then test.
            Assert.Empty(Harness.Modal(() => Harness.PlaceMark(form, p.X, p.Y, -98, 41)));
            before = nav;
        }
    }

    /// <summary>On a view that starts zoomed out, a double-click puts the clicked point of the map at the centre, one zoom step in.</summary>
    [Fact]
    public void DoubleClickCentresTheClickedPoint()
    {
        MainForm form = Harness.Start();
        // A view this narrow starts the 560 x 400 thumbnail at zoom 3.
        Common.navPanelHolder.Dock = DockStyle.None;
        Common.navPanelHolder.ClientSize = new Size(200, 140);
        SyntheticMap map = new SyntheticMap();
        Assert.Empty(Harness.Modal(() => Assert.True(form.OpenScan(map.Write("grey")))));
        NavPanel nav = Common.navPanel;
        Bitmap thumb = Common.imageFile.ThumbImage;
        Point mark = map.Pixel(-96.5, 41.5), c = new Point(thumb.Width / 2, thumb.Height / 2);
        // Screen point over the mark: its thumbnail offset from the centre is divided by zoom 3,
        // so an offset of 100 gives a click 33 pixels from the panel centre.
        Point click = new Point(nav.Width / 2 + (mark.X / 5 - c.X) / 3, nav.Height / 2 + (mark.Y / 5 - c.Y) / 3);
        // Maps the rounded click back to the thumbnail, so 33 becomes 99, not 100; the window
        // below is compared around this point rather than the mark.
        Point target = new Point(c.X + (click.X - nav.Width / 2) * 3, c.Y + (click.Y - nav.Height / 2) * 3);
        Control mouse = nav.Controls.Cast<Control>().Single(k => k.GetType().Name == "MouseTrackPanel");
        // Invokes the tracking panel's doubleClick handler by name with a left double-click at the
        // computed point.
        Harness.Call(mouse, "doubleClick", mouse, new MouseEventArgs(MouseButtons.Left, 2, click.X, click.Y, 0));

        // Now at zoom 1, the canvas centre shows the thumbnail around the clicked point.
        Bitmap shown = (Bitmap)nav.Controls.OfType<PictureBox>().Single().Image;
        int wrong = 0, dark = 0;
        // Compares a 41 by 41 window at the shown image's centre with the same window around
        // target in the thumbnail.
        for (int x = -20; x <= 20; x++)
        {
            for (int y = -20; y <= 20; y++)
            {
                Color t = thumb.GetPixel(target.X + x, target.Y + y);
                if (t.ToArgb() != shown.GetPixel(shown.Width / 2 + x, shown.Height / 2 + y).ToArgb()) { wrong++; }
                if (t.GetBrightness() < 0.5) { dark++; }
            }
        }
        // More than 5 dark pixels shows the window holds printed detail, so a match on blank paper
        // alone does not pass.
        Assert.True(wrong == 0 && dark > 5, wrong + " differ, " + dark + " dark");
    }

    /// <summary>A region drag that goes right of the press point and then back left of it ends at the press point.</summary>
    [Fact]
    public void RegionDragBackPastThePressEndsThere()
    {
        MainForm form = Harness.Start();
        Assert.Empty(Harness.Modal(() => Assert.True(form.OpenScan(new SyntheticMap().Write("grey")))));
        NavPanel nav = Common.navPanel;
        Control mouse = nav.Controls.OfType<MouseTrackPanel>().Single();
        // Region-definition mode is switched on through the zoom panel's button handler before any
        // mouse event arrives.
        Harness.Click(nav.Controls.OfType<ZoomControlsPanel>().Single(), "buttonRegionDefine_Click");
        Point press = new Point(nav.Width / 2, nav.Height / 2);
        Harness.Call(mouse, "mouseDown", mouse, new MouseEventArgs(MouseButtons.Left, 1, press.X, press.Y, 0));
        Harness.Call(mouse, "mouseMove", mouse, new MouseEventArgs(MouseButtons.Left, 0, press.X + 60, press.Y + 40, 0));
        Harness.Call(mouse, "mouseMove", mouse, new MouseEventArgs(MouseButtons.Left, 0, press.X - 30, press.Y - 20, 0));
        // Releasing 30 by 20 pixels up-left of the press must give a 30 x 20 screen rectangle, so
        // the earlier 60 by 40 excursion must not widen it; this is 150 x 100 in scan pixels.
        Harness.Call(mouse, "mouseUp", mouse, new MouseEventArgs(MouseButtons.Left, 1, press.X - 30, press.Y - 20, 0));
        // At zoom 1 a screen pixel is five scan pixels.
        Assert.Equal(new Size(150, 100), Common.activeRegion.Size);
    }

    /// <summary>A scan wider than 32767 pixels, its width a TIFF Short, with an ICC profile (a tag of undefined type) opens at its size.</summary>
    [Fact]
    public void WideScanWithIccProfileOpens()
    {
        MainForm form = Harness.Start();
        string path = Path.Combine(Harness.Dir, "wide.tif");
        Gdal.AllRegister();
        // One band of bytes, 33000 x 5, with a base64-encoded 65536-byte ICC profile; the empty
        // using block disposes the dataset at once so the file is written before OpenScan reads
        // it.
        using (Dataset ds = Gdal.GetDriverByName("GTiff").Create(path, 33000, 5, 1, DataType.GDT_Byte,
            new[] { "PHOTOMETRIC=MINISBLACK", "SOURCE_ICC_PROFILE=" + Convert.ToBase64String(new byte[65536]) })) { }
        Assert.Empty(Harness.Modal(() => Assert.True(form.OpenScan(path))));
        Assert.Equal(33000, Common.imageFile.ScanWidth);
        Assert.Equal(5, Common.imageFile.ScanHeight);
    }

    /// <summary>A compressed TIFF gives ImageFile's message, and the previous view and marks are gone.</summary>
    [Fact]
    public void CompressedScanIsRefusedAndLeavesNoView()
    {
        MainForm form = Harness.Start();
        SyntheticMap map = new SyntheticMap();
        Point p = map.Pixel(-98, 41);
        // An RGB scan with one mark gives the refused open a view and marks to take away.
        Assert.Empty(Harness.Modal(() =>
        {
            Assert.True(form.OpenScan(map.Write("rgb")));
            Harness.PlaceMark(form, p.X, p.Y, -98, 41);
        }));
        // opened starts true, so the False check proves that OpenScan ran and returned false.
        bool opened = true;
        List<string> texts = Harness.Modal(() => opened = form.OpenScan(map.Write("lzw")));
        Assert.False(opened);
        Assert.Contains(texts, t => t.EndsWith("Can only process uncompressed tif files"));
        Assert.Empty(Common.navPanelHolder.Controls);
        Assert.Empty(Common.controlMarks);
    }

    /// <summary>ExtractScanSwath (Georef's reader) gives the pixels ExtractScanRectangle gives, for every kind.</summary>
    [Fact]
    public void ScanSwathMatchesScanRectangleForEachKind()
    {
        MainForm form = Harness.Start();
        SyntheticMap map = new SyntheticMap();
        // A 50-row band starting 25 rows above the marked point's row, so it crosses printed
        // content.
        int top = map.Pixel(-98, 41).Y - 25, height = 50;
        foreach (string kind in Kinds)
        {
            ImageFile img = null;
            BmpPixel[,] swath = null;
            Bitmap rect = null;
            Assert.Empty(Harness.Modal(() =>
            {
                Assert.True(form.OpenScan(map.Write(kind)));
                img = Common.imageFile;
                // The same band is read both ways: as BmpPixel rows indexed [y, x] and as a
                // full-width Bitmap.
                swath = img.ExtractScanSwath(top, height);
                rect = img.ExtractScanRectangle(new Rectangle(0, top, img.ScanWidth, height));
            }));
            int wrong = 0, dark = 0;
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < img.ScanWidth; x++)
                {
                    Color c = rect.GetPixel(x, y);
                    BmpPixel s = swath[y, x];
                    // Any channel mismatch counts as wrong; red 0 in the swath counts as dark, and
                    // more than 100 dark pixels shows the band is not blank.
                    if (c.R != s.red || c.G != s.green || c.B != s.blue) { wrong++; }
                    if (s.red == 0) { dark++; }
                }
            }
            Assert.True(wrong == 0 && dark > 100, kind + ": " + wrong + " differ, " + dark + " dark");
        }
    }
}
