/*
 * Shared static state and helpers for a control-mark editor: the list of MarkBox marks, the grid
 * view that mirrors them, the panels and buttons they drive, display preferences, and the embedded
 * mark-type images. Two sync methods copy values between grid rows and marks in opposite
 * directions, matching row n to controlMarks[n], so deletes remove a mark and its row together to
 * keep that pairing. FindLonLatQuad tests whether the marks include all four corners of their own
 * lon/lat bounding box. The UI fields are assigned from outside and must be set before the update,
 * delete and layout methods run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

namespace ThemaG
{
    /// <summary>
    /// The grid's "Mark Type" cell carries one of these names as a string tag, and
    /// UpdateMarksFromDataView maps it back to a value by substring match.
    /// </summary>
    public enum MarkType { Plus , TopTee, BotTee, LeftTee, RightTee, TopLeftCorn, BotLeftCorn, TopRightCorn, BotRightCorn, None };

    /// <summary>
    /// Static holder of state shared across the forms; every member is static, so all callers see
    /// the same marks, grid and settings.
    /// </summary>
    class Common
    {   
        /// <summary>
        /// applyPreferences redraws the navigation view only when ScanWidth is nonzero.
        /// </summary>
        public static ImageFile imageFile = new ImageFile();
        /// <summary>
        /// Kept index-aligned with markBoxGridView rows: controlMarks[n] is shown in row n, and
        /// both sync methods and the delete methods rely on that.
        /// </summary>
        public static List<MarkBox> controlMarks = new List<MarkBox>();
        public static Rectangle activeRegion;


        /// <summary>
        /// Overwritten with crosshairColor whenever applyPreferences runs.
        /// </summary>
        public static Color markBoxColor = Color.Red;
        public static int markBoxBorderWidth = 2;
        public static String[] dataGridLabels = new String[0];
        /// <summary>
        /// Index into controlMarks of the selected mark, or -1 when none is selected;
        /// deleteCurrentMarkBox does nothing while it is -1.
        /// </summary>
        public static int currentMarkerNum = -1;
        /// <summary>
        /// Passed with thumbWindowSize to each MarkBox.updateSize in applyPreferences.
        /// </summary>
        public static Size searchWindowSize = new Size(200, 200);
        /// <summary>
        /// alignComponents also sizes workingBoxPanel to this before centring it.
        /// </summary>
        public static Size thumbWindowSize = new Size(240, 240);
        /// <summary>
        /// Holds the selected MarkBox control; assignWorkingBoxPanel adds it and
        /// clearWorkingBoxPanel removes all children.
        /// </summary>
        public static Panel workingBoxPanel;
        public static Panel workingBoxPanelHolder;
        public static NavPanel navPanel;
        public static Panel navPanelHolder;
        public static Panel panelBottomRight;
        public static Button BtnMakeGrid;
        public static Button BtnFit;
        public static Button BtnSearch;
        public static ToolStripMenuItem SaveControlMarks;
        public static DataGridView markBoxGridView;
        public static double threshold1 = 2;
        public static double threshold2 = 3;
        public static double threshold3 = 4;
        public static MainForm mainForm;
        public static Color crosshairColor = Color.Green;
        public static Color predictionColor = Color.Red;
        public static Color threshold1Color = Color.FromArgb(255, 255, 255);
        public static Color threshold2Color = Color.FromArgb(180, 180, 180);
        public static Color threshold3Color = Color.FromArgb(255, 255, 0);
        public static Color threshold4Color = Color.FromArgb(255, 0, 0);
        public static string preferencesXMLFile = "preferences.xml";
        public static Panel projLayoutPanel;
        public static Panel prefLayoutPanel;
        public static DataGridViewComboBoxColumn markBoxComboBox;
        public static ProjectionLayout projectionLayout;
        public static FRM_Preferences prefForm;
        /// <summary>
        /// Chooses which DrawPointsOfInterest flag set assignWorkingBoxPanel uses.
        /// </summary>
        public static bool wantCVErrors = false;
        public static bool wantDMS = true;
        /// <summary>
        /// Not initialised here, so it starts as the enum's zero value, MarkType.Plus.
        /// </summary>
        public static MarkType DefaultMarkType;

        /// <summary>
        /// The mark-type images are loaded from embedded resources named under ThemaG.Graphics.
        /// Each type has a plain image and a highlighted "Lit" one. Each read gives a new stream,
        /// since an Image keeps reading the stream it was made from.
        /// </summary>
        public static Assembly thisExe = Assembly.GetExecutingAssembly();
        /// <summary>
        /// GetManifestResourceStream returns null when no resource with the given name is embedded,
        /// so a misspelt or missing resource name gives a null stream.
        /// </summary>
        public static System.IO.Stream streamPlus { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.Plus.gif"); } }
        public static System.IO.Stream streamPlusLit { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.PlusLit.gif"); } }
        public static System.IO.Stream streamTopTee { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.TopTee.gif"); } }
        public static System.IO.Stream streamTopTeeLit { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.TopTeeLit.gif"); } }
        public static System.IO.Stream streamBotTee { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.BotTee.gif"); } }
        public static System.IO.Stream streamBotTeeLit { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.BotTeeLit.gif"); } }
        public static System.IO.Stream streamLeftTee { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.LeftTee.gif"); } }
        public static System.IO.Stream streamLeftTeeLit { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.LeftTeeLit.gif"); } }
        public static System.IO.Stream streamRightTee { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.RightTee.gif"); } }
        public static System.IO.Stream streamRightTeeLit { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.RightTeeLit.gif"); } }
        public static System.IO.Stream streamTopLeftCorn { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.TopLeftCorn.gif"); } }
        public static System.IO.Stream streamTopLeftCornLit { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.TopLeftCornLit.gif"); } }
        public static System.IO.Stream streamBotLeftCorn { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.BotLeftCorn.gif"); } }
        public static System.IO.Stream streamBotLeftCornLit { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.BotLeftCornLit.gif"); } }
        public static System.IO.Stream streamTopRightCorn { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.TopRightCorn.gif"); } }
        public static System.IO.Stream streamTopRightCornLit { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.TopRightCornLit.gif"); } }
        public static System.IO.Stream streamBotRightCorn { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.BotRightCorn.gif"); } }
        public static System.IO.Stream streamBotRightCornLit { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.BotRightCornLit.gif"); } }
        public static System.IO.Stream streamNone { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.None.gif"); } }
        public static System.IO.Stream streamNoneLit { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.NoneLit.gif"); } }


        /// <summary>
        /// Copies every grid row into the mark at the same index. The loop runs to
        /// controlMarks.Count and indexes Rows[n] directly, so the grid needs at least as many rows
        /// as there are marks.
        /// </summary>
        public static void UpdateMarksFromDataView()
        {
            int n;
            string strMarkType;

            {
                string forLatitude;
                string forLongitude;
                int forU;
                int forV;

                // Save and Search need at least one mark and Fit needs at least four; with 3
                // marks, Save and Search are enabled and Fit is disabled.
                if (controlMarks.Count < 1) SaveControlMarks.Enabled = false; else SaveControlMarks.Enabled = true;
                if (controlMarks.Count < 1) BtnSearch.Enabled = false; else BtnSearch.Enabled = true;
                if (controlMarks.Count < 4) BtnFit.Enabled = false; else BtnFit.Enabled = true;

                for (n = 0; n < controlMarks.Count; n++)
                {
    
                    // An empty latitude or longitude cell is read as "0.0" and so becomes 0
                    // degrees after DMSDD.ToDD.
                    if (markBoxGridView.Rows[n].Cells["Latitude"].Value != null)
                    {
                        forLatitude = markBoxGridView.Rows[n].Cells["Latitude"].Value.ToString();
                    }
                    else
                    {
                        forLatitude = "0.0";
                    }

                    if (markBoxGridView.Rows[n].Cells["Longitude"].Value != null)
                    {
                        forLongitude = markBoxGridView.Rows[n].Cells["Longitude"].Value.ToString();
                    }
                    else
                    {
                        forLongitude = "0.0";
                    }

                    
                    // X holds longitude and Y latitude; FindLonLatQuad and UpdateGridViewFromMarks
                    // read them in that order.
                    controlMarks[n].MarkLonLat = new Pointd(DMSDD.ToDD(forLongitude),DMSDD.ToDD(forLatitude));
                    
                    if (markBoxGridView.Rows[n].Cells["U"].Value != null)
                    {
                       // Convert.ToInt32 on a string throws FormatException for text that is not a
                       // whole number, such as "12.5"; an empty cell instead gives 0.
                       forU = Convert.ToInt32(markBoxGridView.Rows[n].Cells["U"].Value.ToString());
                    }
                    else
                    {
                       forU = 0;
                    }

                    if (markBoxGridView.Rows[n].Cells["V"].Value != null)
                    {
                        forV = Convert.ToInt32(markBoxGridView.Rows[n].Cells["V"].Value.ToString());
                    }
                    else
                    {
                        forV = 0;
                    }

                    controlMarks[n].MarkUV = new System.Drawing.Point(forU,forV);
                    
                    //Update control mark type
                    DataGridViewImageCell cell = (DataGridViewImageCell)markBoxGridView.Rows[n].Cells["Mark Type"]; 
                    // The type is read from the cell's Tag, not from the image it shows.
                    strMarkType = (string)cell.Tag;

                    if (strMarkType != null)
                    {
                        // Matching uses Contains, so the tag only has to include a type name: a
                        // tag such as "TopRightCornn" still maps to TopRightCorn. Any tag
                        // containing "Plus" becomes Plus because it is tested first. A null tag,
                        // or one matching no name, leaves the mark's Type unchanged.
                        if (strMarkType.Contains("Plus"))
                        { controlMarks[n].Type = MarkType.Plus; }
                        else if (strMarkType.Contains("BotLeftCorn"))
                        { controlMarks[n].Type = MarkType.BotLeftCorn; }
                        else if (strMarkType.Contains("TopLeftCorn"))
                        { controlMarks[n].Type = MarkType.TopLeftCorn; }
                        else if (strMarkType.Contains("BotRightCorn"))
                        { controlMarks[n].Type = MarkType.BotRightCorn; }
                        else if (strMarkType.Contains("TopRightCorn"))
                        { controlMarks[n].Type = MarkType.TopRightCorn; }
                        else if (strMarkType.Contains("LeftTee"))
                        { controlMarks[n].Type = MarkType.LeftTee; }
                        else if (strMarkType.Contains("RightTee"))
                        { controlMarks[n].Type = MarkType.RightTee; }
                        else if (strMarkType.Contains("BotTee"))
                        { controlMarks[n].Type = MarkType.BotTee; }
                        else if (strMarkType.Contains("TopTee"))
                        { controlMarks[n].Type = MarkType.TopTee; }
                        else if (strMarkType.Contains("None"))
                        { controlMarks[n].Type = MarkType.None; }
                    }
                }
            }
        }



        /// <summary>
        /// Writes each mark's position, type and U/V into its grid row. Marks with no matching row
        /// (n &gt;= RowCount) are skipped rather than adding rows.
        /// </summary>
        public static void UpdateGridViewFromMarks()
        {
            int n;
            if (controlMarks.Count < 1) SaveControlMarks.Enabled = false; else SaveControlMarks.Enabled = true;
            if (controlMarks.Count < 1) BtnSearch.Enabled = false; else BtnSearch.Enabled = true;
            if (controlMarks.Count < 4) BtnFit.Enabled = false; else BtnFit.Enabled = true;

            {
                string forLatitude;
                string forLongitude;

                for (n = 0; n < controlMarks.Count; n++)
                {
                    // Guards the row index so a grid with fewer rows than marks does not throw.
                    if (n < markBoxGridView.RowCount)
                    {
                        // Latitude comes from Y and longitude from X, formatted for display by
                        // DMSDD.ToDisplayString.
                        forLatitude = DMSDD.ToDisplayString(controlMarks[n].MarkLonLat.Y);
                        forLongitude = DMSDD.ToDisplayString(controlMarks[n].MarkLonLat.X);
                       
                        markBoxGridView.Rows[n].Cells["Latitude"].Value = forLatitude;
                        markBoxGridView.Rows[n].Cells["Longitude"].Value = forLongitude;


                        DataGridViewImageCell cell = (DataGridViewImageCell)markBoxGridView.Rows[n].Cells["Mark Type"];
                        // Each type shows its highlighted "Lit" image, made from a fresh stream,
                        // together with a type-name string. UpdateMarksFromDataView later reads
                        // the cell's Tag and matches it by substring. A type not listed leaves the
                        // cell untouched.
                        if (controlMarks[n].Type == MarkType.Plus)
                        { mainForm.updateMarkerTypeCell(cell, System.Drawing.Image.FromStream(Common.streamPlusLit), "Plus"); }
                        else if (controlMarks[n].Type == MarkType.BotLeftCorn)
                        { mainForm.updateMarkerTypeCell(cell, System.Drawing.Image.FromStream(Common.streamBotLeftCornLit), "BotLeftCorn"); }
                        else if (controlMarks[n].Type == MarkType.TopLeftCorn)
                        { mainForm.updateMarkerTypeCell(cell, System.Drawing.Image.FromStream(Common.streamTopLeftCornLit), "TopLeftCorn"); }
                        else if (controlMarks[n].Type == MarkType.BotRightCorn)
                        { mainForm.updateMarkerTypeCell(cell, System.Drawing.Image.FromStream(Common.streamBotRightCornLit), "BotRightCorn"); }
                        else if (controlMarks[n].Type == MarkType.TopRightCorn)
                        { mainForm.updateMarkerTypeCell(cell, System.Drawing.Image.FromStream(Common.streamTopRightCornLit), "TopRightCornn"); }
                        else if (controlMarks[n].Type == MarkType.LeftTee)
                        { mainForm.updateMarkerTypeCell(cell, System.Drawing.Image.FromStream(Common.streamLeftTeeLit), "LeftTee"); }
                        else if (controlMarks[n].Type == MarkType.RightTee)
                        { mainForm.updateMarkerTypeCell(cell,  System.Drawing.Image.FromStream(Common.streamRightTeeLit), "RightTee"); }
                        else if (controlMarks[n].Type == MarkType.BotTee)
                        { mainForm.updateMarkerTypeCell(cell, System.Drawing.Image.FromStream(Common.streamBotTeeLit), "BotTee"); }
                        else if (controlMarks[n].Type == MarkType.TopTee)
                        { mainForm.updateMarkerTypeCell(cell, System.Drawing.Image.FromStream(Common.streamTopTeeLit), "TopTee"); }
                        else if (controlMarks[n].Type == MarkType.None)
                        { mainForm.updateMarkerTypeCell(cell, System.Drawing.Image.FromStream(Common.streamNoneLit), "None"); }

                        // U and V are copied from the mark's pixel position MarkUV.
                        markBoxGridView.Rows[n].Cells["U"].Value = controlMarks[n].MarkUV.X;
                        markBoxGridView.Rows[n].Cells["V"].Value = controlMarks[n].MarkUV.Y;
                    }
                }
            }

        }

        /// <summary>
        /// Rounds a value in degrees to the nearest multiple of RoundLonLatMinutes minutes; a step
        /// of zero or less returns it unchanged. Math.IEEERemainder gives a remainder taken from
        /// the nearest multiple, which can be negative, so S - R rounds to nearest rather than
        /// down. Example with a step of 5 minutes (300 s): Z = 10.26 gives S = 36936 and R = 36, so
        /// the result is 36900 / 3600 = 10.25. Z = 10.3 gives S = 37080 and R = -120, so the result
        /// is 10.333… The sign is restored with Math.Sign, and 0 stays 0.
        /// </summary>
        public static double RoundToMinutes(double Z)

        {
            double D;
            double S;
            double R;
            D = projectionLayout.RoundLonLatMinutes;
            if (D <= 0) { return Z; }
            S = Math.Abs(Z) * 3600;
            R = Math.IEEERemainder(S, D * 60);
            return Math.Sign(Z) * (S - R) / 3600;
        }
        /// <summary>
        /// Rounds longitude (X) and latitude (Y) independently.
        /// </summary>
        public static Pointd RoundToMinutes(Pointd P)
        {
            return new Pointd(RoundToMinutes(P.X) , RoundToMinutes(P.Y));
        }


        /// <summary>
        /// Convenience overload that discards the bounds and the messages.
        /// </summary>
        public static bool FindLonLatQuad(List<MarkBox> mBox)
        {
            double lonMin;
            double latMin;
            double lonMax;
            double latMax;
            return Common.FindLonLatQuad(mBox, out lonMin, out latMin, out lonMax, out latMax);
        }
        /// <summary>
        /// Discards the text listing missing corners.
        /// </summary>
        public static bool FindLonLatQuad(List<MarkBox> mBox, out double lonMin, out double latMin, out double lonMax, out double latMax)
        {
            string messages;
            return Common.FindLonLatQuad(mBox, out lonMin, out latMin, out lonMax, out latMax, out messages);
        }
        /// <summary>
        /// Builds one newline-terminated line per missing corner. With fewer than four marks no
        /// corner is ever found, so all four lines appear and the result is false.
        /// </summary>
        public static bool FindLonLatQuad(List<MarkBox> mBox, out double lonMin, out double latMin, out double lonMax, out double latMax, out string messages)
        {
            bool topLeft;
            bool topRight;
            bool botLeft;
            bool botRight;
            bool flag = Common.FindLonLatQuad(mBox, out lonMin, out latMin, out lonMax, out latMax, out topLeft, out topRight, out botLeft, out botRight);
            messages = "";
            if (!topLeft)
            {
                messages = messages + "Missing top left\n";
            }
            if (!topRight)
            {
                messages = messages + "Missing top right\n";
            }
            if (!botLeft)
            {
                messages = messages + "Missing bottom left\n";
            }
            if (!botRight)
            {
                messages = messages + "Missing bottom right\n";
            }
            return flag;
        }
        /// <summary>
        /// First finds the bounding box of all marks, then looks for marks lying exactly on each
        /// corner. Example: marks at (10,50), (12,50), (10,48) and (12,48) give all four flags
        /// true. Adding a fifth mark at (11,51) raises latMax to 51, so both top flags become
        /// false.
        /// </summary>
        private static bool FindLonLatQuad(List<MarkBox> mBox, out double lonMin, out double latMin, out double lonMax, out double latMax, out bool topLeft, out bool topRight, out bool botLeft, out bool botRight)
        {
            topLeft = topRight = botLeft = botRight = false;

            // Start values are outside any lon/lat range so the first mark replaces them. With an
            // empty list they stay as they are and every flag stays false.
            lonMin = latMin = 1E10;
            lonMax = latMax = -1E10;
            
            //Find the extent (rectangle that bounds the marker set)
            for (int i = 0; i < mBox.Count; i++)
            {
                lonMin = Math.Min(lonMin, mBox[i].MarkLonLat.X); // lon
                lonMax = Math.Max(lonMax, mBox[i].MarkLonLat.X); // lon
                latMin = Math.Min(latMin, mBox[i].MarkLonLat.Y); //lat 
                latMax = Math.Max(latMax, mBox[i].MarkLonLat.Y); //lat
            }

            // The corner search only runs when there are at least four marks. It uses exact double
            // equality, so a corner mark must carry the extreme values themselves.
            for (int i = 0; i < mBox.Count && mBox.Count >= 4; i++)
            {
                if (mBox[i].MarkLonLat.X == lonMin && mBox[i].MarkLonLat.Y == latMax) { topLeft = true; }
                if (mBox[i].MarkLonLat.X == lonMax && mBox[i].MarkLonLat.Y == latMax) { topRight = true; }
                if (mBox[i].MarkLonLat.X == lonMin && mBox[i].MarkLonLat.Y == latMin) { botLeft = true; }
                if (mBox[i].MarkLonLat.X == lonMax && mBox[i].MarkLonLat.Y == latMin) { botRight = true; }
            }

            if (topLeft && topRight && botLeft && botRight)
                return true;
            else
                return false;

        }

        /// <summary>
        /// Removes index 0 repeatedly, using a count taken before the loop, because each removal
        /// shifts the remaining controls down. Controls.RemoveAt only detaches a control and does
        /// not dispose it, so the MarkBox objects stay usable.
        /// </summary>
        public static void clearWorkingBoxPanel()
        {
            if (workingBoxPanel.HasChildren)
            {
                int panelControls = workingBoxPanel.Controls.Count;
                for (int i = 0; i < panelControls; i++)
                {
                    workingBoxPanel.Controls.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Does nothing when no mark is selected (currentMarkerNum &lt; 0).
        /// </summary>
        public static void redrawWorkingBox()
        {
            if (Common.currentMarkerNum >= 0)
            {
                Common.controlMarks[currentMarkerNum].DrawPointsOfInterest(true, false, false);
            }
        }

        /// <summary>
        /// Draws the chosen mark with one of two flag sets, depending on wantCVErrors, then adds it
        /// to workingBoxPanel. deleteCurrentMarkBox clears the panel before calling this.
        /// </summary>
        public static void assignWorkingBoxPanel(int selectedWorkingBox, String type)
        {

            if (Common.wantCVErrors)
            {
                Common.controlMarks[selectedWorkingBox].DrawPointsOfInterest(true, false, true);
            }
            else
            {
                Common.controlMarks[selectedWorkingBox].DrawPointsOfInterest(true, true, false);
            }

            workingBoxPanel.Controls.Add(controlMarks[selectedWorkingBox]);

        }

        /// <summary>
        /// Has an event-handler signature so it can be attached to resize events; applyPreferences
        /// also calls it with nulls. It centres the working box and the nav panel in their holders.
        /// Example: a holder 400 wide and a 240-wide panel give a left margin of 200 - 120 = 80.
        /// </summary>
        public static void alignComponents(object sender, EventArgs e)
        {
            if (workingBoxPanel != null && workingBoxPanelHolder != null)
            {
                workingBoxPanel.Size = thumbWindowSize;

                int leftMargin = (workingBoxPanelHolder.Width / 2) - (workingBoxPanel.Width / 2);
                int topMargin = (workingBoxPanelHolder.Height / 2) - (workingBoxPanel.Height / 2);
                workingBoxPanel.Location = new Point(leftMargin, topMargin);

                if (markBoxGridView != null)
                {
                    // Keeps the grid 12 pixels narrower than the working-box holder.
                    markBoxGridView.Width = workingBoxPanelHolder.Width - 12;
                }
            }

            if (navPanel != null && navPanelHolder != null)
            {
                int leftMargin = (navPanelHolder.Width / 2) - (navPanel.Width / 2);
                int topMargin = (navPanelHolder.Height / 2) - (navPanel.Height / 2);
                navPanel.Location = new Point(leftMargin, topMargin);
            }
        }

        /// <summary>
        /// Shows the grid's and BtnMakeGrid's positions and sizes in a message box, for checking
        /// the layout.
        /// </summary>
        public static void checkSize()
        {
            if (markBoxGridView != null)
            {

                int height, width, top, bottom, left, right;
                String mbString;

                height = markBoxGridView.Height;
                width = markBoxGridView.Width;
                top = markBoxGridView.Top;
                bottom = markBoxGridView.Bottom;
                left = markBoxGridView.Left;
                right = markBoxGridView.Right;


                mbString = String.Format("grid top,left,right,bottom, width, height: {0} {1} {2} {3} {4} {5}\n", top, left, right, bottom, width, height);

                height = BtnMakeGrid.Height;
                width = BtnMakeGrid.Width;
                top = BtnMakeGrid.Top;
                bottom = BtnMakeGrid.Bottom;
                left = BtnMakeGrid.Left;
                right = BtnMakeGrid.Right;

                mbString = mbString + String.Format("button top,left,right,bottom, width, height: {0} {1} {2} {3} {4} {5}\n", top, left, right, bottom, width, height);

                MessageBox.Show(mbString);
            }
        }

        public static void checkMarkerVisibility()
        {
            navPanel.checkMarkerInView();
        }

        public static void updateDrawingViews()
        {
            navPanel.updateDrawingView();

        }

        /// <summary>
        /// Removes the selected mark and its grid row at the same index, then moves the selection.
        /// Deleting index 2 of 3 selects index 1. Deleting index 0 of 3 keeps index 0, which is now
        /// the former second mark. Deleting the only mark sets the index to -1.
        /// </summary>
        public static void deleteCurrentMarkBox()
        {
            if (Common.currentMarkerNum > -1)
            {
                controlMarks.RemoveAt(currentMarkerNum);
                markBoxGridView.Rows.RemoveAt(currentMarkerNum);

                // This Fit setting (more than two marks) is replaced by EnableButtons at the end,
                // which requires four.
                if (controlMarks.Count > 2)
                    BtnFit.Enabled = true;
                else
                    BtnFit.Enabled = false;


                if (controlMarks.Count < 1)
                    SaveControlMarks.Enabled = false;

                clearWorkingBoxPanel();

                // Any index above 0 steps back to the previous mark, which still exists after the
                // removal.
                if (currentMarkerNum != 0)
                {
                    currentMarkerNum--;
                    assignWorkingBoxPanel(currentMarkerNum, "marker");

                }
                else
                {
                    if (controlMarks.Count > 0)
                    {
                        currentMarkerNum = 0;
                        assignWorkingBoxPanel(currentMarkerNum, "marker");
                    }
                    else
                    {
                        if(controlMarks.Count == 0)
                            clearWorkingBoxPanel();
                       
                        currentMarkerNum--;
             
                    }

                }

                // Scrolls to the new current row and makes it the only selected row; skipped when
                // nothing is left.
                if (currentMarkerNum > -1)
                {
                    markBoxGridView.FirstDisplayedScrollingRowIndex = currentMarkerNum;
                    markBoxGridView.ClearSelection();
                    markBoxGridView.Rows[currentMarkerNum].Selected = true;
                }

                navPanel.donePanning();

                EnableButtons();
            }

        }

        /// <summary>
        /// Removes marks and rows from the front so the indices stay valid, then clears the
        /// selection index.
        /// </summary>
        public static void deleteAllMarkBoxes()
        {
            int markCount = controlMarks.Count;
            for (int i = 0; i < markCount; i++)
            {
                controlMarks.RemoveAt(0);
                markBoxGridView.Rows.RemoveAt(0);

            }
            currentMarkerNum = -1;
            EnableButtons();
        }

        /// <summary>
        /// Search needs at least one mark and Fit at least four. MakeGrid needs four or more marks
        /// and also projectionLayout.GridExists. SaveControlMarks is not changed here.
        /// </summary>
        public static void EnableButtons()
        {
            if (controlMarks.Count < 1)
                BtnSearch.Enabled = false;
            else
                BtnSearch.Enabled = true;

            if (controlMarks.Count < 4)
                BtnFit.Enabled = false;
            else
                BtnFit.Enabled = true;

            if (controlMarks.Count > 3 && Common.projectionLayout.GridExists)
                BtnMakeGrid.Enabled = true;
            else
                BtnMakeGrid.Enabled = false;
        }

        /// <summary>
        /// Pushes the current preferences into the view: the mark colour, each mark's window sizes,
        /// the grid contents and the layout. The navigation view is redrawn only when an image is
        /// loaded.
        /// </summary>
        public static void applyPreferences()
        {
            markBoxColor = crosshairColor;

            foreach (MarkBox mk in controlMarks)
            {
                mk.updateSize(thumbWindowSize, searchWindowSize);
            }

            UpdateGridViewFromMarks();
            alignComponents(null, null);

            if (imageFile.ScanWidth != 0)
                navPanel.updateDrawingView();
        }



    }

    //Structure to use for 24-bit colored bitmaps
    public struct BmpPixel
    {
        /// <summary>
        /// The fields run blue, green, red, which is the byte order of a 24-bit bitmap pixel; C#
        /// structs keep their declared field order by default.
        /// </summary>
        public byte blue;
        public byte green;
        public byte red;
    }
}
