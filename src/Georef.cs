using System;
using System.Collections.Generic;
using System.Windows.Forms;
using OSGeo.GDAL;

namespace ThemaG
{
    public partial class Georef : Form
    {
        /// <summary>
        /// Set by the Cancel button. It is read between output rows and when the form closes.
        /// </summary>
        public bool canceled;
        public string outputFileName;
        public int umin, umax, vmin, vmax;

        public MapProjection proj;                  
        public ImageFile iFile;
        public LSFitImageToMap lsFit;
        public List<MarkBox> marks;

        /// <summary>
        /// Only stores the inputs. No file is written until OK is clicked.
        /// </summary>
        public Georef(
            string OutputFileName,
            MapProjection Proj,
            ImageFile Ifile, 
            LSFitImageToMap Lsfit, 
            List<MarkBox> Marks,
            int Umin, int Umax, int Vmin, int Vmax)
        {
            InitializeComponent();

            canceled = false;
            outputFileName = OutputFileName;
            umax = Umax;
            vmax = Vmax;
            umin = Umin;
            vmin = Vmin;

            proj = Proj;
            iFile = Ifile;
            lsFit = Lsfit;
            marks = Marks;

            lbl_fileName.Text = "Writing to " + outputFileName;
            lbl_row.Visible = false;
            btn_OK.Enabled = true;
        }

        bool MakeGeorefFile()
        {
            double dlon, dlat;  // output pixel size

            string wkt;

            int outWidth  = umax - umin;
            int outHeight = vmax - vmin;
            int imgHeight = iFile.ScanHeight;
            int imgWidth = iFile.ScanWidth;

            btn_cancel.Enabled = true;
            lbl_row.Text = "";
            lbl_row.Visible = true;

            double lonLo, lonHi, latLo, latHi;
            // The corner (umin, vmax) is taken as the low lon/lat corner and (umax, vmin) as the
            // high one. Swapping them would give negative pixel sizes.
            lsFit.uv2xy(umin, vmax, out lonLo, out latLo);
            lsFit.uv2xy(umax, vmin, out lonHi, out latHi);
            // Example: a span of 2.0 over 1000 columns gives dlon 0.002. If dlat is 0.0015, both
            // become 0.0015 and the width is recomputed as ceil(2.0/0.0015) = 1334 columns. umax
            // must exceed umin and vmax must exceed vmin, or the sizes are zero or negative.
            dlon = (lonHi - lonLo) / outWidth;
            dlat = (latHi - latLo) / outHeight;

            // Make pixel sizes equal (square pixels), picking the smaller
            if (dlon < dlat)
            {
                dlat = dlon;
            }
            else
            {
                dlon = dlat;
            }
            // Recompute output size to cover displayed region
            outWidth = (int)Math.Ceiling((lonHi - lonLo) / dlon);
            // Ceiling keeps the last partial pixel so the whole extent is covered. The raster may
            // reach slightly past lonHi or below latLo.
            outHeight = (int)Math.Ceiling((latHi - latLo) / dlat);

            pbar_row.Minimum = 1;
            pbar_row.Maximum = outHeight;
            // PerformStep runs on rows 0, 100, 200 and so on, so a step of 100 keeps the bar in
            // line with the rows written.
            pbar_row.Step = 100; // update after 100 rows completed
            pbar_row.Value = 1;

            // start making the image

            Driver dr = Gdal.GetDriverByName("GTiff");

            // The file is created or overwritten here, before any pixel is written. It holds three
            // byte bands, filled row by row.
            using (OSGeo.GDAL.Dataset GeorefFile = dr.Create(
                outputFileName, outWidth, outHeight, 3, DataType.GDT_Byte, null))
            {
                // GDAL's geotransform gives the outer corner of the top-left pixel, while the
                // loops place pixel centres at lonLo + j*dlon and latHi - i*dlat. The origin is
                // therefore shifted half a pixel west and north. The negative last term makes rows
                // run southward.
                double[] geotransform = new double[] {
                    lonLo - dlon/2.0,   // xmin - dx/2.0
                    dlon, 
                    0, 
                    latHi + dlat/2.0,   // ymax + dy/2.0
                    0, 
                    -dlat 
                };

                Band rBand = GeorefFile.GetRasterBand(1);
                Band gBand = GeorefFile.GetRasterBand(2);
                Band bBand = GeorefFile.GetRasterBand(3);
                GeorefFile.SetGeoTransform(geotransform);

                proj.SRS.ExportToWkt(out wkt);              
                GeorefFile.SetProjection(wkt);
                if (rb_nearest.Checked)
                {
                    NearestPixel(outHeight, outWidth, imgWidth, imgHeight, lonLo, latHi, dlon, dlat, rBand, gBand, bBand);
                }
                else
                {
                    BilinearInterp(outHeight, outWidth, imgWidth, imgHeight, lonLo, latHi, dlon, dlat, rBand, gBand, bBand);
                }

                lbl_row.Text = String.Format("Finished row {0:d} of {1:d}", outHeight, outHeight);

                // Pending rows are flushed before the dataset is disposed at the end of the using
                // block.
                GeorefFile.FlushCache();
            }                   // end using GeorefFile

            // A cancel stops the row loop early, and the unfinished file is not a success.
            return !canceled;
        }       // end of MakeGeorefFile

        /// <summary>
        /// Gives each output pixel the colour of the nearest source pixel. The scan is read through
        /// swaths of up to window_height rows, extracted as needed.
        /// </summary>
        void NearestPixel(
            int rows, int cols, int imageWidth, int imageHeight, 
            double xmin, double ymax, double dx, double dy,        // lon/lat bounds & deltas
            Band rBand, Band gBand, Band bBand)
        {
            // scan swath height, window location and start (default) values
            //
            // *** These settings depend on the window height of the source image
            // *** (= the window height of the source scan), which is used
            // *** in ExtractScanSwath() to create an image_window
            // *** of height 2*window_margin + window_height, and widest possible width
            // *** window_margin is slightly larger than the maximum image horizontal shear
            // *** (see CAUTION statements below)
            //
            int window_height = 5000;
            // At this height the margin is 250 rows. The swath starts this far above the row that
            // triggered it, so rows reached slightly above it by shear stay inside the same swath.
            int window_margin = (int)(0.05 * window_height);

            // This is above any row index expected, so the first pixel forces an extract.
            int window_start = 1000000;     // initial value, is reset before use
            int nExtracts = 0;              // count number of calls to iFile.ExtractScanSwath()

            //// bitmap pixels from which to interpolate output pixels.
            //// start in extreme row for loops below = values never used
            BmpPixel[,] iPixels = new BmpPixel[1, 1];

            //// pixel color info
            byte[] rRow = new byte[cols];
            byte[] gRow = new byte[cols];
            byte[] bRow = new byte[cols];    // for writing to files, one per color

            //// variables used only in 2 for loops
            double Lon, Lat;    // longitude and latitude for output map pixel
            double X, Y;        // image coordinates of Lon, Lat pixel
            int i, j;           // output row, column
            int iImg, jImg;     // row, column coordinates of point (X,Y) in input image
            int l;              // height of image window to use

            BmpPixel pixel;     // for convenience - value (color) of iPixels[iImg,jImg] 


            //// Initialization
            iPixels[0, 0].red = iPixels[0, 0].green = iPixels[0, 0].blue = 0;

            //// interpolation loops, output rows then output columns, inner loop fastest varying
            //// comments in inner loop clarify which index is row and which is column
            for (i = 0; i < rows && !canceled; i++)
            {
                Lat = ymax - i * dy;

                // update iPixels when point Y is not in [window_start, window_start+window_height-1]
                // that is, define a map window iPixels where to interpolate the current row and all 
                // subsequent rows, starting where we are now, that is at output row i, for several rows

                for (j = 0; j < cols; j++)
                {
                    Lon = xmin + j * dx;
                    lsFit.xy2uv(Lon, Lat, out X, out Y);

                    // Keep X, Y within bitmap coordinates
                    // so that nearest image x,y coordinates iImg,jImg below are within image bounds
                    jImg = (int)Math.Max(Math.Min(Math.Round(X), imageWidth - 2), 0);       // 0 <= jImg <= iwidth-2
                    // Clamping to height-2 keeps iImg - window_start below the swath height l.
                    // Example: height 8000 and iImg 7998 give window_start 7748 and l = min(5000,
                    // 251) = 251, so index 250 is in range.
                    iImg = (int)Math.Max(Math.Min(Math.Round(Y), imageHeight - 2), 0);      // 0 <= iImg <= iheight-2

                    // The test uses window_height, not the shorter l used near the bottom. The
                    // clamp above keeps such rows inside the swath.
                    if (iImg < window_start || iImg > window_start + window_height - 1)
                    {
                        // define a new bitmap window containing iImg, the current bitmap row       
                        nExtracts++;                        // count number of times image window has to be redefined

                        // re-establish the image window to contine points with image row iImg
                        // slightly before current iImg, and widest possible
                        window_start = Math.Max(0, iImg - window_margin);
                        l = Math.Min(window_height, imageHeight - window_start - 1);

                        // CAUTION: the start of the next bitmap window can not be later than the start of the current window.
                        // if the new window would start after its end, the pixel colors would be black

                        // CAUTION: if (window_start + window_height) > bitmap file height, the pixel colors can be black

                        if (window_start + l > imageHeight - 1 || l < 1)
                            MessageBox.Show("wrong rectangle start or height");

                        iPixels = iFile.ExtractScanSwath(window_start, l);

                    }

                    // get the pixel colors from the bitmap swath iPixels = ExtractScanSwath(,) and write to row buffers
                    pixel = iPixels[iImg - window_start, jImg];
                    rRow[j] = pixel.red;
                    gRow[j] = pixel.green;
                    bRow[j] = pixel.blue;

                }
                rBand.WriteRaster(0, i, cols, 1, rRow, cols, 1, 0, 0);
                gBand.WriteRaster(0, i, cols, 1, gRow, cols, 1, 0, 0);
                bBand.WriteRaster(0, i, cols, 1, bRow, cols, 1, 0, 0);

                // update progress bar and allow painting
                if ((i % 100) == 0)
                {
                    pbar_row.PerformStep();
                    lbl_row.Text = String.Format("Finished row {0:d} of {1:d}", i + 1, rows);
                    Application.DoEvents();
                }

            }       // end of main row loop - output image rows

        }       // end of NearestPixel

        //// same algorithm as NearestPixel, but using bilinear interpolation to write output map pixels.
        void BilinearInterp(
            int rows, int cols, int imageWidth, int imageHeight, 
            double xmin, double ymax, double dx, double dy,     // lon / lat bounds and deltas
            Band rBand, Band gBand, Band bBand)
        {
            // scan swath height, window location and start (default) values, see NearestPixel
            int window_height = 5000;
            int window_margin = (int)(0.05 * window_height);

            int window_start = 1000000;     // initial value, is reset before use
            int nExtracts = 0;              // count number of calls to iFile.ExtractScanSwath()

            //// bitmap pixels from which to interpolate output pixels.
            //// start in extreme row for loops below = values never used
            BmpPixel[,] iPixels = new BmpPixel[1, 1];
            BmpPixel pLL, pUL, pUR, pLR;     // four bitmap pixel colors that surround a given output pixel

            double rLeft, gLeft, bLeft, rRight, gRight, bRight;   // colors interpolated on left and right sides of pixel

            // output pixel colors
            byte[] rRow = new byte[cols];       // row buffers written to image file
            byte[] gRow = new byte[cols];
            byte[] bRow = new byte[cols];

            //// interpolation coordinates are i,j
            int jl, jr, it, ib;       // left, right columns and top and bottom rows for interp
            int l;              // image window height

            //// variables used only in loops
            double Lon, Lat;    // longitude and latitude for output map pixel
            double X, Y;        // image coordinates of Lon, Lat pixel

            //// Initialization
            iPixels[0, 0].red = iPixels[0, 0].green = iPixels[0, 0].blue = 0;

            //// interpolation loops, output rows then output columns, inner loop fastest varying
            for (int i = 0; i < rows && !canceled; i++)
            {
                Lat = ymax - i * dy;

                for (int j = 0; j < cols; j++)
                {
                    Lon = xmin + j * dx;
                    lsFit.xy2uv(Lon, Lat, out X, out Y);

                    // Keep X, Y within bitmap coordinates
                    // so that jl, it below are within image bounds
                    X = Math.Max(Math.Min(X, imageWidth - 2), 0);       // 0 <= X <= iwidth-2
                    // Limiting X to width-2 and Y to height-2 keeps jr and ib, one past jl and it,
                    // within the image.
                    Y = Math.Max(Math.Min(Y, imageHeight - 2), 0);        // 0 <= Y <= iheight-2

                    jl = (int)Math.Truncate(X);
                    it = (int)Math.Truncate(Y);
                    jr = jl + 1;
                    ib = it + 1;

                    // Both the top row it and the bottom row ib must lie in the swath to reach all
                    // four neighbours.
                    if (it < window_start || ib > window_start + window_height - 1)
                    {
                        // define a new bitmap window where to obtain 
                        // pixel colors for interpolating output pixels
                        nExtracts++;

                        // re-establish the image window to contine points with image (row) index it
                        // slightly before current it, and widest possible
                        window_start = Math.Max(0, it - window_margin);
                        l = Math.Min(window_height, imageHeight - window_start - 1);

                        // CAUTION: the start of the next bitmap window can not be later than the start of the current window.
                        // if the new window would start after its end, the pixel colors in iPixels would be black

                        // CAUTION: if (window_start + window_height) > bitmap file height, the pixel colors would be black
                        // in the rows beyond the end of the actual image

                        if (window_start + l > imageHeight - 1 || l < 1)
                            MessageBox.Show("wrong rectangle start or height");

                        iPixels = iFile.ExtractScanSwath(window_start, l);
                    }

                    // get colors of surrounding pixels from bitmap
                    pLL = iPixels[Math.Min(ib - window_start, iPixels.GetUpperBound(0)), Math.Max(jl, 0)];
                    pUL = iPixels[Math.Max(it - window_start, 0), Math.Max(jl, 0)];
                    pUR = iPixels[Math.Max(it - window_start, 0), Math.Min(jr, iPixels.GetUpperBound(1))];
                    pLR = iPixels[Math.Min(ib - window_start, iPixels.GetUpperBound(0)), Math.Min(jr, iPixels.GetUpperBound(1))];

                    //// do the bilinear interpolation

                    // interpolate in vertical direction on left and right sides of pixel
                    Y = Y - it;
                    rLeft = ((1 - Y) * pUL.red + Y * pLL.red);
                    gLeft = ((1 - Y) * pUL.green + Y * pLL.green);
                    bLeft = ((1 - Y) * pUL.blue + Y * pLL.blue);
                    rRight = ((1 - Y) * pUR.red + Y * pLR.red);
                    gRight = ((1 - Y) * pUR.green + Y * pLR.green);
                    bRight = ((1 - Y) * pUR.blue + Y * pLR.blue);

                    // interpolate horizontally within pixel, convert to integer
                    Y = X - jl;
                    // The weights sum to 1, so the rounded result stays within 0..255 for the byte
                    // cast.
                    rRow[j] = (byte)(Math.Round((1 - Y) * rLeft + Y * rRight));
                    gRow[j] = (byte)(Math.Round((1 - Y) * gLeft + Y * gRight));
                    bRow[j] = (byte)(Math.Round((1 - Y) * bLeft + Y * bRight));

                }       // end row pixel Lon, Lat loop
                rBand.WriteRaster(0, i, cols, 1, rRow, cols, 1, 0, 0);
                gBand.WriteRaster(0, i, cols, 1, gRow, cols, 1, 0, 0);
                bBand.WriteRaster(0, i, cols, 1, bRow, cols, 1, 0, 0);

                // update progress bar and allow painting
                if ((i % 100) == 0)
                {
                    pbar_row.PerformStep();
                    lbl_row.Text = String.Format("Finished row {0:d} of {1:d}", i + 1, rows);
                    Application.DoEvents();
                }

            }       // end of main row loop - output image rows

        }       // end of BilinearInterp

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            canceled = true;
            DialogResult = DialogResult.Cancel;
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            btn_OK.Enabled = false;
            // A cancel before OK skips writing altogether. btn_OK is disabled so a second click
            // cannot start another pass.
            if (!(canceled) && MakeGeorefFile())
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        private void Georef_FormClosed(object sender, FormClosedEventArgs e)
        {
            // This is keyed on the canceled flag rather than DialogResult. Only a file this form
            // began writing (OK was clicked, which disables it) is deleted; one that was there
            // before is left alone.
            if (canceled && !btn_OK.Enabled)
            {
                // delete the file if canceled, possibly corrupted file
                if (System.IO.File.Exists(outputFileName))
                {
                    System.IO.File.Delete(outputFileName);
                }
            }
        }
    }
}
