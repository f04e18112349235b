/*
 * Loads a scan, keeps control marks that tie scan pixels to lon/lat, fits those marks under
 * candidate map projections, and hands the best fit to Make Grid and GeoTIFF export. The
 * constructor registers GDAL and stores this window's controls in the static Common class, which
 * the handlers then go through. Common.controlMarks and the grid are kept index-aligned, so mark i
 * is grid row i. Before acting, handlers pull edits from the grid into the marks with
 * UpdateMarksFromDataView, and afterwards they push values back with UpdateGridViewFromMarks.
 * FitMarks sets lsFit and fitProjection together; OpenScan and LoadMarks set lsFit to null, so the
 * next GeoTIFF export fits again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using OSGeo.GDAL;

namespace ThemaG
{
    /// <summary>
    /// The main window: map view, working box, marks grid with Search / Fit / Make Grid, the
    /// projection and preferences panels, and the File menu.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// The last fit, kept for Make Grid and Create GeoTIFF. Null until a fit succeeds.
        /// </summary>
        public LSFitImageToMap lsFit;
        /// <summary>
        /// The projection whose fit is held in lsFit. FitMarks assigns both together. MakeGrid maps
        /// lon/lat to XY with it and then to pixels with lsFit.xy2uv.
        /// </summary>
        public MapProjection fitProjection;

        /// <summary>
        /// Same value as MapProjection's blank (-999). FitMarks compares parameters to it with
        /// exact equality.
        /// </summary>
        private int eValue = -999;  // ProjectionLayout's "no value given"

        public MainForm()
        {
            InitializeComponent();
            // Exits with GDALtools' own message when no GDAL install is found.
            GDALtools.AddToPath();
            // Runs after AddToPath so that GDAL can be found when its drivers are registered.
            Gdal.AllRegister();

            // These references are stored before the panels below are built and before
            // alignComponents first runs.
            Common.mainForm = this;
            Common.BtnSearch = BTN_Search;
            Common.BtnFit = BTN_Fit;
            Common.BtnMakeGrid = BTN_MakeGrid;
            Common.SaveControlMarks = MNU_SaveControlMarks;
            Common.markBoxGridView = DGV_Marks;
            Common.workingBoxPanel = PNL_WorkingBox;
            Common.workingBoxPanelHolder = PNL_WorkingBoxHolder;
            Common.navPanelHolder = PNL_NavHolder;
            Common.panelBottomRight = PNL_BottomRight;

            // Both set their container panel in Common, to be shown here.
            new ProjectionLayout(this);
            // Neither object is kept here; each one is reached afterwards only through Common.
            new FRM_Preferences();
            PNL_Right.Controls.Add(Common.projLayoutPanel);
            Common.projLayoutPanel.Location = new Point(0, 0);
            PNL_Right.Controls.Add(Common.prefLayoutPanel);
            // The preferences panel is stacked under the projection panel, so it has to be placed
            // after that panel has its size.
            Common.prefLayoutPanel.Location = new Point(0, Common.projLayoutPanel.Bottom);
            // Runs after both panels are in PNL_Right.
            Common.prefForm.ReadPreferences();

            Resize += new EventHandler(Common.alignComponents);
            // Called once with null arguments to give the first layout before any Resize event.
            Common.alignComponents(null, null);
        }

        /// <summary>
        /// Shows the chosen mark type in the grid cell, keeps its name in the Tag for
        /// UpdateMarksFromDataView, and gives the mark of that row the type.
        /// </summary>
        public void updateMarkerTypeCell(DataGridViewImageCell cell, Image image, string name)
        {
            MarkType type;
            cell.Value = image;
            cell.Tag = name;
            // A cell whose RowIndex is -1 or beyond the mark list only shows the image and stores
            // the Tag. If the name is not a MarkType, or the mark already has that type, nothing
            // is redrawn.
            if (Enum.TryParse(name, out type) && cell.RowIndex >= 0 && cell.RowIndex < Common.controlMarks.Count
                && Common.controlMarks[cell.RowIndex].Type != type)
            {
                Common.controlMarks[cell.RowIndex].Type = type;
                Common.controlMarks[cell.RowIndex].DrawPointsOfInterest(true, false, false);
            }
        }

        #region Scan and marks

        private void MNU_OpenScan_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "TIFF scans (*.tif;*.tiff)|*.tif;*.tiff|All files (*.*)|*.*";
            if (dlg.ShowDialog() == DialogResult.OK) { OpenScan(dlg.FileName); }
        }

        /// <summary>
        /// Opens a scan and its thumbnail (a BMP beside it, made at 20% when missing) in a new
        /// NavPanel. On failure ImageFile's messages stand and no view is left.
        /// </summary>
        public bool OpenScan(string scanFile)
        {
            // The thumbnail sits beside the scan: "maps/a.tif" gives "maps/a.bmp".
            string thumbFile = Path.ChangeExtension(scanFile, ".bmp");
            if (!File.Exists(thumbFile))
            {
                // gdal_translate shrinks each side to 20%, so a 10000 x 8000 scan gives a 2000 x
                // 1600 BMP. The quotes keep paths that contain spaces intact. WaitForExit ensures
                // the process has exited before LoadImages reads the thumbnail.
                ProcessStartInfo psi = new ProcessStartInfo(GDALtools.GDAL_Translate,
                    "-of BMP -outsize 20% 20% \"" + scanFile + "\" \"" + thumbFile + "\"");
                psi.UseShellExecute = false;
                psi.CreateNoWindow = true;
                Process.Start(psi).WaitForExit();
            }
            // The old scan, its marks and the fit are dropped before the load is tried. A failed
            // load therefore leaves an empty view with Load Control Marks disabled.
            Common.imageFile.CloseFiles();
            Common.clearWorkingBoxPanel();
            Common.currentMarkerNum = -1;
            Common.deleteAllMarkBoxes();
            lsFit = null;
            PNL_NavHolder.Controls.Clear();
            MNU_LoadControlMarks.Enabled = false;
            if (Common.imageFile.LoadImages(scanFile, thumbFile) == null) { return false; }

            NavPanel nav = new NavPanel();
            nav.Size = PNL_NavHolder.ClientSize;
            nav.setNavImage(Common.imageFile.ThumbImage);
            PNL_NavHolder.Controls.Add(nav);
            nav.drawComponents();
            // Common.navPanel is set before alignComponents so that the new panel is included in
            // the layout.
            Common.navPanel = nav;
            Common.alignComponents(null, null);
            MNU_LoadControlMarks.Enabled = true;
            Text = "ThemaG - " + scanFile;
            return true;
        }

        /// <summary>
        /// Adds a mark at pixel UV as a placed mark is added: working box image, list, grid row.
        /// </summary>
        private void AddMark(Point UV, Pointd lonLat, MarkType type)
        {
            // The new mark gets its type before it is drawn, so its image shows the right type.
            MarkBox markBox = new MarkBox(UV);
            markBox.Type = type;
            markBox.MarkLonLat = lonLat;
            markBox.MarkUV = UV;
            markBox.DrawPointsOfInterest(true, false, false);
            Common.controlMarks.Add(markBox);
            // Adds an empty row so the grid stays index-aligned with controlMarks. Callers fill
            // the cells with UpdateGridViewFromMarks.
            DGV_Marks.Rows.Add();
        }

        /// <summary>
        /// The mark in the working box takes the keys: a click gives it the focus, and the arrows
        /// reach its KeyDown handler.
        /// </summary>
        private void PNL_WorkingBox_ControlAdded(object sender, ControlEventArgs e)
        {
            // Removing each handler before adding it keeps a control that is added again from
            // getting the handler twice. Removing a handler that was never attached does nothing.
            e.Control.MouseDown -= MarkBox_MouseDown;
            e.Control.MouseDown += MarkBox_MouseDown;
            e.Control.PreviewKeyDown -= MarkBox_PreviewKeyDown;
            e.Control.PreviewKeyDown += MarkBox_PreviewKeyDown;
        }

        private void MarkBox_MouseDown(object sender, MouseEventArgs e)
        {
            ((Control)sender).Focus();
        }

        private void MarkBox_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Arrow keys are normally used for focus navigation; marking them as input keys sends
            // them to the mark's KeyDown instead.
            e.IsInputKey = true;
        }

        private void DGV_Marks_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Skips the header row (-1) and any row past the mark list, such as the grid's new-row
            // line.
            if (e.RowIndex < 0 || e.RowIndex >= Common.controlMarks.Count) { return; }
            Common.currentMarkerNum = e.RowIndex;
            Common.clearWorkingBoxPanel();
            Common.assignWorkingBoxPanel(e.RowIndex, "marker");
            Common.checkMarkerVisibility();
            Common.updateDrawingViews();
            // Only a click on the "Mark Type" column opens the type picker. Any click on a row
            // first makes that row's mark the current one.
            if (DGV_Marks.Columns[e.ColumnIndex].Name == "Mark Type")
            {
                DataGridViewImageCell cell = (DataGridViewImageCell)DGV_Marks.Rows[e.RowIndex].Cells[e.ColumnIndex];
                Rectangle r = DGV_Marks.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                MarkTypePanel panel = new MarkTypePanel(this, cell);
                panel.FormBorderStyle = FormBorderStyle.None;
                panel.StartPosition = FormStartPosition.Manual;
                // The picker opens at the right edge of the clicked cell, converted to screen
                // coordinates. It is modeless and owned by this window.
                panel.Location = DGV_Marks.PointToScreen(new Point(r.Right, r.Top));
                panel.Show(this);
                panel.Activate();
            }
        }

        private void DGV_Marks_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Copies grid edits into the marks, then writes the marks back so that the grid shows
            // the stored values.
            Common.UpdateMarksFromDataView();
            Common.UpdateGridViewFromMarks();
            MarkBox mk = Common.controlMarks[e.RowIndex];
            // When an edited U or V moves the mark away from the centre of its image, the image is
            // fetched again around the new point.
            if (mk.MarkUV != mk.CenterUV)
            {
                mk.GetImage(mk.MarkUV);
            }
            Common.redrawWorkingBox();
            Common.updateDrawingViews();
        }

        /// <summary>
        /// U and V hold whole numbers: other text is refused and the cell keeps its value.
        /// </summary>
        private void DGV_Marks_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Stops the DataGridView from throwing. CancelEdit then restores the cell's earlier
            // value.
            e.ThrowException = false;
            DGV_Marks.CancelEdit();
        }

        private void MNU_SaveControlMarks_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Control marks (*.txt)|*.txt|All files (*.*)|*.*";
            if (dlg.ShowDialog() == DialogResult.OK) { SaveMarks(dlg.FileName); }
        }

        /// <summary>
        /// One line per mark: type, longitude, latitude (decimal degrees), U, V.
        /// </summary>
        public void SaveMarks(string fileName)
        {
            // Pulls pending grid edits first, so the file matches what the grid shows.
            Common.UpdateMarksFromDataView();
            using (StreamWriter sw = new StreamWriter(fileName))
            {
                foreach (MarkBox mk in Common.controlMarks)
                {
                    // The invariant culture keeps the decimal point a dot, and "R" writes doubles
                    // that LoadMarks reads back exactly. For example, a mark at lon -105.5, lat
                    // 40.25, pixel (1200, 3400) is written as its type followed by -105.5 40.25
                    // 1200 3400.
                    sw.WriteLine(String.Format(CultureInfo.InvariantCulture, "{0} {1:R} {2:R} {3} {4}",
                        mk.Type, mk.MarkLonLat.X, mk.MarkLonLat.Y, mk.MarkUV.X, mk.MarkUV.Y));
                }
            }
        }

        private void MNU_LoadControlMarks_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Control marks (*.txt)|*.txt|All files (*.*)|*.*";
            if (dlg.ShowDialog() == DialogResult.OK) { LoadMarks(dlg.FileName); }
        }

        /// <summary>
        /// Replaces the marks of the open scan with a saved file's. A line that can't be read is
        /// named and no mark changes.
        /// </summary>
        public bool LoadMarks(string fileName)
        {
            // Every line is checked before any state changes, so a bad file leaves the current
            // marks in place.
            string[] lines = File.ReadAllLines(fileName);
            List<string[]> parts = new List<string[]>();
            double d;
            int n;
            for (int i = 0; i < lines.Length; i++)
            {
                // Blank lines are skipped but still counted, so the message's line number matches
                // the file.
                if (lines[i].Trim().Length == 0) { continue; }
                // Runs of spaces and tabs count as one separator.
                string[] p = lines[i].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                // The type must exactly match a MarkType name, because IsDefined with a string
                // checks names only. The doubles use the invariant culture to match SaveMarks.
                if (p.Length != 5 || !Enum.IsDefined(typeof(MarkType), p[0])
                    || !Double.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out d)
                    || !Double.TryParse(p[2], NumberStyles.Float, CultureInfo.InvariantCulture, out d)
                    || !Int32.TryParse(p[3], out n) || !Int32.TryParse(p[4], out n))
                {
                    MessageBox.Show(String.Format("Can't read line {0} of {1}:\n{2}", i + 1, fileName, lines[i]), "Load Control Marks");
                    return false;
                }
                parts.Add(p);
            }

            // Reached only after every line has passed. A file with no mark lines clears all marks
            // and returns true.
            Common.clearWorkingBoxPanel();
            Common.currentMarkerNum = -1;
            Common.deleteAllMarkBoxes();
            lsFit = null;
            foreach (string[] p in parts)
            {
                // Parsing again cannot throw here because every part was checked above. Field 1 is
                // longitude and field 2 is latitude.
                AddMark(new Point(Int32.Parse(p[3]), Int32.Parse(p[4])),
                    new Pointd(Double.Parse(p[1], CultureInfo.InvariantCulture), Double.Parse(p[2], CultureInfo.InvariantCulture)),
                    (MarkType)Enum.Parse(typeof(MarkType), p[0]));
            }
            Common.UpdateGridViewFromMarks();
            Common.EnableButtons();
            Common.updateDrawingViews();
            return true;
        }

        #endregion

        #region Search, Fit, Make Grid

        private void BTN_Search_Click(object sender, EventArgs e)
        {
            // Grid edits are applied first, so each search starts from the values shown.
            Common.UpdateMarksFromDataView();
            foreach (MarkBox mk in Common.controlMarks)
            {
                mk.SearchForMark();
            }
            Common.UpdateGridViewFromMarks();
            Common.redrawWorkingBox();
            Common.updateDrawingViews();
        }

        private void BTN_Fit_Click(object sender, EventArgs e)
        {
            Common.UpdateMarksFromDataView();
            // Nothing is fitted unless every projection field is valid.
            if (!Common.projectionLayout.ValidateAllFields()) { return; }
            FitMarks();
        }

        private void BTN_Fit_EnabledChanged(object sender, EventArgs e)
        {
            // The GeoTIFF menu item follows the Fit button's enabled state.
            MNU_CreateGeoTIFF.Enabled = BTN_Fit.Enabled;
        }

        /// <summary>
        /// Fits the marks for each projection in ProjList and keeps the best. Blank parameters of
        /// best-fit candidates are calculated from the marks' lon/lat extent.
        /// </summary>
        private bool FitMarks()
        {
            // This is the shared list itself, so the MarkXY values set below change Common's
            // marks.
            List<MarkBox> marks = Common.controlMarks;
            List<FitResult> results = new List<FitResult>();
            LSFitImageToMap fit = new LSFitImageToMap();
            MapProjection best = null;
            double lonMin, latMin, lonMax, latMax, rmse, bestRmse = Double.PositiveInfinity;
            // The lon/lat extent is computed once and used to fill blanks for every candidate.
            Common.FindLonLatQuad(marks, out lonMin, out latMin, out lonMax, out latMax);

            bool nLon0, nLat0, nLat1, nLat2, nUtm, nScale;
            foreach (MapProjection MP in Common.projectionLayout.ProjList)
            {
                MP.ParmsNeeded(MP.Name, out nLon0, out nLat0, out nLat1, out nLat2, out nUtm, out nScale);
                // Blanks are filled only when a parameter the projection needs is still blank.
                // Parameters that were given keep their values.
                if ((nLon0 && MP.Lon0 == eValue) || (nLat0 && MP.Lat0 == eValue) || (nLat1 && MP.Lat1 == eValue)
                    || (nLat2 && MP.Lat2 == eValue) || (nUtm && MP.UTMzone == eValue))
                {
                    // Centre of the extent.
                    double lon0 = (lonMin + lonMax) / 2, lat0 = (latMin + latMax) / 2;
                    // For example, lon0 = -105 gives floor(75 / 6) = 12, so zone 13. lon0 = 180
                    // gives 60 % 60 = 0, so zone 1. A southern lat0 makes the zone negative.
                    int zone = (int)Math.Floor((lon0 + 180) / 6) % 60 + 1;
                    // Blank standard parallels go one sixth inside the latitude range: lat 30..60
                    // gives 35 and 55. SetXYSRS replaces them with fixed values for the three
                    // Albers variants. The scale is 1, and false easting and northing are 0.
                    MP.SetXYSRS(MP.Name,
                        MP.Lon0 == eValue ? lon0 : MP.Lon0,
                        MP.Lat0 == eValue ? lat0 : MP.Lat0,
                        MP.Lat1 == eValue ? latMin + (latMax - latMin) / 6 : MP.Lat1,
                        MP.Lat2 == eValue ? latMax - (latMax - latMin) / 6 : MP.Lat2,
                        MP.UTMzone == eValue ? (lat0 < 0 ? -zone : zone) : MP.UTMzone, 1, 0, 0);
                }
                // Each candidate overwrites MarkXY, so after the loop the marks hold the last
                // candidate's XY values.
                foreach (MarkBox mk in marks) { mk.MarkXY = MP.LLtoXY(mk.MarkLonLat); }
                rmse = fit.Fit(marks, -1);
                results.Add(new FitResult(rmse, MP.Name));
                // The strict < keeps the earlier candidate on a tie. An infinite RMSE never beats
                // the starting infinity, so if every candidate is infinite, best stays null.
                if (rmse < bestRmse) { bestRmse = rmse; best = MP; }
            }
            // The ascending sort only orders the list shown in TB_FitResults.
            results.Sort(delegate (FitResult a, FitResult b) { return a.rmse.CompareTo(b.rmse); });

            if (best == null)
            {
                lsFit = null;
                TB_FitResults.Text = "Fit failed: the marks can't be fitted (infinite RMSE).";
                MessageBox.Show(TB_FitResults.Text, "Fit");
                return false;
            }

            // The best one is fitted again so the marks' estimates belong to it, after the
            // leave-one-out fits when cross-validation errors are wanted.
            foreach (MarkBox mk in marks) { mk.MarkXY = best.LLtoXY(mk.MarkLonLat); }
            if (Common.wantCVErrors)
            {
                // Each pass leaves out mark j.
                for (int j = 0; j < marks.Count; j++) { fit.Fit(marks, j); }
            }
            // Fits again with all marks, so lsFit holds the full fit.
            fit.Fit(marks, -1);
            lsFit = fit;
            fitProjection = best;

            for (int i = 0; i < marks.Count; i++)
            {
                // The Error column shows the cross-validation error when cross-validation is
                // enabled in Common.wantCVErrors, and the plain pixel error otherwise.
                double err = Common.wantCVErrors ? marks[i].PixelErrorCV : marks[i].PixelError;
                DGV_Marks.Rows[i].Cells["Error"].Value = err.ToString("F1");
                // Thresholds are tested in ascending order, so the first one above the error picks
                // the colour. For example, with thresholds 1, 2 and 4, an error of 3.0 gets
                // threshold3Color.
                if (err < Common.threshold1) { DGV_Marks.Rows[i].DefaultCellStyle.BackColor = Common.threshold1Color; }
                else if (err < Common.threshold2) { DGV_Marks.Rows[i].DefaultCellStyle.BackColor = Common.threshold2Color; }
                else if (err < Common.threshold3) { DGV_Marks.Rows[i].DefaultCellStyle.BackColor = Common.threshold3Color; }
                else { DGV_Marks.Rows[i].DefaultCellStyle.BackColor = Common.threshold4Color; }
            }
            DGV_Marks.Invalidate();
            string text = String.Format("RMSE: {0:F2} pixels ({1})", bestRmse, best.Name);
            // Candidate RMSEs are listed only when there is more than one candidate.
            if (results.Count > 1)
            {
                foreach (FitResult r in results) { text += String.Format("\r\n{0:F2}  {1}", r.rmse, r.name); }
            }
            TB_FitResults.Text = text;
            // Rebuilds the working box so the current mark is shown with the new fit.
            if (Common.currentMarkerNum >= 0)
            {
                Common.clearWorkingBoxPanel();
                Common.assignWorkingBoxPanel(Common.currentMarkerNum, "marker");
            }
            return true;
        }

        private void BTN_MakeGrid_Click(object sender, EventArgs e)
        {
            MakeGrid();
        }

        /// <summary>
        /// With marks at the four corners of their lon/lat extent, fits and then adds a mark at
        /// each point of the MarkCols x MarkRows lattice that has none yet.
        /// </summary>
        public bool MakeGrid()
        {
            double lonMin, latMin, lonMax, latMax;
            string messages;
            Common.UpdateMarksFromDataView();
            if (!Common.projectionLayout.ValidateAllFields()) { return false; }
            // This overload fails with its own messages when the marks do not reach the four
            // corners.
            if (!Common.FindLonLatQuad(Common.controlMarks, out lonMin, out latMin, out lonMax, out latMax, out messages))
            {
                MessageBox.Show(messages, "Make Grid");
                return false;
            }
            // Fits first, so lsFit and fitProjection hold a fit of the current marks.
            if (!FitMarks()) { return false; }

            int cols = Common.projectionLayout.MarkCols, rows = Common.projectionLayout.MarkRows;
            // The count is fixed, so only the marks that existed before are checked. New lattice
            // points cannot collide with each other.
            int count = Common.controlMarks.Count;
            for (int i = 0; i < cols; i++)
            {
                for (int j = 0; j < rows; j++)
                {
                    // For example, lon -106..-104 with cols = 3 gives -106, -105 and -104; both
                    // end points fall on the extent's edges.
                    Pointd LL = new Pointd(lonMin + i * (lonMax - lonMin) / (cols - 1), latMin + j * (latMax - latMin) / (rows - 1));
                    bool exists = false;
                    for (int k = 0; k < count; k++)
                    {
                        MarkBox mk = Common.controlMarks[k];
                        // Points closer than 1e-7 degrees in both lon and lat count as the same
                        // point.
                        if (Math.Abs(mk.MarkLonLat.X - LL.X) < 1e-7 && Math.Abs(mk.MarkLonLat.Y - LL.Y) < 1e-7) { exists = true; }
                    }
                    if (!exists)
                    {
                        // Lon/lat goes to projected XY and then to pixels; each value is rounded
                        // to the nearest whole pixel.
                        Pointd UV = lsFit.xy2uv(fitProjection.LLtoXY(LL));
                        AddMark(new Point((int)Math.Round(UV.X), (int)Math.Round(UV.Y)), LL, Common.DefaultMarkType);
                    }
                }
            }
            Common.UpdateGridViewFromMarks();
            Common.EnableButtons();
            Common.updateDrawingViews();
            return true;
        }

        #endregion

        private void MNU_CreateGeoTIFF_Click(object sender, EventArgs e)
        {
            Common.UpdateMarksFromDataView();
            if (!Common.projectionLayout.ValidateAllFields()) { return; }
            // Fits only when no fit is held. An existing fit is reused as it stands.
            if (lsFit == null && !FitMarks()) { return; }
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "GeoTIFF (*.tif)|*.tif";
            if (dlg.ShowDialog() == DialogResult.OK) { CreateGeoTIFF(dlg.FileName); }
        }

        /// <summary>
        /// Shows Georef for the active region with the fitted projection; its OK writes the file.
        /// </summary>
        public DialogResult CreateGeoTIFF(string fileName)
        {
            Rectangle R = Common.activeRegion;
            // The active region is passed as left, right, top, bottom.
            return new Georef(fileName, fitProjection, Common.imageFile, lsFit, Common.controlMarks, R.Left, R.Right, R.Top, R.Bottom).ShowDialog();
        }

        private void MNU_Exit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
