/*
 * Covers the single-mark workflow through the form's handlers: placing marks, guessing lon/lat for
 * a clicked mark, setting types, selecting by grid row, deleting by key, and parsing typed grid
 * cells. Every step runs inside Harness.Modal with Assert.Empty, so any message box fails the
 * test. The grid rows and Common.controlMarks are checked together, since each row stands for the
 * mark at the same index.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ThemaG;
using Xunit;

public class MarkTests
{
    static MainForm OpenRgb(SyntheticMap map)
    {
        MainForm form = Harness.Start();
        // Wrapping the open in Modal turns any message box shown while reading the scan into a
        // failure.
        Assert.Empty(Harness.Modal(() => Assert.True(form.OpenScan(map.Write("rgb")))));
        return form;
    }

    /// <summary>Two marks with lon/lat, a third clicked on the map gets its lon/lat guessed; a chosen type sticks; a grid row selects; Delete removes.</summary>
    [Fact]
    public void PlaceGuessTypeSelectAndDelete()
    {
        SyntheticMap map = new SyntheticMap();
        MainForm form = OpenRgb(map);
        DataGridView grid = Common.markBoxGridView;
        // c is the lattice point halfway between a and b, so its lon/lat can be predicted from the
        // two marks.
        Point a = map.Pixel(-100, 40), b = map.Pixel(-99, 41), c = map.Pixel(-99.5, 40.5);
        MarkBox m0 = null, m1 = null;
        Assert.Empty(Harness.Modal(() =>
        {
            m0 = Harness.PlaceMark(form, a.X, a.Y, -100, 40);
            m1 = Harness.PlaceMark(form, b.X, b.Y, -99, 41);
        }));

        // Assert.Same below checks that this exact image object is stored in the cell.
        Image image = new Bitmap(8, 8);
        DataGridViewImageCell cell = (DataGridViewImageCell)grid.Rows[1].Cells["Mark Type"];
        form.updateMarkerTypeCell(cell, image, "TopTee");
        Assert.Same(image, cell.Value);
        Assert.Equal("TopTee", cell.Tag);
        Assert.Equal(MarkType.TopTee, m1.Type);

        NavPanel nav = Common.navPanel;
        // Mirrors PlaceMark's screen mapping with the scan-to-thumbnail ratio taken as 5. No
        // lon/lat is typed, so the values asserted next must come from m0 and m1.
        Point screen = new Point((c.X - SyntheticMap.Width / 2) / 5 + nav.Width / 2, (c.Y - SyntheticMap.Height / 2) / 5 + nav.Height / 2);
        Assert.Empty(Harness.Modal(() => nav.addControlPointScreen(screen, "any")));
        MarkBox m2 = Common.controlMarks[2];
        Assert.Equal(-99.5, m2.MarkLonLat.X, 6);
        Assert.Equal(40.5, m2.MarkLonLat.Y, 6);
        // Start turns DMS on, so 40.5 is shown as 40 degrees 30 minutes.
        Assert.Equal("40 30 0.000", grid.Rows[2].Cells["Latitude"].Value);
        Assert.Equal(MarkType.TopTee, m1.Type);
        Assert.Same(m2, Common.workingBoxPanel.Controls[0]);

        // Column 1 of row 1: clicking any cell of a row makes that row's mark current.
        Assert.Empty(Harness.Modal(() => Harness.Call(form, "DGV_Marks_CellClick", grid, new DataGridViewCellEventArgs(1, 1))));
        Assert.Equal(1, Common.currentMarkerNum);
        Assert.Same(m1, Common.workingBoxPanel.Controls[0]);

        // Delete removes the current mark (index 1). Afterwards m2 shifts to index 1, and mark 0
        // becomes current.
        Assert.Empty(Harness.Modal(() => Harness.Call(nav, "ProcessCmdKey", new Message(), Keys.Delete)));
        Assert.Equal(new[] { m0, m2 }, Common.controlMarks);
        Assert.Equal(2, grid.RowCount);
        Assert.Equal(0, Common.currentMarkerNum);
        Assert.Same(m0, Common.workingBoxPanel.Controls[0]);

        // The Mark Type cell's popup shows its None box whole, and clicking it sets the type.
        Assert.Empty(Harness.Modal(() => Harness.Call(form, "DGV_Marks_CellClick", grid, new DataGridViewCellEventArgs(grid.Columns["Mark Type"].Index, 0))));
        // Single also proves that exactly one popup is open.
        MarkTypePanel popup = Application.OpenForms.OfType<MarkTypePanel>().Single();
        Control none = Harness.Find<Control>(popup, "buttonNone");
        Assert.True(popup.ClientRectangle.Contains(none.Bounds), none.Bounds + " outside " + popup.ClientRectangle);
        Harness.Call(popup, "button_Click", none, EventArgs.Empty);
        Assert.Equal(MarkType.None, m0.Type);
    }

    /// <summary>Typed DMS and decimal lon/lat are stored in degrees and re-shown in DMS; non-integer U is refused silently (edit cancelled, old value back), an integer U moves the mark.</summary>
    [Fact]
    public void GridEditsTakeDmsOrDecimalAndWholeNumberU()
    {
        SyntheticMap map = new SyntheticMap();
        MainForm form = OpenRgb(map);
        DataGridView grid = Common.markBoxGridView;
        Point a = map.Pixel(-100, 40);
        MarkBox mk = null;
        Assert.Empty(Harness.Modal(() =>
        {
            mk = Harness.PlaceMark(form, a.X, a.Y, -100, 40);
            Type(grid, "Latitude", "45 30 0");
            Type(grid, "Longitude", "-99.25");
            Type(grid, "U", "12.5");
        }));
        Assert.Equal(45.5, mk.MarkLonLat.Y, 9);
        Assert.Equal(-99.25, mk.MarkLonLat.X, 9);
        Assert.Equal("45 30 0.000", grid.Rows[0].Cells["Latitude"].Value);
        Assert.Equal("-99 15 0.000", grid.Rows[0].Cells["Longitude"].Value);
        // 12.5 was refused, so the mark keeps its pixel.
        Assert.Equal(a.X, mk.MarkUV.X);
        Assert.False(grid.IsCurrentCellInEditMode);
        // The cell shows the old value again, not the rejected text.
        Assert.Equal(a.X.ToString(), grid.Rows[0].Cells["U"].EditedFormattedValue);

        Assert.Empty(Harness.Modal(() => Type(grid, "U", (a.X + 30).ToString())));
        Assert.Equal(new Point(a.X + 30, a.Y), mk.MarkUV);
        Assert.Equal(mk.MarkUV, mk.CenterUV);
    }

    /// <summary>
    /// Simulates a user edit on row 0. BeginEdit(true) selects the cell's text, which is then
    /// replaced, and EndEdit raises the grid's validation and end-edit events as a commit would.
    /// </summary>
    static void Type(DataGridView grid, string column, string text)
    {
        grid.CurrentCell = grid.Rows[0].Cells[column];
        grid.BeginEdit(true);
        grid.EditingControl.Text = text;
        grid.EndEdit();
    }
}
