using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace ThemaG
{
    /// <summary>
    /// A PictureBox showing a FullSize patch of the scan centred on centerUV; the patch is
    /// re-extracted whenever the centre moves, and crosshairs, estimates and the search rectangle
    /// are drawn onto a copy of it.
    /// </summary>
    public class MarkBox : PictureBox
    {
        // The MarkBox constructor.

        //   ImageFile is the file containing the scanned topo map.
        //
        //   MarkBox maintains its own Bitmap of the image at the chosen resolution.
        //
        //   FullSize is the size of the mark box in pixels.
        //   SearchSize is the size of a subset of the FullSize box where we search for
        //   the nibble mark.
        //
        //   MarkUV is the location of the mark center in scanned pixel coordinates.
        //
        //   MarkUVHat is the estimate of MarkUV based on the pattern-matching algorithm.
        //
        //   The PixelError is the distance between MarkUV and  MarkUVHat

        #region Class Properties and Constructor

        // This struct is used to place a "mark" on the map.  Typically,
        // there are several pixels associated with a mark.  For example,
        // the ideal "plus" mark looks like
        //   ...x...
        //   ...x...
        //   ...x...
        //   ...x...
        //   ..xxx..
        //   ...x...
        //   ...x...
        //   ...x...
        //   ...x...
        // where "x" symbolizes non-background color (e.g., not white).


        // MarkLimits stores the limits of a mark in the (u,v) coordinates of the
        // protected region of the mark.
        // In the defined MarkGeometry dictionary (defined below) the protected region is a ticLength x ticLength
        // centered box inside the mark box.

        public struct MarkLimits
        {
            public int Ustart;       // leftmost u (horz) coordinate of protected box
            public int Uend;         // rightmost u coordinate of protected box
            public int Vstart;       // upper v (vert) coordinate of protected box
            public int Vend;         // lower v coordinate of protected box
            public MarkLimits(int Left, int Right, int Top, int Bottom)
            {
                this.Ustart = Left;
                this.Uend = Right;
                this.Vstart = Top;
                this.Vend = Bottom;
            }
        } // end of MarkLimits

        public Point MarkUV
        {
            get { return markUV; }
            set { markUV = value; }
        }

        public Pointd MarkUVHat
        {
            get { return markUVHat; }
            set { markUVHat = value; }
        }

        public Pointd MarkUVHatCross
        {
            get { return markUVHatCross; }
            set { markUVHatCross = value; }
        }

        public Point CenterUV
        {
            get { return centerUV; }
            set { centerUV = value; }
        }

        public Pointd MarkLonLat
        {
            get { return markLonLat; }
            set { markLonLat = value; }
        }

        public Pointd MarkXY
        {
            get { return markXY; }
            set { markXY = value; }
        }

        public Pointd MarkXYHat
        {
            get { return markXYHat; }
            set { markXYHat = value; }
        }

        public Pointd MarkXYHatCross
        {
            get { return markXYHatCross; }
            set { markXYHatCross = value; }
        }

        public double PixelError
        {
            get
            {
                // Estimates start at -1e10 in the constructor, so anything below -1e9 means no
                // estimate has been set yet and -99999 is returned in place of a distance.
                if (markUVHat.X < -1e9) return -99999;
                // Euclidean distance in scan pixels, e.g. MarkUV (100,200) and MarkUVHat (103,204)
                // give 5.
                return Math.Sqrt(Math.Pow(markUV.X - markUVHat.X, 2) +
                    Math.Pow(markUV.Y - markUVHat.Y, 2));
            }
        }

        public double PixelErrorCV
        {
            get
            {
                // Same not-yet-set test as PixelError, applied to the cross-validated estimate.
                if (markUVHatCross.X < -1e9) return -99999;
                return Math.Sqrt(Math.Pow(markUV.X - markUVHatCross.X, 2) +
                    Math.Pow(markUV.Y - markUVHatCross.Y, 2));
            }
        }

        public void updateSize(Size fullSize, Size searchSize)
        {
            // this is called by Common.applyPreferences when new window sizes or colours are applied
            FullSize = fullSize;
            // The control is resized to the new FullSize before the image is re-extracted, so the
            // crosshair drawn at FullSize/2 stays at the visual centre.
            this.Width = FullSize.Width;
            this.Height = FullSize.Height;
            SearchSize = searchSize;
            CrosshairColor = Common.markBoxColor;
            SubRectColor = Common.markBoxColor;
            // New pens are made because the colour and border width may have changed with the
            // layout; the old ones are released.
            crossPen.Dispose();
            subRectPen.Dispose();
            crossPen = new Pen(CrosshairColor, 1);
            subRectPen = new Pen(SubRectColor, Common.markBoxBorderWidth);
            // Re-extracting at the current centre clamps it to the new FullSize and replaces
            // ScanBitmap with one of the new size, which DrawPointsOfInterest clones.
            GetImage(new Point(centerUV.X, centerUV.Y));
            DrawPointsOfInterest(true, false, false);
        }

        public int TicLength
        {
            get { return ticLength; }
            set
            {
                // The geometry table is rebuilt on every set, so a changed tic length takes effect
                // at the next BuildMarkPixels.
                ticLength = value;
                // this sets up for mark search: define component pixels for the marks of a map.
                markGeometry = new Dictionary<MarkType, MarkLimits>();
                // Offsets are relative to the mark centre; a zero limit means that arm is absent,
                // e.g. LeftTee has no arm to the left of centre.
                markGeometry.Add(MarkType.Plus, new MarkLimits(-ticLength, ticLength, -ticLength, ticLength));
                markGeometry.Add(MarkType.LeftTee, new MarkLimits(0, ticLength, -ticLength, ticLength));
                markGeometry.Add(MarkType.RightTee, new MarkLimits(-ticLength, 0, -ticLength, ticLength));
                markGeometry.Add(MarkType.BotLeftCorn, new MarkLimits(0, ticLength, -ticLength, 0));
                markGeometry.Add(MarkType.BotRightCorn, new MarkLimits(-ticLength, 0, -ticLength, 0));
                markGeometry.Add(MarkType.TopLeftCorn, new MarkLimits(0, ticLength, 0, ticLength));
                markGeometry.Add(MarkType.TopRightCorn, new MarkLimits(-ticLength, 0, 0, ticLength));
                markGeometry.Add(MarkType.BotTee, new MarkLimits(-ticLength, ticLength, -ticLength, 0));
                markGeometry.Add(MarkType.TopTee, new MarkLimits(-ticLength, ticLength, 0, ticLength));
            }
        }

        public MarkType Type
        {
            get { return type; }
            set { type = value; }
        }

        public double PatternMismatch
        {
            get { return patternMismatch; }
            // The setter ignores its value; patternMismatch only changes through SearchForMark and
            // CalcPatternMismatch.
            set { /* this is set in SearchForMark and CalcPatternMismatch */ }
        }

        public Color CrosshairColor = Common.markBoxColor;
        public Color UVHatColor = Color.FromArgb(0, 255, 0);  // Green
        public Color UVHatCrossColor = Color.FromArgb(0, 0, 255);   // Blue
        public Color SubRectColor = Common.markBoxColor;
        public ImageFile ImgFile;
        public Bitmap ScanBitmap;                       // this is the bitmap of the current mark box
        public Size FullSize;                           // size of the mark-finding area
        public Size SearchSize;                         // size of the sub-part of FullSize that's actually searched
        MarkType type;
        int ticLength;
        double patternMismatch;
        // "markPixels" is array of pixels for an ideal mark of a given type (e.g. Plus,
        // LeftTee, RightTee, ...).
        List<Point> markPixels = new List<Point>();

        // "markGeometry" is a Dictionary that for each MarkType holds the distances from
        // the center to the extreme Left, Right, Top, and Bottom sides of the mark.  Ticlength
        // defines the overall size of the mark-searching box
        Dictionary<MarkType, MarkLimits> markGeometry;

        Point markUV, centerUV;
        Pointd markUVHat, markUVHatCross, markLonLat, markXY, markXYHat, markXYHatCross;
        bool mousePressed;
        Point lastMouseDown;
        Pen crossPen, uvHatPen, uvHatCrossPen, subRectPen;
        Rectangle rotatedMarkBox = new Rectangle(0, 0, 20, 20);

        public MarkBox(Point centerUV)
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // Without an image file no bitmap can be extracted, so construction stops here and the
            // control is left without pens, handlers or image.
            if (Common.imageFile == null)
            {
                MessageBox.Show("MarkBox constructor: imageFile is null");
                return;
            }
            ImgFile = Common.imageFile;
            FullSize = Common.thumbWindowSize;
            this.Width = FullSize.Width;
            this.Height = FullSize.Height;
            SearchSize = Common.searchWindowSize;
            // TicLength must be set before any pattern search, because setting it builds
            // markGeometry, which BuildMarkPixels reads.
            TicLength = 20;
            Type = MarkType.Plus;
            SizeMode = PictureBoxSizeMode.Zoom;
            BorderStyle = BorderStyle.FixedSingle;
            TabIndex = 0;
            crossPen = new Pen(CrosshairColor, 1);
            uvHatPen = new Pen(UVHatColor, 1);
            uvHatCrossPen = new Pen(UVHatCrossColor, 1);
            subRectPen = new Pen(SubRectColor, Common.markBoxBorderWidth);
            SetEventHandlers();
            // GetImage needs ImgFile and FullSize, which are assigned above.
            GetImage(centerUV);
            // Sentinel far outside any scan marks the position and estimates as not yet set; the
            // PixelError tests and the "> 0" checks in DrawPointsOfInterest rely on it.
            markUV = new Point((int)-1e9, (int)-1e9);
            markUVHat = new Pointd(-1e10, -1e10);
            markUVHatCross = new Pointd(-1e10, -1e10);
            markXY = new Pointd(-1e10, -1e10);
            markXYHat = new Pointd(-1e10, -1e10);
            markXYHatCross = new Pointd(-1e10, -1e10);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion

        #region Mouse/Keyboard Handlers

        private void SetEventHandlers()
        {
            // Set up event handlers to control moving the nibble mark over the map
            MouseDown += new MouseEventHandler(this.myMouseDown);
            MouseMove += new MouseEventHandler(this.myMouseMove);
            MouseUp += new MouseEventHandler(this.myMouseUp);
            KeyUp += new KeyEventHandler(this.myKeyUp);
            KeyDown += new KeyEventHandler(this.myKeyDown);    // let arrow keys move the box
            KeyPress += new KeyPressEventHandler(this.myKeyPress);
        }

        private void myMouseDown(object sender, MouseEventArgs e)
        {
            // this is called when the marker is first placed
            lastMouseDown.X = e.X;
            lastMouseDown.Y = e.Y;
            mousePressed = true;
        } // end of myMouseDown

        private void myMouseUp(object sender, MouseEventArgs e)
        {
            mousePressed = false;
            Common.UpdateGridViewFromMarks();
            Common.updateDrawingViews();
        } // end of myMouseUp

        private void myMouseMove(object sender, MouseEventArgs e)
        {
            // this is called after the first (MouseDown) placement, to drag
            // the new mark around
            if (mousePressed)
            {
                // Dragging moves the scan opposite to the mouse, so the map content follows the
                // pointer; e.g. dragging 5 pixels right moves the centre 5 pixels left.
                GetImage(new Point(CenterUV.X + lastMouseDown.X - e.X, CenterUV.Y + lastMouseDown.Y - e.Y));
                MarkUV = CenterUV;  // center the mark on the mark box
                Common.UpdateGridViewFromMarks();
                // The reference point is updated each move so the next delta is incremental and
                // not measured from the original press.
                lastMouseDown.X = e.X;
                lastMouseDown.Y = e.Y;
                DrawPointsOfInterest(true, false, false);
            }
        } // end of myMouseMove

        private void myKeyDown(object sender, KeyEventArgs e)
        {
            int deltaU = 0, deltaV = 0;
            // Shift gives steps of 10 pixels, otherwise 1; signs are reversed so the map content
            // moves in the arrow's direction.
            if (e.KeyCode.ToString() == "Up")
            {
                if ((e.Modifiers & Keys.Shift) == Keys.Shift)
                    deltaV = 10;
                else
                    deltaV = 1;
            }
            if (e.KeyCode.ToString() == "Down")
            {
                if ((e.Modifiers & Keys.Shift) == Keys.Shift)
                    deltaV = -10;
                else
                    deltaV = -1;
            }
            if (e.KeyCode.ToString() == "Left")
            {
                if ((e.Modifiers & Keys.Shift) == Keys.Shift)
                    deltaU = 10;
                else
                    deltaU = 1;   // pull nibble left as cursor is moving right
            }
            if (e.KeyCode.ToString() == "Right")
            {
                if ((e.Modifiers & Keys.Shift) == Keys.Shift)
                    deltaU = -10;
                else
                    deltaU = -1;
            }
            if (deltaU != 0 || deltaV != 0)
            {
                GetImage(new Point(CenterUV.X + deltaU, CenterUV.Y + deltaV));
                MarkUV = CenterUV;
                Common.UpdateGridViewFromMarks();
                DrawPointsOfInterest(true, false, false);
            }
        } // end of myKeyDown

        private void myKeyPress(object sender, KeyPressEventArgs e)
        {
            // Suppressing KeyPress keeps arrow handling to KeyDown alone.
            e.Handled = true; // we don't want KeyPress for arrow key because changing enabled state of button steals the focus causing problems.
        } // end of myKeyPress

        private void myKeyUp(object sender, KeyEventArgs e)
        {
            // Releasing any key ends a drag as well, in case the mouse-up was missed.
            mousePressed = false;
            e.Handled = true;
        }

        #endregion

        #region Pattern-match stuff

        // Returns a copy of the section of the backdrop map around center.
        // It sets centerUV in case center moves.
        public Bitmap GetImage(Point centerUV)
        {
            // Clamps the centre so the FullSize rectangle stays inside the scan, e.g. with width
            // 200 the centre X lies in [100, ScanWidth-100]; the centre may therefore differ from
            // the one requested.
            this.centerUV.X = Math.Min(ImgFile.ScanWidth - FullSize.Width / 2, Math.Max(FullSize.Width / 2, centerUV.X));
            this.centerUV.Y = Math.Min(ImgFile.ScanHeight - FullSize.Height / 2, Math.Max(FullSize.Height / 2, centerUV.Y));
            ScanBitmap = ImgFile.ExtractScanRectangle(new Rectangle(CenterUV.X - FullSize.Width / 2,
                CenterUV.Y - FullSize.Height / 2, FullSize.Width, FullSize.Height));
            Image = ScanBitmap;
            return ScanBitmap;
        }

        public double CalcPatternMismatch()
        {
            // This calculates the pattern mismatch at the center of the mark box
            if (ScanBitmap == null || Type == MarkType.None) return 10;
            BitmapData bmpData = ScanBitmap.LockBits(
                new Rectangle(0, 0, ScanBitmap.Width, ScanBitmap.Height),
                ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            // The template is rebuilt before every match, because its rotation depends on
            // MarkLonLat and the current projection.
            BuildMarkPixels();

            // The mismatch is measured only at the centre of the control, with no search.
            patternMismatch = CheckXY(Width / 2, Height / 2, bmpData);
            ScanBitmap.UnlockBits(bmpData);
            return patternMismatch;
        } // end of CalcPatternMismatch

        public double SearchForMark()
        {

            // plot every template position whose centre lies in the search window (SearchSize,
            // centred in the box) and search for the one with the smallest RMS mismatch.  The
            // limits are also taken from the "rotatedMarkBox" so that the template never extends
            // past the edge of the box.

            patternMismatch = 1e80; // start with very large mismatch
            Point testPt = new Point(0, 0);
            BitmapData bmpData = ScanBitmap.LockBits(
                new Rectangle(0, 0, ScanBitmap.Width, ScanBitmap.Height),
                ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            // BuildMarkPixels must run before the search limits below are computed, because it
            // sets rotatedMarkBox.
            BuildMarkPixels();  // The pixels for this mark type (e.g. Mark.LeftTee) depend on how the map is scanned.

            // the x and y indices of CheckXY are limited such that CheckXY doesn't go past
            // the array bound
            int x0 = Math.Max(-rotatedMarkBox.Left + 1, Width / 2 - SearchSize.Width / 2);
            int x1 = Math.Min(Width - rotatedMarkBox.Right - 1, Width / 2 - SearchSize.Width / 2 + SearchSize.Width);
            int y0 = Math.Max(-rotatedMarkBox.Top + 1, Height / 2 - SearchSize.Height / 2);
            int y1 = Math.Min(Height - rotatedMarkBox.Bottom - 1, Height / 2 - SearchSize.Height / 2 + SearchSize.Height);

            for (int centerU = x0; centerU <= x1; centerU++)
            {
                for (int centerV = y0; centerV <= y1; centerV++)
                {
                    double pm = CheckXY(centerU, centerV, bmpData);
                    // Strict less-than keeps the first minimum found in scan order, first by
                    // column and then by row.
                    if (pm < patternMismatch)
                    {
                        patternMismatch = pm;
                        testPt = new Point(centerU, centerV);
                    }
                }
            }
            ScanBitmap.UnlockBits(bmpData);
            // move the center to the best match
            centerUV.X = centerUV.X + testPt.X - Width / 2;   // the displaced mark relative to center
            centerUV.Y = centerUV.Y + testPt.Y - Height / 2;
            markUV.X = centerUV.X;
            markUV.Y = centerUV.Y;
            // The next line is required because centerUv may have been adjusted in call to GetImage
            GetImage(centerUV);
            DrawPointsOfInterest(true, false, false);
            return patternMismatch;
        } // end of SearchForMark

        // this is the mark which is a function of the scanner orientation
        private void BuildMarkPixels()
        {
            int u, v, umin, umax, vmin, vmax;
            double arg, theta;
            // Small longitude step used to find the local direction of a parallel in projected XY;
            // its angle rotates the horizontal arm of the template.
            double dx = 0.00001;    // assumed perturbation in Longitude in the next line
            Point P;
            Pointd XY0, XY1;
            bool projListExists = (Common.projectionLayout.ProjList.Count > 0 && Common.projectionLayout.ProjList[0] != null);
            if (projListExists)
            {
                XY0 = Common.projectionLayout.ProjList[0].LLtoXY(
                    MarkLonLat.X + dx, MarkLonLat.Y);
                XY1 = Common.projectionLayout.ProjList[0].LLtoXY(
                    MarkLonLat.X - dx, MarkLonLat.Y);
                // Values of 1e20 or more from LLtoXY are treated as failed projections, and the
                // template is then left unrotated.
                if (XY0.X < 1e20 && XY1.X < 1e20)
                {
                    arg = Math.Atan2(XY0.Y - XY1.Y, XY0.X - XY1.X);
                    theta = -arg;
                }
                else
                {
                    theta = 0;
                }
            }
            else
            {
                theta = 0;
            }

            // The new mark pixels
            markPixels.Clear();
            MarkLimits LL;
            if (type != MarkType.None)
            {
                LL = markGeometry[type];
            }
            else
            {
                LL = markGeometry[MarkType.Plus];
            }
            // Mark the limits of markPixels for later determining a smaller rectangular
            // region that contains all markPixels.
            umin = vmin = 10000;
            umax = vmax = -10000;

            // create the vector that runs along the trace
            v = 0;
            for (u = LL.Ustart; u <= LL.Uend; u++)
            {
                // do 2D rotation
                P = new Point((int)Math.Round(u * Math.Cos(theta) - v * Math.Sin(theta)),
                              (int)Math.Round(u * Math.Sin(theta) + v * Math.Cos(theta)));
                umin = Math.Min(umin, P.X);
                vmin = Math.Min(vmin, P.Y);
                umax = Math.Max(umax, P.X);
                vmax = Math.Max(vmax, P.Y);
                markPixels.Add(P);
            }
            // create the vectors for the tee root
            if (projListExists)
            {
                // Latitude step gives the direction of the meridian, which is measured from 90
                // degrees to rotate the vertical arm.
                XY0 = Common.projectionLayout.ProjList[0].LLtoXY(
                    MarkLonLat.X, MarkLonLat.Y + dx);
                XY1 = Common.projectionLayout.ProjList[0].LLtoXY(
                    MarkLonLat.X, MarkLonLat.Y - dx);
                if (XY0.X < 1e20 && XY1.X < 1e20)
                {
                    arg = Math.Atan2(XY0.Y - XY1.Y, XY0.X - XY1.X);
                    theta = Math.PI / 2 - arg;
                }
                else
                {
                    theta = Math.PI / 2;
                }
            }
            else
            {
                theta = Math.PI / 2;
            }
            u = 0;
            for (v = LL.Vstart; v <= LL.Vend; v++)
            {
                // do 2D rotation
                P = new Point((int)Math.Round(u * Math.Cos(theta) - v * Math.Sin(theta)),
                              (int)Math.Round(u * Math.Sin(theta) + v * Math.Cos(theta)));
                umin = Math.Min(umin, P.X);
                vmin = Math.Min(vmin, P.Y);
                umax = Math.Max(umax, P.X);
                vmax = Math.Max(vmax, P.Y);
                markPixels.Add(P);
            }
            // The template bounding box; SearchForMark uses it to keep the template inside the
            // bitmap.
            rotatedMarkBox = new Rectangle(umin, vmin, umax - umin, vmax - vmin);
        } // end of BuildMarkPixels

        /// <summary>
        /// The byte order matches Format24bppRgb, which stores blue, green and red in that
        /// sequence.
        /// </summary>
        public struct BmpPixel
        {
            public byte blue;
            public byte green;
            public byte red;
        }  // unsafe Bitmap pixel has three members

        unsafe private double CheckXY(int x, int y, BitmapData bmpData)
        {
            double pm = 0;
            BmpPixel* p;
            foreach (Point pt in markPixels)
            {
                // The address of pixel (x+pt.X, y+pt.Y) uses Stride because rows may be padded
                // beyond 3*width bytes; there is no bounds check, so callers must keep the
                // template inside the bitmap.
                p = (BmpPixel*)((long)(bmpData.Scan0) + (y + pt.Y) * bmpData.Stride + (x + pt.X) * 3);
                // Squared brightness is summed, so dark pixels on the template give a low
                // mismatch: a black mark on white paper matches best.
                pm = pm + p->blue * p->blue + p->red * p->red + p->green * p->green;
            }

            // 65025 is 255 squared and the division by the square root of 3 covers the three
            // channels, so the result runs from 0 (all black) to 1 (all white).
            return Math.Sqrt(pm / 65025.0 / markPixels.Count) / Math.Sqrt(3.0);    // return normalized RMS mismatch
        } // CheckXY

        // CheckXY is used both by the routine that finds the nibble grasp point
        // and used to test if a given position is a candidate mark
        unsafe private double CheckXY(int x, int y, BitmapData bmpData, MarkLimits uVlimits)
        {
            // this version of CheckXY, which takes a MarkLimits structure rather than the 
            // markPixels list, calculates the pattern match for just the UxV Limits of the
            // markBox, excluding the rotation.
            int count = 0;
            double pm = 0;
            BmpPixel* p;
            for (int u = uVlimits.Ustart; u <= uVlimits.Uend; u++)
            {
                // Only the horizontal row through y and the vertical column through x are read,
                // without rotation; the centre pixel is counted in both loops.
                p = (BmpPixel*)((long)(bmpData.Scan0) + y * bmpData.Stride + (x + u) * 3);
                pm = pm + p->blue * p->blue + p->red * p->red + p->green * p->green;
                count++;
            }

            for (int v = uVlimits.Vstart; v <= uVlimits.Vend; v++)
            {
                p = (BmpPixel*)((long)(bmpData.Scan0) + (y + v) * bmpData.Stride + x * 3);
                pm = pm + p->blue * p->blue + p->red * p->red + p->green * p->green;
                    count++;
            }

            return Math.Sqrt(pm / 65025.0 / count) / Math.Sqrt(3.0);    // return normalized RMS mismatch
        } // CheckXY

        #endregion

        #region Drawing Code

        public void DrawPointsOfInterest(bool WantCross, bool WantUVHat, bool WantUVHatCross)
        {
            // Overlays are drawn on a clone so ScanBitmap stays unmarked for pattern matching.
            Bitmap bufferBmp = ScanBitmap.Clone(new Rectangle(0, 0, FullSize.Width, FullSize.Height),
                                                PixelFormat.Format24bppRgb);
            Graphics gPanel = Graphics.FromImage(bufferBmp);
            if (WantCross)
            {
                // draw crosshairs at the center of the box
                DrawPOI(new Point(FullSize.Width / 2, FullSize.Height / 2), crossPen, gPanel);

            }
            // The estimate is drawn relative to markUV at the box centre; "> 0" skips the unset
            // -1e10 sentinel.
            if (WantUVHat && markUVHat.X > 0)
            {
                // Draws a green marker around the detected mark
                // but only part of it may show relative to CenterUV.
                DrawPOI(new Point((int)Math.Round(markUVHat.X) - markUV.X + FullSize.Width / 2,
                                  (int)Math.Round(markUVHat.Y) - markUV.Y + FullSize.Height / 2), uvHatPen, gPanel);

            }
            if (WantUVHatCross && markUVHatCross.X > 0)
            {
                // Draws a blue marker around the cross-validated mark
                // but only part of it may show relative to CenterUV.
                DrawPOI(new Point((int)Math.Round(markUVHatCross.X) - markUV.X + FullSize.Width / 2,
                                  (int)Math.Round(markUVHatCross.Y) - markUV.Y + FullSize.Height / 2), uvHatCrossPen, gPanel);

            }
            // The search rectangle is drawn only when it differs from the full box.
            if (SearchSize != FullSize)
            {
                // draw rectangle around searched area
                gPanel.DrawRectangle(subRectPen,
                                     FullSize.Width / 2 - SearchSize.Width / 2,
                                     FullSize.Height / 2 - SearchSize.Height / 2,
                                     SearchSize.Width, SearchSize.Height);
            }
            // Set the MarkBox's image to the buffer bitmap, which has crosshairs drawn
            Image = bufferBmp;      // may be needed inside this module
            gPanel.Dispose();
            Refresh();              // may be needed outside this module
        } // end of DrawPointsOfInterest

        private void DrawPOI(Point P, Pen Pen, Graphics G)
        {
            // draw a small square marker so we can see exactly that the
            // mark we put on the screen is really centered on its geometrical center:
            G.DrawRectangle(Pen, P.X - 3, P.Y - 3, 7, 7);
            G.DrawRectangle(Pen, P.X, P.Y, 1, 1);
            // MarkType.None has no template, so a generic plus with a gap around the centre square
            // is drawn.
            if (type == MarkType.None)
            {
                G.DrawLine(Pen, P.X - 20, P.Y, P.X - 3, P.Y);
                G.DrawLine(Pen, P.X + 4, P.Y, P.X + 20, P.Y);
                G.DrawLine(Pen, P.X, P.Y - 20, P.X, P.Y - 3);
                G.DrawLine(Pen, P.X, P.Y + 4, P.X, P.Y + 20);

                return;
            }
            //
            //   Draw the pixels of the mark outside the center square.
            //
            BuildMarkPixels();

            foreach (Point pt in markPixels)
            {
                // Template pixels inside the 7x7 centre square are skipped so the centre stays
                // visible.
                if (pt.X < -4 || pt.X > 4 || pt.Y < -4 || pt.Y > 4)
                    G.DrawRectangle(Pen, P.X + pt.X, P.Y + pt.Y, 1, 1);
            }
        } // end of DrawPOI

        #endregion


    } // end of class MarkBox

} // end of namespace ThemaG
