/*
 * Checks the Preferences panel's Apply. Apply sets the panel's controls, which are found by name
 * under the main form, and then calls the handler on Common.prefForm. The settings go to
 * Common.preferencesXMLFile in the scratch folder, and a later Start reads them back. Each test
 * deletes that file in finally, because the next Start would otherwise read it. Threshold values
 * that Start does not reset are also put back.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ThemaG;
using Xunit;

public class PreferencesTests
{
    static void Apply(MainForm form, int box, bool dms, string markType)
    {
        Harness.Find<NumericUpDown>(form, "NUD_BoxSize").Value = box;
        Harness.Find<CheckBox>(form, "CKB_DMS").Checked = dms;
        Harness.Find<ComboBox>(form, "CB_MarkType").SelectedItem = markType;
        Harness.Click(Common.prefForm, "BTN_Apply_Click");
    }

    /// <summary>Applied preferences are saved and come back at the next start, in Common and the panel.</summary>
    [Fact]
    public void ApplySavesAndNextStartReadsBack()
    {
        MainForm form = Harness.Start();
        try
        {
            // NumericUpDown.Value is decimal, hence the m suffix.
            Harness.Find<NumericUpDown>(form, "NUD_Threshold1").Value = 2.5m;
            Harness.Find<CheckBox>(form, "CKB_CVErrors").Checked = true;
            Harness.Find<Button>(form, "BTN_Threshold4Color").BackColor = Color.Blue;
            Apply(form, 300, false, "TopTee");
            Assert.True(File.Exists(Common.preferencesXMLFile));

            // Start disposes the forms and resets Common but keeps the same preferences file path,
            // so these values can only come from the file.
            form = Harness.Start();
            Assert.Equal(new Size(300, 300), Common.thumbWindowSize);
            Assert.False(Common.wantDMS);
            Assert.True(Common.wantCVErrors);
            Assert.Equal(MarkType.TopTee, Common.DefaultMarkType);
            Assert.Equal(2.5, Common.threshold1);
            Assert.Equal(Color.Blue.ToArgb(), Common.threshold4Color.ToArgb());
            Assert.Equal(300, Harness.Find<NumericUpDown>(form, "NUD_BoxSize").Value);
            Assert.False(Harness.Find<CheckBox>(form, "CKB_DMS").Checked);
            Assert.Equal("TopTee", Harness.Find<ComboBox>(form, "CB_MarkType").Text);
            Assert.Equal(new Size(300, 300), Common.workingBoxPanel.Size);
            // With DMS off, degrees are shown as plain decimals.
            Assert.Equal("-96.5", DMSDD.ToDisplayString(-96.5));
        }
        finally
        {
            File.Delete(Common.preferencesXMLFile);
            // Start does not reset these two fields, so they are set back for later tests.
            Common.threshold1 = 2;
            Common.threshold4Color = Color.FromArgb(255, 0, 0);
        }
    }

    /// <summary>Apply with a scan open resizes the working box and the placed mark, and re-shows the grid.</summary>
    [Fact]
    public void ApplyResizesOpenMarks()
    {
        MainForm form = Harness.Start();
        try
        {
            Assert.True(form.OpenScan(new SyntheticMap().Write("grey")));
            // An arbitrary pixel off the lattice is enough, since only sizes and the display
            // format are checked.
            MarkBox mk = Harness.PlaceMark(form, 1000, 800, -99.5, 40.25);
            Apply(form, 300, false, "Plus");
            Assert.Equal(new Size(300, 300), Common.workingBoxPanel.Size);
            Assert.Equal(new Size(300, 300), mk.Size);
            Assert.Equal(new Size(300, 300), mk.Image.Size);
            // The row is re-shown in decimal after DMS was switched off.
            Assert.Equal("-99.5", Common.markBoxGridView.Rows[0].Cells["Longitude"].Value);
        }
        finally { File.Delete(Common.preferencesXMLFile); }
    }
}
