/*
 * A map view panel that shows a sampled view of a map image on a canvas three times the panel's
 * size. It lets the user pan and zoom that view and place control marks and an active region on
 * it. drawComponents must run after setNavImage and after the panel has its size, because it
 * builds the canvas and reads the image to find the starting zoom. Each redraw copies every
 * perPixelZoom-th pixel around scanCenterPoint into navImage, then outlines the active region and
 * each mark's search window. screenToMap and mapToScreen move points between screen, mapImage and
 * full-scan coordinates, using Common.imageFile for the scan size.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace ThemaG
{
    /// <summary>
    /// View state lives in perPixelZoom and scanCenterPoint, while marks, the active region and the
    /// scan size are read from the shared Common state.
    /// </summary>
    class NavPanel : Panel    
    {
        //panel contains various components: nav window w/ mouse tracking, main image window, debug text box
        //the main image window communicates with the MouseTrackPanel
        //to allow the main image to move around (panning in screen terms) and zoom in/out

///////////////////////////////////
        //component variables - mostly UI
        struct BmpPixel
        {
            /// <summary>
            /// The three byte fields in blue, green, red order match one pixel of a 24bpp locked
            /// bitmap in memory, so incrementing a BmpPixel pointer steps exactly one pixel.
            /// </summary>
            public byte blue;
            public byte green;
            public byte red;
        }

        /// <summary>
        /// mapImage is the source image from setNavImage, navImage is the canvas-sized target that
        /// every redraw reuses, and blankImage supplies the gray fill for canvas pixels outside
        /// mapImage.
        /// </summary>
        Bitmap mapImage, navImage, markerImage, blankImage;
        
        MouseTrackPanel mouseTrackPanel;
        PictureBox scanPictureBox;
        ZoomControlsPanel zoomControlPanel;
        
        /// <summary>
        /// Set by findInitialZoom; redrawImage never lets perPixelZoom exceed it, so the view
        /// cannot zoom out past the point where the whole image fits the panel.
        /// </summary>
        int initialPixelZoom;
        /// <summary>
        /// canvasSize is three times the panel in each dimension, so the picture box can be dragged
        /// up to one panel width or height in any direction before new pixels are needed.
        /// </summary>
        Size canvasSize, mainImageOffset = new Size(0,0);
        
//////////////////////////////////

        public NavPanel()
        {
            // SuspendLayout and BeginInit here pair with ResumeLayout and EndInit in
            // drawComponents, which must be called to finish setup.
            scanPictureBox = new PictureBox();
            BackColor = Color.FromArgb(80,80,80);
            SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)scanPictureBox).BeginInit();
            mouseTrackPanel = new MouseTrackPanel();
        }

        ArrayList controlPoints = new ArrayList();
        /// <summary>
        /// Number of mapImage pixels per screen pixel; 1 shows every pixel, and larger values skip
        /// pixels to zoom out.
        /// </summary>
        int perPixelZoom;
        TextBox debugBox;
        public int debugCount;
        /// <summary>
        /// The mapImage pixel, in mapImage coordinates, that is drawn at the canvas centre.
        /// </summary>
        Point scanCenterPoint;
        /// <summary>
        /// isUpdatingView stops redrawImage from re-entering while bitmaps are locked, and the zoom
        /// methods ignore input while it is set.
        /// </summary>
        bool isUpdatingView, isAddingControlPoint, isRegionDefining;


        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Space toggles control point adding mode and keeps the zoom panel's add button in
            // step with it.
            if (keyData == Keys.Space)
            {

                if (!isAddingControlPoint)
                {
                    zoomControlPanel.selectControlAdd(true);
                    isAddingControlPoint = true;
                }
                else
                {
                    zoomControlPanel.selectControlAdd(false);
                    isAddingControlPoint = false;
                }
                
            }

            // Delete removes the current mark through Common.
            if (keyData == Keys.Delete) {
                Common.deleteCurrentMarkBox();
            }

            // Keys are still passed to the base handler, so they are not consumed here.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        public void setNavImage(Bitmap thumbImage)
        {
            // Must be called before drawComponents, since findInitialZoom and every redraw read
            // this image.
            mapImage = thumbImage;
        }

        public void addControlPointScreen(Point assignPoint, string type)
        {
            // The screen point becomes full-scan coordinates, which is the space marks are stored
            // in.
            Point ControlPoint = screenToMap(assignPoint);
            
            zoomControlPanel.selectControlAdd(false);
            
            MarkBox markBox = new MarkBox(ControlPoint);

            markBox.Type = Common.DefaultMarkType;
            LonLatGuesser lonLatGuesser = new LonLatGuesser(Common.projectionLayout.RoundLonLatMinutes, Common.projectionLayout.RoundLonLatMinutes);
    
            // Marks are refreshed from the grid first, so the lon/lat guess uses any edits made
            // there.
            Common.UpdateMarksFromDataView();
            // With no projection loaded, the guess uses the existing marks alone; otherwise the
            // first projection in the list is used as well.
            if (Common.projectionLayout.ProjList.Count < 1)
            {
                markBox.MarkLonLat = lonLatGuesser.GuessLonLat(ControlPoint, Common.controlMarks);
            }
            else
            {
                markBox.MarkLonLat = lonLatGuesser.GuessLonLat(ControlPoint, Common.controlMarks, Common.projectionLayout.ProjList[0]);
            }
            markBox.MarkUV = ControlPoint;
            markBox.DrawPointsOfInterest(true, false, false);
            

            Common.controlMarks.Add(markBox);

            Common.SaveControlMarks.Enabled = true;

            // Fitting needs at least three marks.
            if (Common.controlMarks.Count > 2)
            {
                Common.BtnFit.Enabled = true;
            }

            Common.clearWorkingBoxPanel();
            // The new mark is last in the list, so its box is shown and its index becomes the
            // current marker.
            Common.workingBoxPanel.Controls.Add(Common.controlMarks[Common.controlMarks.Count - 1]);
            // A grid row is added for the new mark before UpdateGridViewFromMarks fills the grid.
            Common.markBoxGridView.Rows.Add();
            Common.currentMarkerNum = Common.controlMarks.Count - 1;

            // The redraw picks up the new mark's search window.
            redrawImage();
            Common.UpdateGridViewFromMarks();

            // The grid button needs at least four marks and a grid in the layout; otherwise it is
            // disabled again.
            if (Common.controlMarks.Count > 3 && Common.projectionLayout.GridExists)
            {
                Common.BtnMakeGrid.Enabled = true;
            }
            else
            {
                Common.BtnMakeGrid.Enabled = false;
            }
        }

        public void startRegionDefinition()
        {
            // Clears the region-define button state in the zoom panel.
            zoomControlPanel.selectRegionDefine(false);
        }


        public void DoneRegionDefining(Point startPoint, Point endPoint)
        {
            Point mapStart, mapEnd;
            // The corners are turned into full-scan coordinates before they are clamped against
            // the scan size.
            mapStart = screenToMap(startPoint);
            mapEnd = screenToMap(endPoint);

            // The caller passes the NW and SE corners of the drag, whichever way it went, so width
            // and height are not negative.
            Common.activeRegion = new Rectangle(mapStart.X, mapStart.Y, mapEnd.X - mapStart.X, mapEnd.Y - mapStart.Y);
            //check for X < 0 etc
            if (Common.activeRegion.X < 0)
            {
                // A region that lies entirely left of the scan resets to the whole scan, while one
                // that only overhangs the left edge is cut back; X = -50 with Width 300 becomes X
                // = 0 with Width 250.
                if (Common.activeRegion.X + Common.activeRegion.Width < 0)
                {
                    //user selected area off map
                    Common.activeRegion.X = 0;
                    Common.activeRegion.Width = Common.imageFile.ScanWidth;
                    Common.activeRegion.Y = 0;
                    Common.activeRegion.Height = Common.imageFile.ScanHeight;
                }
                else
                {
                    Common.activeRegion.Width += Common.activeRegion.X;
                    Common.activeRegion.X = 0;
                }
            }
            else if (Common.activeRegion.X > Common.imageFile.ScanWidth)
            {
                //user selected area off map
                Common.activeRegion.X = 0;
                Common.activeRegion.Width = Common.imageFile.ScanWidth;
                Common.activeRegion.Y = 0;
                Common.activeRegion.Height = Common.imageFile.ScanHeight;
            }
            // Trims any overhang past the right edge; with ScanWidth 1000, X 900 and Width 300,
            // the width becomes 100.
            if (Common.activeRegion.X + Common.activeRegion.Width > Common.imageFile.ScanWidth)
            {
                Common.activeRegion.Width = Common.imageFile.ScanWidth - Common.activeRegion.X;
            }

            // The same clamping is repeated for the vertical axis, resetting to the whole scan
            // when the region lies wholly above or below it.
            if (Common.activeRegion.Y < 0)
            {
                if (Common.activeRegion.Y + Common.activeRegion.Height < 0)
                {
                    //user selected area off map
                    Common.activeRegion.Y = 0;
                    Common.activeRegion.Height = Common.imageFile.ScanHeight;
                    Common.activeRegion.X = 0;
                    Common.activeRegion.Width = Common.imageFile.ScanWidth;
                }
                else
                {
                    Common.activeRegion.Height += Common.activeRegion.Y;
                    Common.activeRegion.Y = 0;
                }
            }
            else if (Common.activeRegion.Y > Common.imageFile.ScanHeight)
            {
                //user selected area off map
                Common.activeRegion.Y = 0;
                Common.activeRegion.Height = Common.imageFile.ScanHeight;
                Common.activeRegion.X = 0;
                Common.activeRegion.Width = Common.imageFile.ScanWidth;
            }
            if (Common.activeRegion.Y + Common.activeRegion.Height > Common.imageFile.ScanHeight)
            {
                Common.activeRegion.Height = Common.imageFile.ScanHeight - Common.activeRegion.Y;
            }


            // Redraws so the new region outline is shown.
            scanPictureBox.Image = redrawImage();

            
        }

        public bool addingControlPoint
        {
            get
            {
                return isAddingControlPoint;
            }
            set 
            {
                isAddingControlPoint = value;
            }
        }

        public bool regionDefining
        {
            get
            {
                return isRegionDefining;
            }
            set
            {
                isRegionDefining = value;
            }
        }
        public void assignDebugBox(TextBox debugBox)
        {
            this.debugBox = debugBox;
        }

        public void drawComponents()
        {
            // The zoom panel is sized from the panel width and pinned to the top right corner, so
            // this must run after the panel has its final size.
            zoomControlPanel = new ZoomControlsPanel(Width, 23, this);
            zoomControlPanel.Location = new Point(Width - zoomControlPanel.getComponentWidth(), 0);
            
            canvasSize = new Size(Width * 3, Height * 3);
            scanPictureBox.Width = canvasSize.Width;
            scanPictureBox.Height = canvasSize.Height;
            // Placing the picture box at minus one panel width and height puts the middle third of
            // the canvas in view.
            scanPictureBox.Location = new Point(Width * -1, Height * -1);

            // The tracking panel covers the whole panel and is brought to the front so it receives
            // mouse input; it is given the picture box and this panel.
            mouseTrackPanel.Location = new Point(0, 0);
            mouseTrackPanel.Size = Size;
            mouseTrackPanel.setMapBox(scanPictureBox, this);
                        

            Controls.Add(zoomControlPanel);
            
            Controls.Add(mouseTrackPanel);
            Controls.Add(scanPictureBox);
           
            ((System.ComponentModel.ISupportInitialize)scanPictureBox).EndInit();
            ResumeLayout(false);
            mouseTrackPanel.BringToFront();
            zoomControlPanel.BringToFront();

            // Zoom and centre must be found, and createNavImage must build the bitmaps redrawImage
            // writes into, before the first redraw.
            findInitialZoom();
            createNavImage();

            // The active region starts as the whole scan.
            Common.activeRegion = new Rectangle(new Point(0, 0), new Size(Common.imageFile.ScanWidth, Common.imageFile.ScanHeight));
            scanPictureBox.Image = redrawImage();
            // The zoom panel is brought forward again so it stays above the image after it has
            // been set.
            zoomControlPanel.BringToFront();
        }

        public void panning(Point assignPoint)
        {
            // During a drag only the picture box moves; no pixels are redrawn until donePanning.
            scanPictureBox.Location = assignPoint;
        }

        public int scanForMarkerWindows(Point assignPoint, string type, bool mouseDown)
        {
            // count tracks the index into Common.controlMarks, so the returned value is that
            // mark's list index.
            int count = 0;
            bool foundAMarker = false;

            //full size of search window in pixels
            double mapWindowWidth = Common.searchWindowSize.Width * ((double)mapImage.Width / Common.imageFile.ScanWidth);
            // The search window is converted from scan pixels to mapImage pixels; 200 scan pixels
            // on an 8000-wide scan with a 4000-wide mapImage gives 100.
            double mapWindowHeight = Common.searchWindowSize.Height * ((double)mapImage.Height / Common.imageFile.ScanHeight);


            //screen resolution -> if zoomed in, this number is lower - a stricter search area
            int screenWindowWidth = (int)(mapWindowWidth / 2) / perPixelZoom;
            // Half that window, divided by the zoom, is the hit distance in screen pixels; 100 at
            // zoom 5 gives 10 pixels on each side.
            int screenWindowHeight = (int)(mapWindowHeight / 2) / perPixelZoom;

            foreach (MarkBox controlBox in Common.controlMarks)
            {
                // mapToScreen gives canvas coordinates, and subtracting a third of the canvas
                // turns them into panel coordinates, because the canvas rests one panel width and
                // height up and to the left.
                Point position = mapToScreen(controlBox.CenterUV);
                position.X -= canvasSize.Width/3;
                position.Y -= canvasSize.Height/3;
                

                // The first mark whose window contains the point wins, and its index is returned
                // at once.
                if (assignPoint.X >= position.X - screenWindowWidth && assignPoint.X <= position.X + screenWindowWidth &&
                    assignPoint.Y >= position.Y - screenWindowHeight && assignPoint.Y <= position.Y + screenWindowHeight)
                {
                    foundAMarker = true;
                    if (Cursor != Cursors.Hand)
                    {
                        Cursor = Cursors.Hand;
                    }

                    // Only a mouse press selects the mark; a plain move just changes the cursor.
                    if (mouseDown)
                    {
                        Common.currentMarkerNum = count;
                    }

                    return count;
                }
                count++;
            }

            if (!foundAMarker && Cursor == Cursors.Hand)
            {
                Cursor = Cursors.Arrow;
            }

            // -1 means no mark lies under the point.
            return -1;
        }

        public void checkMarkerInView()
        {
            // Canvas positions inside the middle third are on the visible panel; any other
            // position recenters the view on the mark.
            Point marker = mapToScreen(Common.controlMarks[Common.currentMarkerNum].CenterUV);
            if (marker.X <= canvasSize.Width / 3  || marker.X >= canvasSize.Width / 3 * 2
                || marker.Y <= canvasSize.Height / 3 || marker.Y >= canvasSize.Height / 3 * 2)
            {
                Double newScanPointX, newScanPointY;
                
                
                Point markerCenterUV = Common.controlMarks[Common.currentMarkerNum].CenterUV;
                // The centre is set in mapImage pixels using the exact scan-to-image ratio;
                // nothing is redrawn here, so a redraw is needed to show the move.
                newScanPointX = markerCenterUV.X * ((double)mapImage.Width / Common.imageFile.ScanWidth);
                newScanPointY = Common.controlMarks[Common.currentMarkerNum].CenterUV.Y * ((double)mapImage.Height / Common.imageFile.ScanHeight);

                scanCenterPoint = new Point((int)newScanPointX, (int)newScanPointY);
            }
        }

        public void donePanning()
        {
            // The drag distance is how far the picture box moved from rest; dragging right by 100
            // leaves X at -Width + 100, so xDirection is -100 and the centre moves 100 *
            // perPixelZoom mapImage pixels left.
            double xDirection = Width*-1 - scanPictureBox.Location.X;
            double yDirection = Height*-1 - scanPictureBox.Location.Y;

            int newXPoint = scanCenterPoint.X + (int) (xDirection * perPixelZoom);
            int newYPoint = scanCenterPoint.Y + (int) (yDirection * perPixelZoom);

            scanCenterPoint = new Point(newXPoint, newYPoint);
            // The centre is clamped to the bounds of mapImage.
            scanCenterPoint.X = scanCenterPoint.X < 0 ? 0 : scanCenterPoint.X;
            scanCenterPoint.X = scanCenterPoint.X > mapImage.Width ? mapImage.Width : scanCenterPoint.X;
            scanCenterPoint.Y = scanCenterPoint.Y < 0 ? 0 : scanCenterPoint.Y;
            scanCenterPoint.Y = scanCenterPoint.Y > mapImage.Height ? mapImage.Height : scanCenterPoint.Y;
            scanPictureBox.Image = redrawImage();

            // The picture box returns to rest only after the new image, centred on the moved
            // point, has been drawn.
            scanPictureBox.Location = new Point(Width*(-1) , Height*(-1) );

            

        }


        public void zoomInButtonPressed()
        {
            // Each press steps by 2, and redrawImage clamps the result to between 1 and
            // initialPixelZoom, so repeated presses stop at those limits.
            if (!isUpdatingView)
            {
                perPixelZoom -= 2;
                scanPictureBox.Image = redrawImage();
                // The tracking panel's zooming flag is cleared once the redraw is done.
                mouseTrackPanel.isZooming = false;
            }
        }

        public void zoomOutButtonPressed()
        {
            if (!isUpdatingView)
            {
                perPixelZoom += 2;
                scanPictureBox.Image = redrawImage();
                mouseTrackPanel.isZooming = false;
            }
        }

        public void centerPointZoom(Point assignPoint)
        {
            if (!isUpdatingView)
            {
                // The clicked point in mapImage pixels, as screenToMap gives it before the scan ratio.
                Point newCenter = new Point(scanCenterPoint.X - ((mouseTrackPanel.Width / 2) - assignPoint.X) * perPixelZoom,
                    scanCenterPoint.Y - ((mouseTrackPanel.Height / 2) - assignPoint.Y) * perPixelZoom);

                scanCenterPoint = newCenter;
                // Zooms in one step around the clicked point, which is now the centre.
                perPixelZoom -= 2;
                
                scanPictureBox.Image = redrawImage();
            }
        }

        public void addControlPointButtonPressed()
        {
            // Only sets the mode; addControlPointScreen adds the mark itself.
            isAddingControlPoint = true;
        }

        private void findInitialZoom()
        {
            // Rounded up: a 4000-wide image in a 900-wide panel gives 5, so the whole image
            // fits at most zoom within the panel, and a smaller image gives 1.
            int PixelZoomX = (int)Math.Ceiling((double)mapImage.Width / Width);
            int PixelZoomY = (int)Math.Ceiling((double)mapImage.Height / Height);
            // The larger of the two axis ratios is used so that both dimensions fit.
            perPixelZoom = PixelZoomX > PixelZoomY ? PixelZoomX : PixelZoomY;
            initialPixelZoom = perPixelZoom;

            // The view starts centred on the image.
            scanCenterPoint = new Point(mapImage.Width / 2, mapImage.Height / 2);
        }


        private void createNavImage()
        {
            // Created once, since every redraw writes into this same bitmap.
            navImage = new Bitmap( canvasSize.Width, canvasSize.Height);
            
            //blank image just used for drawing to cover bad areas
            blankImage = new Bitmap(100, 100, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            // Filled with the panel's own background gray, so canvas areas outside the image blend
            // with the panel.
            Graphics imageDrawer = Graphics.FromImage(blankImage);
            Brush imageBGBrush = new SolidBrush(Color.FromArgb(80, 80, 80));

            imageDrawer.FillRectangle(imageBGBrush, 0, 0, 100, 100);
            imageDrawer.Dispose();
            imageBGBrush.Dispose();
            
        }

        private unsafe Bitmap redrawImage()
        {
            // A redraw already in progress returns the current image instead of locking the
            // bitmaps a second time.
            if(isUpdatingView) {
                return (Bitmap)scanPictureBox.Image;
            }

            // The zoom is clamped here for all callers, so the zoom methods can step past the
            // limits.
            if (perPixelZoom < 1)
            {
                perPixelZoom = 1;
            }
            if (perPixelZoom > initialPixelZoom)
            {
                perPixelZoom = initialPixelZoom;
            }
            
            isUpdatingView = true;
            int mapImageWidth = mapImage.Width;
            int mapImageHeight = mapImage.Height;

            int screenWidth = navImage.Width;
            int screenHeight = navImage.Height;
            int wdHalf = screenWidth / 2;
            int htHalf = screenHeight / 2;

            // All three bitmaps are locked as 24bpp so each pixel matches BmpPixel.
            BitmapData bitmapData = mapImage.LockBits(new Rectangle(0, 0, mapImageWidth, mapImageHeight), 
                System.Drawing.Imaging.ImageLockMode.ReadOnly, 
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            BitmapData navBitmapData = navImage.LockBits(new Rectangle(0,0,screenWidth,screenHeight), 
                System.Drawing.Imaging.ImageLockMode.WriteOnly, 
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            BitmapData blankBitmapData = blankImage.LockBits(new Rectangle(0,0,100,100), 
                System.Drawing.Imaging.ImageLockMode.ReadOnly, 
                System.Drawing.Imaging.PixelFormat.Format24bppRgb);


            

            // The offset is the mapImage pixel under canvas pixel 0; with centre 2000, zoom 5 and
            // a 2700-wide canvas, xOffset is 2000 - 5 * 1350 = -4750, so canvas column 950 shows
            // image column 0.
            int xOffset = scanCenterPoint.X - (perPixelZoom * wdHalf );
            int yOffset = scanCenterPoint.Y - (perPixelZoom * htHalf );

            

            BmpPixel* scan, nav;
            
            // Only the first pixel of blankImage is ever read.
            BmpPixel* blank = (BmpPixel*)blankBitmapData.Scan0;
            for (int y = 0; y < screenHeight ; y++)
            {
                // Each row starts at Scan0 plus y strides, because rows can be padded beyond their
                // pixel width.
                nav = (BmpPixel*)((byte*)navBitmapData.Scan0 + y*navBitmapData.Stride);
                
                // Rows that fall outside mapImage are filled entirely with the blank pixel.
                if (yOffset + y * perPixelZoom >= 0 && yOffset + y * perPixelZoom <  mapImageHeight)
                {
                    int mapRow = (yOffset + y * perPixelZoom) * bitmapData.Stride;
                    for (int x = 0; x < screenWidth; x++)
                    {
                        // Nearest-neighbour sampling: each canvas pixel copies one image pixel,
                        // taking every perPixelZoom-th pixel in each direction.
                        if (xOffset + x *perPixelZoom >= 0 && xOffset + x * perPixelZoom < mapImageWidth)
                        {
                            int mapCol = (xOffset + x * perPixelZoom);
                            scan = (BmpPixel *)((byte*)bitmapData.Scan0 + mapRow) + mapCol;
                            *nav = *scan;
                        }
                        else
                        {
                            *nav = *blank;
                        }
                        nav++;
                    }
                }
                else
                {
                    for (int x = 0; x < screenWidth; x++)
                    {
                        *nav = *blank;
                        nav++;
                    }
                }
            }

            blankImage.UnlockBits(blankBitmapData);
            

            navImage.UnlockBits(navBitmapData);
            mapImage.UnlockBits(bitmapData);
            // The bitmaps are unlocked and the guard cleared before the overlays are drawn onto
            // navImage.
            isUpdatingView = false;

            // The overlays go onto the same navImage bitmap, so every redraw returns that one
            // object.
            markerImage = drawControlRegionWindows(drawActiveRegion(navImage));
            return markerImage;
        }

        public void updateDrawingView()
        {
            scanPictureBox.Image = redrawImage();
        }

        void checkActiveRegion()
        {

        }

        Bitmap drawActiveRegion(Bitmap regionImage)
        {
            Graphics imageDrawer = Graphics.FromImage(regionImage);
            // SourceCopy writes pen colours directly instead of blending them with the pixels
            // beneath.
            imageDrawer.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
            
            float[] dashValues = { 5f, 3f, 5f, 3f };
            Pen whitePen = new Pen(Color.White, 2f);
            Pen blackPen = new Pen(Color.Black, 2f);
            whitePen.DashPattern = dashValues;
            blackPen.DashPattern = dashValues;

            Point start, end;

            // The region corners go from full-scan coordinates to canvas coordinates, the space
            // navImage uses.
            start = mapToScreen(new Point(Common.activeRegion.Left, Common.activeRegion.Top));
            end = mapToScreen(new Point(Common.activeRegion.Left + Common.activeRegion.Width, Common.activeRegion.Top + Common.activeRegion.Height));

            // A black outline one pixel down and to the right, under a white one, keeps the dashed
            // border visible on both light and dark areas.
            imageDrawer.DrawRectangle(blackPen, new Rectangle(new Point(start.X+1, start.Y+1), new Size(end.X - start.X, end.Y - start.Y)));
            imageDrawer.DrawRectangle(whitePen, new Rectangle(start, new Size(end.X - start.X, end.Y - start.Y)));
            imageDrawer.Dispose();
            whitePen.Dispose();
            blackPen.Dispose();
            
            return regionImage;
        }

        private Bitmap drawControlRegionWindows(Bitmap navImage)
        {
            Graphics imageDrawer = Graphics.FromImage(navImage);
            
            imageDrawer.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;

            Pen regionPen = new Pen(Common.markBoxColor, Common.markBoxBorderWidth);
            Pen whitePen = new Pen(Color.White, Common.markBoxBorderWidth);
            Pen blackPen = new Pen(Color.Black, Common.markBoxBorderWidth);

            int i = 0;
            foreach (MarkBox controlBox in Common.controlMarks)
            {
                Point markerPoint = mapToScreen(controlBox.CenterUV);
                // Only marks whose centre falls on the canvas are drawn, but i counts every mark
                // so it stays equal to the list index compared with currentMarkerNum.
                if (markerPoint.X >= 0 && markerPoint.X <= canvasSize.Width && markerPoint.Y >= 0 && markerPoint.Y <= canvasSize.Height)
                {
                    if (Common.currentMarkerNum != -1)
                    {
                        regionPen.Dispose();
                        regionPen = new Pen(Common.markBoxColor, Common.markBoxBorderWidth);

                    }


                    //full size of search window in pixels
                    double mapWindowWidth = Common.searchWindowSize.Width * ((double)mapImage.Width / Common.imageFile.ScanWidth);
                    double mapWindowHeight = Common.searchWindowSize.Height * ((double)mapImage.Height / Common.imageFile.ScanHeight);


                    int boxTopLeftX = markerPoint.X - (int)(mapWindowWidth / 2 / perPixelZoom);
                    int boxTopLeftY = markerPoint.Y - (int)(mapWindowHeight / 2 / perPixelZoom);
                    // Box size in screen pixels: a 200-pixel scan window on an 8000-wide scan with
                    // a 4000-wide mapImage is 100 image pixels, which at zoom 2 draws a 50-pixel
                    // box centred on the mark.
                    int boxWidth = (int)(mapWindowWidth / perPixelZoom);
                    int boxHeight = (int)(mapWindowHeight / perPixelZoom);
                    Point windowPoint = new Point(boxTopLeftX, boxTopLeftY);
                    Size rectangleSize = new Size(boxWidth, boxHeight);

                    Rectangle markerRegion = new Rectangle(windowPoint, rectangleSize);
                    if (Common.currentMarkerNum != i)
                    {
                        imageDrawer.DrawRectangle(regionPen, markerRegion);                        
                    }
                    else
                    {
                        // The current mark also gets a black outline outside and a white outline
                        // inside, each offset by the border width.
                        imageDrawer.DrawRectangle(regionPen, markerRegion);


                        Rectangle outerRectangle = new Rectangle(markerRegion.X - Common.markBoxBorderWidth, markerRegion.Y - Common.markBoxBorderWidth, markerRegion.Width + Common.markBoxBorderWidth * 2, markerRegion.Height + Common.markBoxBorderWidth * 2);
                        imageDrawer.DrawRectangle(blackPen, outerRectangle);


                        Rectangle innerRectangle = new Rectangle(markerRegion.X + Common.markBoxBorderWidth, markerRegion.Y + Common.markBoxBorderWidth, markerRegion.Width - Common.markBoxBorderWidth * 2, markerRegion.Height - Common.markBoxBorderWidth * 2);
                        imageDrawer.DrawRectangle(whitePen, innerRectangle);
                    }
                }
                i++;
                
            }
            imageDrawer.Dispose();
            regionPen.Dispose();
            whitePen.Dispose();
            blackPen.Dispose();

            return navImage;
        }


        private Point screenToMap(Point screenPoint)
        {
            int xPoint, yPoint;

            // The offset from the panel centre, scaled by the zoom and measured from
            // scanCenterPoint, gives a mapImage pixel; multiplying by the scan-to-image ratio then
            // gives full-scan coordinates.
            xPoint = scanCenterPoint.X - ((mouseTrackPanel.Width / 2) - screenPoint.X) * perPixelZoom;
            yPoint = scanCenterPoint.Y - ((mouseTrackPanel.Height / 2) - screenPoint.Y) * perPixelZoom;

            // The ratio is rounded to an integer: an 8000-wide scan over a 4000-wide mapImage
            // gives 2, and so does a 9000-wide scan.
            xPoint *= (int)Math.Round((double)Common.imageFile.ScanWidth / mapImage.Width);
            yPoint *= (int)Math.Round((double)Common.imageFile.ScanHeight / mapImage.Height);
            Point mapPoint = new Point(xPoint, yPoint);

            return mapPoint;
        }

        private Point mapToScreen(Point mapPoint)
        {
            
            // This reverses screenToMap with the same rounded ratio, but measures from the canvas
            // centre instead of the panel centre, so the result is in canvas coordinates.
            mapPoint.X /= (int)Math.Round((double)Common.imageFile.ScanWidth / mapImage.Width);
            mapPoint.Y /= (int)Math.Round((double)Common.imageFile.ScanHeight / mapImage.Height);

            int xPoint, yPoint;
            // With centre 2000, zoom 5, a 2700-wide canvas and a mark at image column 2500, X is
            // 1350 - (-500 / 5) = 1450.
            xPoint = canvasSize.Width / 2 - (scanCenterPoint.X - mapPoint.X) / perPixelZoom ;
            yPoint = canvasSize.Height/2  - (scanCenterPoint.Y - mapPoint.Y) / perPixelZoom ;
            
            Point screenPoint = new Point(xPoint, yPoint);

            return screenPoint;
        }
    }
}
