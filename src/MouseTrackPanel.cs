/*
 * Two WinForms panels serve as the input surfaces for a map view owned by a NavPanel.
 * ZoomControlsPanel stacks four 22-pixel image buttons. Their clicks call the parent's zoom and
 * control-point methods or toggle the parent's addingControlPoint and regionDefining flags, and
 * they swap lit and plain images to show which mode is on. MouseTrackPanel lies over the map
 * PictureBox and paints the map image itself as its background. Based on those same two parent
 * flags, it turns the mouse into panning, marker selection, control-point placement, wheel and
 * double-click zoom, or drawing a dashed region rectangle. Both panels read and clear the flags,
 * so a mode set by a button is used up by later presses on the tracking panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ThemaG
{
    /// <summary>
    /// A column of mode and zoom buttons whose state is kept in the parent NavPanel's flags, not in
    /// this panel.
    /// </summary>
    class ZoomControlsPanel : Panel
    {
        int parentWidth;
        /// <summary>
        /// componentWidth sets the panel's client width and is what getComponentWidth returns.
        /// </summary>
        int componentWidth;

        PictureBox buttonZoomIn;
        PictureBox buttonZoomOut;
        PictureBox buttonControlAdd;
        PictureBox buttonRegionDefine;

        /// <summary>
        /// thisParent receives every button action and owns the addingControlPoint and
        /// regionDefining flags that the handlers below read and write.
        /// </summary>
        NavPanel thisParent;

        /// <summary>
        /// Every stream property reads from this assembly, so the constructor sets it before any
        /// image is loaded.
        /// </summary>
        System.Reflection.Assembly thisExe;
        // Each use reads a new stream, since an Image keeps reading the stream it was made from.
        System.IO.Stream zoomInStream { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.ZoomIn.gif"); } } // stream with ZoomIn graphic
        /// <summary>
        /// Each Lit variant is shown while the cursor hovers over a button or while that button's
        /// mode is active.
        /// </summary>
        System.IO.Stream zoomInLitStream { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.ZoomInLit.gif"); } } // stream with ZoomInLit graphic
        System.IO.Stream zoomOutStream { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.ZoomOut.gif"); } } // stream with ZoomOut graphic
        System.IO.Stream zoomOutLitStream { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.ZoomOutLit.gif"); } } // stream with ZoomOutLit graphic
        System.IO.Stream controlAddStream { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.AddControlMark.gif"); } } // stream ad graphic for "Add a Control Point"
        System.IO.Stream controlAddLitStream { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.AddControlMarkLit.gif"); } } // stream for "Add a Control Point" graphic when cursor
        System.IO.Stream regionDefineStream { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.Region.gif"); } }
        System.IO.Stream regionDefineLitStream { get { return thisExe.GetManifestResourceStream("ThemaG.Graphics.RegionLit.gif"); } }

        public ZoomControlsPanel(int parentWidth, int componentWidth, NavPanel thisParent)
        {
            // INITIALIZE PARTS SET UP BY RESOURCE FILES
            thisExe = System.Reflection.Assembly.GetExecutingAssembly();      // point to this executable

            // parentWidth is only stored; the panel is sized from componentWidth.
            this.parentWidth = parentWidth;
            this.componentWidth = componentWidth;
            this.thisParent = thisParent;
            this.BackColor = Color.Black;

            // The buttons sit at x 1 and at y 1, 22, 43 and 64, so each one is 22 high but starts
            // 21 below the one above it. The last button covers rows 64 to 85.
            buttonZoomIn = new PictureBox();
            buttonZoomOut = new PictureBox();
            buttonControlAdd = new PictureBox();
            buttonRegionDefine = new PictureBox();

            // Layout stays suspended while the four buttons are set up and added;
            // ResumeLayout(false) at the end resumes it without forcing an immediate layout pass.
            SuspendLayout();

            buttonZoomIn.Cursor = Cursors.Hand;
            buttonZoomIn.Location = new Point(1, 1);
            buttonZoomIn.Name = "buttonZoomIn";
            buttonZoomIn.Image = Image.FromStream(zoomInStream);
            buttonZoomIn.Size = new Size(22, 22);
            buttonZoomIn.TabIndex = 1;
            buttonZoomIn.TabStop = false;
            // Clicks go to handlers that call the parent, and MouseEnter and MouseLeave swap
            // between the lit and plain images.
            buttonZoomIn.Click += new System.EventHandler(buttonZoomIn_Click);
            buttonZoomIn.MouseEnter += new System.EventHandler(buttonZoomIn_MouseEnter);
            buttonZoomIn.MouseLeave += new System.EventHandler(buttonZoomIn_MouseLeave);

            buttonZoomOut.Cursor = Cursors.Hand;
            buttonZoomOut.Location = new Point(1, 22);
            buttonZoomOut.Name = "buttonZoomOut";
            buttonZoomOut.Image = Image.FromStream(zoomOutStream);
            buttonZoomOut.Size = new Size(22, 22);
            buttonZoomOut.TabIndex = 2;
            buttonZoomOut.TabStop = false;
            buttonZoomOut.Click += new System.EventHandler(buttonZoomOut_Click);
            buttonZoomOut.MouseEnter += new System.EventHandler(buttonZoomOut_MouseEnter);
            buttonZoomOut.MouseLeave += new System.EventHandler(buttonZoomOut_MouseLeave);

            buttonControlAdd.Cursor = Cursors.Hand;
            buttonControlAdd.Location = new Point(1, 43);
            buttonControlAdd.Name = "buttonControlAdd";
            buttonControlAdd.Image = Image.FromStream(controlAddStream);
            buttonControlAdd.Size = new Size(22, 22);
            buttonControlAdd.TabIndex = 2;
            buttonControlAdd.TabStop = false;
            buttonControlAdd.Click += new System.EventHandler(buttonControlAdd_Click);
            buttonControlAdd.MouseEnter += new System.EventHandler(buttonControlAdd_MouseEnter);
            buttonControlAdd.MouseLeave += new System.EventHandler(buttonControlAdd_MouseLeave);

            buttonRegionDefine.Cursor = Cursors.Hand;
            buttonRegionDefine.Location = new Point(1, 64);
            buttonRegionDefine.Name = "regionDefine";
            buttonRegionDefine.Image = Image.FromStream(regionDefineStream);
            buttonRegionDefine.Size = new Size(22, 22);
            buttonRegionDefine.TabIndex = 3;
            buttonRegionDefine.TabStop = false;
            buttonRegionDefine.Click += new System.EventHandler(buttonRegionDefine_Click);
            buttonRegionDefine.MouseEnter += new System.EventHandler(buttonRegionDefine_MouseEnter);
            buttonRegionDefine.MouseLeave += new System.EventHandler(buttonRegionDefine_MouseLeave);

            // A height of 87 leaves one empty row below the last button, matching the empty row
            // above the first button at y 1.
            this.ClientSize = new Size(componentWidth, 87);
            this.Controls.Add(buttonZoomIn);
            this.Controls.Add(buttonZoomOut);
            this.Controls.Add(buttonControlAdd);
            this.Controls.Add(buttonRegionDefine);
            ResumeLayout(false);
        }

        public int getComponentWidth()
        {
            return componentWidth;
        }

        /// <summary>
        /// Only the image changes here; the caller is responsible for setting the parent's
        /// addingControlPoint flag.
        /// </summary>
        public void selectControlAdd(bool state)
        {
            if (state)
                buttonControlAdd.Image = Image.FromStream(controlAddLitStream);
            else
                buttonControlAdd.Image = Image.FromStream(controlAddStream);
        }

        /// <summary>
        /// Turning the button off also puts the parent's cursor back to Default, which undoes the
        /// Cross cursor set when region mode starts. Turning it on leaves the cursor as it is.
        /// </summary>
        public void selectRegionDefine(bool state)
        {
            if (state)
                buttonRegionDefine.Image = Image.FromStream(regionDefineLitStream);
            else
            {
                buttonRegionDefine.Image = Image.FromStream(regionDefineStream);
                thisParent.Cursor = Cursors.Default;
            }
        }

        // BUTTON FUNCTIONS
        private void buttonZoomIn_MouseEnter(object sender, EventArgs e)
        { buttonZoomIn.Image = Image.FromStream(zoomInLitStream); }
        /// <summary>
        /// The zoom buttons have no lasting mode, so leaving always restores the plain image.
        /// </summary>
        private void buttonZoomIn_MouseLeave(object sender, EventArgs e)
        { buttonZoomIn.Image = Image.FromStream(zoomInStream); }
        private void buttonZoomIn_Click(object sender, EventArgs e)
        { thisParent.zoomInButtonPressed(); }

        private void buttonZoomOut_MouseEnter(object sender, EventArgs e)
        { buttonZoomOut.Image = Image.FromStream(zoomOutLitStream); }
        private void buttonZoomOut_MouseLeave(object sender, EventArgs e)
        { buttonZoomOut.Image = Image.FromStream(zoomOutStream); }
        private void buttonZoomOut_Click(object sender, EventArgs e)
        { thisParent.zoomOutButtonPressed(); }

        private void buttonControlAdd_MouseEnter(object sender, EventArgs e)
        { buttonControlAdd.Image = Image.FromStream(controlAddLitStream); }
        /// <summary>
        /// Leaving keeps the button lit while the parent is still adding a control point, so the
        /// image shows the mode and not just the hover.
        /// </summary>
        private void buttonControlAdd_MouseLeave(object sender, EventArgs e)
        {
            if (!thisParent.addingControlPoint)
                buttonControlAdd.Image = Image.FromStream(controlAddStream);
            else
                buttonControlAdd.Image = Image.FromStream(controlAddLitStream);
        }
        /// <summary>
        /// Toggles control-point mode. Turning it on clears region mode and resets its image and
        /// cursor before asking the parent to begin; this handler does not set addingControlPoint
        /// itself. Turning it off only clears the flag and does not notify the parent.
        /// </summary>
        private void buttonControlAdd_Click(object sender, EventArgs e)
        {
            if (!thisParent.addingControlPoint)
            {
                thisParent.regionDefining = false;
                buttonControlAdd.Image = Image.FromStream(controlAddLitStream);
                selectRegionDefine(false);
                thisParent.addControlPointButtonPressed();
            }
            else
            {
                thisParent.addingControlPoint = false;
                buttonControlAdd.Image = Image.FromStream(controlAddStream);
            }
        }

        private void buttonRegionDefine_MouseEnter(object sender, EventArgs e)
        { buttonRegionDefine.Image = Image.FromStream(regionDefineLitStream); }
        /// <summary>
        /// As with the control-point button, the image stays lit after hover ends while region mode
        /// is active.
        /// </summary>
        private void buttonRegionDefine_MouseLeave(object sender, EventArgs e)
        {
            if (!thisParent.regionDefining)
                buttonRegionDefine.Image = Image.FromStream(regionDefineStream);
            else
                buttonRegionDefine.Image = Image.FromStream(regionDefineLitStream);
        }
        /// <summary>
        /// Toggles region mode. Turning it on also cancels control-point mode and gives the parent
        /// a cross cursor; turning it off restores the Default cursor.
        /// </summary>
        private void buttonRegionDefine_Click(object sender, EventArgs e)
        {
            if (!thisParent.regionDefining)
            {
                thisParent.regionDefining = true;
                thisParent.addingControlPoint = false;
                buttonRegionDefine.Image = Image.FromStream(regionDefineLitStream);
                selectControlAdd(false);
                thisParent.Cursor = Cursors.Cross;
            }
            else
            {
                thisParent.regionDefining = false;
                buttonRegionDefine.Image = Image.FromStream(regionDefineStream);
                thisParent.Cursor = Cursors.Default;
            }
        }
    }

    /// <summary>
    /// Overlay on the map that turns mouse input into actions and draws the region rectangle on top
    /// of the map image.
    /// </summary>
    class MouseTrackPanel : Panel
    {
        /// <summary>
        /// The press point serves as the pan reference and as the fixed corner of a region drag.
        /// </summary>
        private Point mouseDownPos;

        /// <summary>
        /// The region corners are kept ordered, so NW is never right of or below SE.
        /// </summary>
        private Point mouseNWPos;
        private Point mouseSEPos;

        /// <summary>
        /// This is the map's location at the moment of the press. While dragging, the map is placed
        /// at this start plus the cursor's movement since the press.
        /// </summary>
        private Point imageStartPos;
        private bool isMouseDown = false;
        /// <summary>
        /// Every wheel event sets this to true; nothing in this class sets it back to false.
        /// </summary>
        public bool isZooming = false;
        PictureBox mapBox;
        NavPanel thisParent;
        
        public MouseTrackPanel()
        {

            this.BackColor = Color.FromArgb(80, 80, 80);
            this.DoubleBuffered = false;
            MouseUp += new MouseEventHandler(mouseUp);
            MouseEnter += new System.EventHandler(mouseEnter);
            MouseMove += new MouseEventHandler(mouseMove);
            MouseDown += new MouseEventHandler(mouseDown);
            MouseWheel += new MouseEventHandler(mouseWheel);
            DoubleClick += new System.EventHandler(doubleClick);
        }

        /// <summary>
        /// This must be called before the panel paints or receives mouse input, because the
        /// handlers and OnPaint read thisParent and mapBox.
        /// </summary>
        public void setMapBox(PictureBox mapBox, NavPanel thisParent)
        { 
            this.mapBox = mapBox;
            this.thisParent = thisParent;
            // Mono has no WS_EX_TRANSPARENT, so this panel shows the map itself and follows it.
            mapBox.Paint += delegate { Invalidate(); };
            mapBox.LocationChanged += delegate { Invalidate(); };
        }

        // mouse is entering so focus mouse wheel events on this panel
        private void mouseEnter(Object sender, EventArgs e)
        {
            Focus();
        }

        // mouse has gone down so record where for panning calculations
        private void mouseDown(Object sender, MouseEventArgs e)
        {
            // Modes are checked in priority order: a pending control point, then region
            // definition, then marker selection or panning.
            if (thisParent.addingControlPoint)
            {
                // Placing a control point is a one-shot action: the flag is cleared at once, so
                // the next press pans or selects as usual. The grid then scrolls to its last row,
                // where the new mark is taken to be.
                thisParent.addControlPointScreen(e.Location, "any");
                thisParent.addingControlPoint = false;

                // Bring WorkingBoxPanel into focus for editing
                Common.markBoxGridView.FirstDisplayedScrollingRowIndex = Common.controlMarks.Count-1;
                Common.markBoxGridView.ClearSelection();
                Common.markBoxGridView.Rows[Common.controlMarks.Count - 1].Selected = true;
            }
            else if (thisParent.regionDefining)
            {
                // SE starts one pixel right of and below the press, so the rectangle is 1 by 1
                // before any drag. A press at (100,50) gives NW (100,50) and SE (101,51).
                isMouseDown = true;
                thisParent.startRegionDefinition();

                mouseDownPos = e.Location;

                mouseNWPos = e.Location;
                mouseSEPos.X = e.Location.X+1;
                mouseSEPos.Y = e.Location.Y+1;
            }
            else
            {
                // iWorkingBox is the index of the marker under the press, or -1 if there is none.
                int iWorkingBox = thisParent.scanForMarkerWindows(e.Location, "marker", true);

                if (iWorkingBox == -1)                               // if mouse down not in a control, start panning
                {
                    mouseDownPos = e.Location;
                    imageStartPos = mapBox.Location;
                    isMouseDown = true;
                }
                else if(iWorkingBox != -1)                      // if control marker found, change into marker add mode
                {
                    // clear old and transfer this markers values to working box
                    Common.clearWorkingBoxPanel();
                    Common.assignWorkingBoxPanel(iWorkingBox, "marker");

                    // Bring WorkingBoxPanel into focus for editing
                    Common.markBoxGridView.ClearSelection();
                    // Selecting the row and scrolling it into view lets the user edit the marker
                    // that was clicked.
                    Common.markBoxGridView.Rows[iWorkingBox].Selected = true;
                    Common.markBoxGridView.FirstDisplayedScrollingRowIndex = iWorkingBox;
         
                    Common.markBoxGridView.Rows[iWorkingBox].Selected = true;                    
                }
            }
        }

        // when mouse goes up stop panning or verify marker selections
        private void mouseUp(Object sender, MouseEventArgs e)
        {
            // Release ends every mode. An active region is finished with the ordered corners, and
            // regionDefining is then cleared whatever its value, so each region lasts one drag.
            // donePanning runs on every release, even when nothing was panned.
            isMouseDown = false;
            if (thisParent.regionDefining)
                thisParent.DoneRegionDefining(mouseNWPos, mouseSEPos);
            thisParent.regionDefining = false;
            thisParent.donePanning();
        }

        // handle everything when the mouse is moving: panning, verifying and zooming
        private void mouseMove(Object sender, MouseEventArgs e)
        {
            // With no button held, the scan is called with false, so markers under the cursor are
            // checked without being selected.
            if (isMouseDown)
            {
                // Example: the map started at (-200,-100), the press was at (300,200) and the
                // cursor is now at (350,180). Then x = -200 - (300 - 350) = -150 and y = -100 -
                // (200 - 180) = -120, so the map moves by the cursor's delta.
                int x = (imageStartPos.X - (mouseDownPos.X - e.X));
                int y = (imageStartPos.Y - (mouseDownPos.Y - e.Y));

                if (thisParent.regionDefining)
                {
                    // The press point is the fixed corner. The side of it the cursor is on decides
                    // whether NW or SE moves, so NW stays top-left and SE bottom-right whichever
                    // way the user drags; the other corner goes back to the press point.
                    if (e.Location.X < mouseDownPos.X)
                    { mouseNWPos.X = e.Location.X; mouseSEPos.X = mouseDownPos.X; }
                    else
                    { mouseSEPos.X = e.Location.X; mouseNWPos.X = mouseDownPos.X; }

                    if (e.Location.Y < mouseDownPos.Y)
                    { mouseNWPos.Y = e.Location.Y; mouseSEPos.Y = mouseDownPos.Y; }
                    else
                    { mouseSEPos.Y = e.Location.Y; mouseNWPos.Y = mouseDownPos.Y; }

                    // Refresh paints immediately, so the rectangle tracks the cursor during the
                    // drag.
                    Refresh();
                } 
                else
                    thisParent.panning(new Point(x, y));

            }
            else
                thisParent.scanForMarkerWindows(e.Location, "marker", false);
        }

        // handle mouse wheel
        private void mouseWheel(Object sender, MouseEventArgs e)
        {
            // One zoom step happens per wheel event: any positive Delta zooms in, and zero or a
            // negative Delta zooms out, whatever its size.
            isZooming = true;
            if (e.Delta > 0)
                thisParent.zoomInButtonPressed();
            else
                thisParent.zoomOutButtonPressed();
        }

        // defines a transparent panel
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // The flag is ORed into the base parameters, so the styles already set are kept.
                cp.ExStyle |= 0x20;
                return cp;
            }
        }

        private void doubleClick(object sender, EventArgs e)
        {
            // The click position is read from the event as mouse event arguments, and the zoom
            // centres on that point in this panel's coordinates.
            var me = e as MouseEventArgs;
            thisParent.centerPointZoom(new Point(me.X, me.Y));
        }

        // paint the dashed region selection rectangle while a region is being defined
        protected override void OnPaint(PaintEventArgs e)
        {
            // The rectangle is drawn only during an active region drag; otherwise only the
            // background map is painted.
            if (thisParent.regionDefining)
            {
                if (isMouseDown)
                {
                    // This marks the area of the parent under this panel, including its child
                    // controls, for repainting.
                    Rectangle ParentRectangle = new Rectangle(Location, Size);
                    Parent.Invalidate(ParentRectangle, true);

                    Graphics g = e.Graphics;

                    // Each pen draws 5 units on and 3 units off, repeated.
                    float[] dashValues = { 5, 3.0f, 5, 3.0f };
                    Pen whitePen = new Pen(Color.White, 2);
                    Pen blackPen = new Pen(Color.Black, 2);
                    blackPen.DashPattern = dashValues;
                    whitePen.DashPattern = dashValues;

                    // Because the corners are ordered, both width and height are zero or more.
                    Size rectangleSize = new Size(mouseSEPos.X - mouseNWPos.X, mouseSEPos.Y - mouseNWPos.Y);
                   
                    // The black outline is shifted one pixel down and right under the white one,
                    // so the dashes show on both light and dark parts of the map.
                    g.DrawRectangle(blackPen, new Rectangle(mouseNWPos.X+1, mouseNWPos.Y+1, rectangleSize.Width, rectangleSize.Height));
                    g.DrawRectangle(whitePen, new Rectangle(mouseNWPos.X, mouseNWPos.Y, rectangleSize.Width, rectangleSize.Height)); 
                    blackPen.Dispose();
                    whitePen.Dispose();
                } 
            }
        }

        // paints the map beneath in place of the default background
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The map image is drawn at the map's offset from this panel. For example, a map at
            // (-150,-120) under a panel at (0,0) is drawn at (-150,-120). Nothing is painted when
            // there is no map or no image.
            if (mapBox != null && mapBox.Image != null)
                e.Graphics.DrawImage(mapBox.Image, mapBox.Left - Left, mapBox.Top - Top);
        }
    }
}
