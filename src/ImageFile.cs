using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;

namespace ThemaG
{
	/// <summary>
	/// Manage calls to image library and responses.  This opens a big .tif scan and its thumbnail and extracts rectangles and swaths from them.
	/// </summary>
	public class ImageFile
    {
		/// <summary>
		/// Holds the thumbnail after LoadImages; it is always 24bpp RGB by then, so the pixel
		/// copies below can step one BmpPixel per pixel.
		/// </summary>
		public Bitmap ThumbImage; // shrunken and RGB version

		int scanHeight;
		int scanWidth;
		int thumbWidth;
		int thumbHeight;

		FileStream file;
		string scanFileName;
		string thumbFileName;

		int scanBytesPerPixel;
		int scanBandsPerPixel;
		int scanBitsPerBand;
		int scanBytesPerRow;
		/// <summary>
		/// Byte offset in the scan file of the first byte of each image row, indexed by row number;
		/// built at the end of LoadTifFile.
		/// </summary>
		long[] scanLineOffsets;

		/// <summary>
		/// Get and Set ScanHeight
		/// </summary>
		public int ScanHeight
		{
			get
			{
				return scanHeight;
			}
			set
			{
			}
		}

		/// <summary>
		/// Get and Set ScanWidth
		/// </summary>
		public int ScanWidth
		{
			get
			{
				return scanWidth;
			}
			set
			{
			}
		}

		/// <summary>
		/// Get and Set ThumbHeight
		/// </summary>
		public int ThumbHeight
		{
			get
			{
				return thumbHeight;
			}
			set
			{
			}
		}

		/// <summary>
		/// Get and set ThumbWidth
		/// </summary>
		public int ThumbWidth
		{
			get
			{
				return thumbWidth;
			}
			set
			{
			}
		}
		/// <summary>
		/// Get and set ScanFileName
		/// </summary>
		public string ScanFileName
		{
			get
			{
				return this.scanFileName;
			}
			set
			{
			}
		}

		/// <summary>
		/// Get and set ThumbFileName
		/// </summary>
		public string ThumbFileName
		{
			get
			{
				return this.thumbFileName;
			}
			set
			{
			}
		}

		/// Close Files
		/// 
		/// 
		/// 
		/// Closes the full scale scan file if it is open
		/// 
		/// Returns true if closed, false if not
		public bool CloseFiles()
		{
			// The stream is not set to null after closing, so a second call also returns true.
			if (file != null)
			{
				file.Close();
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Opens the full image scan, then loads the thumbnail as ThumbImage.  Returns ThumbImage, or null on failure.
		/// </summary>
		public Bitmap LoadImages(string scanFileName, string thumbFileName)
		{
			Bitmap retBmp;
			// The scan file is opened first. The thumbnail is read only if the scan opens, and a
			// thumbnail failure leaves the scan stream open.
			if (LoadScanImage(scanFileName))
			{
				try 
				{
					this.ThumbImage = new Bitmap(thumbFileName);

					// this is prime bmp20 file, maybe others.  All are 8bpp RGB (but with a blank pallette because RGB...)
					if (ThumbImage.PixelFormat != PixelFormat.Format24bppRgb)
					{
						// ConvertToRGB locks ThumbImage itself, not its argument, so ThumbImage
						// must still refer to the original here. The original is disposed only
						// after the copy exists.
						Bitmap original = ThumbImage;
						ThumbImage = ConvertToRGB(original);
						original.Dispose();
					}
			
					// The name and size are recorded only once the thumbnail has loaded and been
					// converted.
					this.thumbFileName = thumbFileName;
					thumbHeight = ThumbImage.Height;
					thumbWidth = ThumbImage.Width;
					retBmp = ThumbImage;
				}
				catch
				{
					MessageBox.Show("Error loading thumnail");
					retBmp = null;
				}
			}
			else
			{
				MessageBox.Show("Error loading " + scanFileName);
				return null;
			}
			return retBmp;
		}

		/// Load Scan
		/// 
		/// 
		/// 
		/// Loads full size image into file stream for partial image extraction
		/// 
		public bool LoadScanImage(string fileName)
		{
            scanFileName = fileName;
			return LoadTifFile(scanFileName);
        }





        /// <summary>
        /// extracts a rectangle from the ThumbImage and returns the raster as a Bitmap.  Safe version
        /// </summary>
        public Bitmap ExtractThumbRectangleSlow(Rectangle R)
		{
			// A rectangle larger than the thumbnail in either dimension becomes the whole
			// thumbnail. Otherwise it keeps its size and is shifted inside. Example: thumbHeight
			// 400, Y 380, Height 50 gives Bottom 430, so Y moves to 350.
			if (R.Width > thumbWidth || R.Height > thumbHeight)
			{
				R = new Rectangle(0, 0, thumbWidth, thumbHeight);
			}
			else
			{
				if (R.Top < 0)
					R.Y = 0;
				if (R.Bottom > thumbHeight - 1)
					R.Y = thumbHeight - R.Height;
				if (R.Left < 0)
					R.X = 0;
				if (R.Right > thumbWidth - 1)
					R.X = thumbWidth - R.Width;
			}
			return ThumbImage.Clone(R, PixelFormat.Format24bppRgb);
		}

        /// <summary>
        /// extracts a rectangle from the ThumbImage and returns the raster as a Bitmap. Fast version
        /// </summary>
        public unsafe Bitmap ExtractThumbRectangle(Rectangle rect)
        {
			// Same clamping as ExtractThumbRectangleSlow: the size is kept unless it exceeds the
			// thumbnail.
			if (rect.Width > thumbWidth || rect.Height > thumbHeight)
			{
				rect = new Rectangle(0, 0, thumbWidth, thumbHeight);
			}
			else
			{
				if (rect.Top < 0)
					rect.Y = 0;
				if (rect.Bottom > thumbHeight - 1)
					rect.Y = thumbHeight - rect.Height;
				if (rect.Left < 0)
					rect.X = 0;
				if (rect.Right > thumbWidth - 1)
					rect.X = thumbWidth - rect.Width;
			}
			Bitmap retBmp = new Bitmap(rect.Width, rect.Height);
			// Both bitmaps are locked as 24bpp so the rows can be copied pixel by pixel. GDI+
			// converts to and from the stored formats on lock and unlock.
			System.Drawing.Imaging.BitmapData srcData = this.ThumbImage.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            System.Drawing.Imaging.BitmapData dstData = retBmp.LockBits(new Rectangle(0, 0, rect.Width, rect.Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);

            for (int j = 0; j < rect.Height; j++)
            {
                // Rows start at Scan0 + Stride * j because GDI+ pads each row to a multiple of 4
                // bytes. Stepping by Width alone would drift.
                BmpPixel* ptrS = (BmpPixel*)((Int64)srcData.Scan0 + srcData.Stride * j);
                BmpPixel* ptrD = (BmpPixel*)((Int64)dstData.Scan0 + dstData.Stride * j);

                for (int i = 0; i < rect.Width; i++)
                {
					*ptrD = *ptrS;
                    ptrS++;
                    ptrD++;
                }
            }
            retBmp.UnlockBits(dstData);
            this.ThumbImage.UnlockBits(srcData);
            return retBmp;
        }

        /// <summary>
        /// Extracts a rectangle from the full scan file and returns it as a 24 BitPerPixel Bitmap.
        /// </summary>
        public unsafe Bitmap ExtractScanRectangle(Rectangle rect)
		{
			// Packed 1-bit scans use their own reader. scanBytesPerPixel is 0 for them, so the
			// byte arithmetic below does not apply.
			if (scanBitsPerBand < 8)
				return Extract1BitScanRectangle(rect);
            try
			{
				// Same clamping rule as the thumbnail extractors, using the full scan size.
				if (rect.Width > scanWidth || rect.Height > scanHeight)
				{
					rect = new Rectangle(0, 0, scanWidth, scanHeight);
				}
				else
				{
					if (rect.Top < 0)
						rect.Y = 0;
					if (rect.Left < 0)
						rect.X = 0;
					if (rect.Bottom > scanHeight - 1)
						rect.Y = scanHeight - rect.Height;
					if (rect.Right > scanWidth - 1)
						rect.X = scanWidth - rect.Width;

				}
				Bitmap retBmp = new Bitmap(rect.Width, rect.Height);


				long offset;
				byte[] buffer = new byte[rect.Width * scanBytesPerPixel];

				System.Drawing.Imaging.BitmapData bmpDataRet = retBmp.LockBits(new Rectangle(0, 0, rect.Width, rect.Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
				for (int j = 0; j < rect.Height; j++)
				{  
					// Start of row Top + j plus Left whole pixels. This holds because rows are
					// stored contiguously and uncompressed, which LoadTifFile enforces.
					offset = scanLineOffsets[rect.Top + j] + scanBytesPerPixel*rect.Left;
						file.Seek(offset, SeekOrigin.Begin);
						file.Read(buffer, 0, rect.Width * scanBytesPerPixel);  // go across a row

					BmpPixel* pB = (BmpPixel*)((Int64)bmpDataRet.Scan0 + bmpDataRet.Stride * j); 

					if(scanBytesPerPixel == 3)
					{ 
						// File bytes are in R, G, B order and go to the matching BmpPixel fields.
						for (int i = 0; i < 3 * rect.Width; i+=3)
						{
							(*pB).red = buffer[i];
							(*pB).green = buffer[i+1];
							(*pB).blue = buffer[i+2];
							pB++;
						}
					}
					else // only one byte/pixel
					{
						for(int i = 0; i < rect.Width; i++)
						{
							(*pB).blue = (*pB).green = (*pB).red = buffer[i]; 
							pB++;
						}
					
					}
				}
				retBmp.UnlockBits(bmpDataRet);
				return retBmp;
			}
			catch
			{
				// The rectangle reported is the one after clamping.
				string ss = String.Format("Problem extracting rectangle (l,t,r,b,w,h):\n {0:d5} {1:d5} {2:d5} {3:d5} {4:d5} {5:d5}", rect.Left, rect.Top, rect.Right, rect.Bottom, rect.Width, rect.Height) + Environment.NewLine;
				MessageBox.Show(ss);
				return null;
			}
		}
        /// <summary>
        /// Extract a portion of a 1 bit raster as a 24 BitPerPixel Bitmap.
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        private unsafe Bitmap Extract1BitScanRectangle(Rectangle rect)
		{
            // we know this is a 1 bit tif file


            int icx, shft;
			try
			{
				// make sure rectangle is in bounds
				if (rect.Width > scanWidth || rect.Height > scanHeight)
				{
					rect = new Rectangle(0, 0, scanWidth, scanHeight);
				}
				else
				{
					if (rect.Top < 0)
						rect.Y = 0;
					if (rect.Left < 0)
						rect.X = 0;
					if (rect.Bottom > scanHeight - 1)
						rect.Y = scanHeight - rect.Height;
					if (rect.Right > scanWidth - 1)
						rect.X = scanWidth - rect.Width;

				}
				Bitmap retBmp = new Bitmap(rect.Width, rect.Height);

				// 1 byte is 8 pixels : a row with the specified width rounds up to this many bytes
				int firstBit = rect.Left % 8;
				int nm = Math.Max(1, (firstBit + rect.Width + 7) / 8);
				long offset;
				byte[] buffer = new byte[nm];  // make a row of bytes, 1 byte = 8 bits = 8 pixels
				byte bitMask;

				System.Drawing.Imaging.BitmapData bmpDataRet = retBmp.LockBits(new Rectangle(0, 0, rect.Width, rect.Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);

				// for each row: start at file offset position scanlineoffsets[row+...] + left/8
				for (int j = 0; j < rect.Height; j++)
				{
					// Seeks to the byte holding pixel Left. firstBit then selects the bit inside
					// it.
					offset = scanLineOffsets[rect.Top + j] + rect.Left / 8;
					file.Seek(offset, SeekOrigin.Begin);
					file.Read(buffer, 0, nm);  // go across a row

					BmpPixel* pB = (BmpPixel*)((Int64)bmpDataRet.Scan0 + bmpDataRet.Stride * j);

					// for each column:  at column icx, use a mask to select the pixel either on or off (255,255,255) or (0, 0, 0)
					for (int i = 0; i < rect.Width; i++)
					{
						icx = (firstBit + i) / 8;
						shft = firstBit + i - icx * 8;
						// Pixels are packed most significant bit first, so bit offset 0 is mask
						// 0x80 and offset 7 is 0x01.
						bitMask = (byte)(1 << (7 - shft));
						// A set bit becomes white (255) and a clear bit black. This matches
						// photometric value 1, black is zero, which LoadTifFile accepts.
						if ((buffer[icx] & bitMask) > 0)
						{
							(*pB).blue = (*pB).green = (*pB).red = 255;
						}
						else
						{
							(*pB).blue = (*pB).green = (*pB).red = 0;
						}
						pB++;
					}
				}
				retBmp.UnlockBits(bmpDataRet);
				return retBmp;
			}
			catch
			{
				string ss = String.Format("Problem extracting rectangle (l,t,r,b,w,h):\n {0:d5} {1:d5} {2:d5} {3:d5} {4:d5} {5:d5}", rect.Left, rect.Top, rect.Right, rect.Bottom, rect.Width, rect.Height) + Environment.NewLine;
				MessageBox.Show(ss);
				return null;
			}

		}
        /// <summary>
        ///  for image mapping slice a swath of the scan (1-bit, 8-bit grey or 24-bit RGB) and return it organized as BmpPixels. Red, Blue, and Green channels are available.
        /// </summary>
        public BmpPixel[,] ExtractScanSwath(int SwathTop, int SwathHeight)
		{
			if (scanBitsPerBand < 8)
				return Extract1BitScanSwath(SwathTop, SwathHeight);
            int row, col;
			// -999 marks a failure before the row or column loop started, as shown in the error
			// text.
			row = col = -999;
			try
			{
				// The swath must lie entirely within the scan. It always spans the full scan width
				// and is indexed [row, col].
				if ((SwathTop < 0) || (SwathTop + SwathHeight > scanHeight))
				{
					MessageBox.Show(String.Format("Bad swath arguments. SwathTop, SwathHeight are: {0:d5} {1:d5}", SwathTop, SwathHeight));
					return null;
				}
				BmpPixel[,] Swath = new BmpPixel[SwathHeight, scanWidth];
				byte[] buffer = new byte[scanWidth * scanBytesPerPixel];

				for (row = 0; row < SwathHeight; row++)
				{
					file.Seek(this.scanLineOffsets[SwathTop + row], SeekOrigin.Begin);
					file.Read(buffer, 0, scanWidth * scanBytesPerPixel);
					for (col = 0; col < scanWidth; col++)
					{
						if (scanBytesPerPixel == 3)
						{
							Swath[row, col].red = buffer[3 * col];
							Swath[row, col].green = buffer[3 * col + 1];
							Swath[row, col].blue = buffer[3 * col + 2];
						}
						else // only one byte/pixel
						{
							Swath[row, col].red = Swath[row, col].green = Swath[row, col].blue = buffer[col];
						}
					}
				}
				return Swath;
			}
			catch
			{
				string ss = String.Format("Problem extracting swath, top, height, row, col:" + Environment.NewLine + "{0:d5} {1:d5} {2:d5} {3:d5}" + Environment.NewLine, SwathTop, SwathHeight, row, col);
					MessageBox.Show(ss);
				return null;
			}
		}

        /// <summary>
        /// For image mapping slice a swath of a 1 BitPerSample image and return it organize as BmpPixels. BmpPixel is a structure with R,G, and B color.
        /// </summary>
        public BmpPixel[,] Extract1BitScanSwath(int SwathTop, int SwathHeight)
		{
			int col, row;
			int icx, shft;
			byte bitMask;

            col = row = -999;
			try
			{
				if ((SwathTop < 0) || (SwathTop + SwathHeight > scanHeight))
				{
					MessageBox.Show(String.Format("Bad swath arguments. SwathTop, SwathHeight are: {0:d5} {1:d5}", SwathTop, SwathHeight));
					return null;
				}
				// number of bytes in a row
				int nm = (int)Math.Ceiling(scanWidth / 8.0);

				BmpPixel[,] Swath = new BmpPixel[SwathHeight, scanWidth];
				byte[] buffer = new byte[nm];  // make a row of bytes, 1 byte = 8 bits = 8 white pixels

				for (row = 0; row < SwathHeight; row++)
				{
					long offset = this.scanLineOffsets[SwathTop + row];

					file.Seek(offset, SeekOrigin.Begin);
					file.Read(buffer, 0, nm);

					// make a swath row of pixels either (0,0,0) or (255,255,255)
					for (col = 0; col < scanWidth; col++)
					{
						// Byte col / 8 and bit col % 8, most significant bit first, the same
						// layout as Extract1BitScanRectangle.
						icx = col / 8;
						shft = col - icx * 8;
						bitMask = (byte)(1 << (7 - shft));
						if ((buffer[icx] & bitMask) > 0)
						{
							// BmpPixel is a structure that has red, green and blue values
							Swath[row, col].red = Swath[row, col].green = Swath[row, col].blue = 255;
						}
						else
						{
							Swath[row, col].red = Swath[row, col].green = Swath[row, col].blue = 0;
						}
					}
				}
				return Swath;
			}
			catch
			{
				string ss = String.Format("Problem extracting swath, top, height, row, col:" + Environment.NewLine + "{0:d5} {1:d5} {2:d5} {3:d5}" + Environment.NewLine, SwathTop, SwathHeight, row, col);
					MessageBox.Show(ss);
				return null;
			}
		}

        /// <summary>
        ///  Convert the thumbnail bitmap of arbitrary input format to an RGB, 3 byte per pixel output bitmap.
        /// </summary>
        private unsafe Bitmap ConvertToRGB(Bitmap oldBitmap)
		{
			// convert thumbnail to true rgb to simplify pixel mapping
			Rectangle rect = new Rectangle(0, 0, oldBitmap.Width, oldBitmap.Height);
			Bitmap retBmp = new Bitmap(rect.Width, rect.Height, PixelFormat.Format24bppRgb);
			// Locking as 24bpp makes GDI+ convert whatever format the source has. This reads
			// ThumbImage, so the caller must pass ThumbImage.
			BitmapData srcData = ThumbImage.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
			BitmapData dstData = retBmp.LockBits(new Rectangle(0, 0, rect.Width, rect.Height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);

			for (int j = 0; j < rect.Height; j++)
			{
				BmpPixel* ptrS = (BmpPixel*)((Int64)srcData.Scan0 + srcData.Stride * j);
				BmpPixel* ptrD = (BmpPixel*)((Int64)dstData.Scan0 + dstData.Stride * j);

				for (int i = 0; i < rect.Width; i++)
				{
					*ptrD = *ptrS;
					ptrS++;
					ptrD++;
				}
			}
			retBmp.UnlockBits(dstData);
			ThumbImage.UnlockBits(srcData);
			return retBmp;
		}

		// Load all scan files, not just orange and black
		private bool LoadTifFile(string fileName)
		{
			string typeName, tagName, ss;
			int numEntries, tType, tag, n, nStrips;
			long numValues, offset, numOffsets, valueOffset;
			List<string> lstTifInfo = new List<string>();
            Dictionary<int, string> TagList = new Dictionary<int, string>
            {
                { 254, "NewSubFileType" },
                { 255, "SubFileType" },
                { 256, "ImageWidth" },
                { 257, "ImageLength" },
                { 258, "BitsPerSample" },
                { 259, "Compression" },
                { 262, "Photometric" },
                { 273, "StripOffsets" },
                { 274, "Orientation" },
                { 277, "SamplesPerPixel" },
                { 278, "RowsPerStrip" },
                { 279, "StripByteCounts" },
                { 282, "XResolution" },
                { 283, "YResolution" },
                { 284, "PlanarConfig" },
                { 296, "ResolutionUnit" },
                { 305, "Software" },
                { 306, "DateTime" },
                { 339, "SampleFormat" },
                { 700, "XMP" },
                { 33550, "ModelPixelScale" },
                { 33922, "ModelTiePoint" },
                { 34377, "Photoshop" },
                { 34665, "ExifIFD" },
                { 34735, "GeoKeyDirectory" },
                { 34736, "GeoDoubleParamsTag" },
                { 34737, "GeoAsciiParams" },
            };
            //tag names http://www.awaresystems.be/imaging/tiff/tifftags/search.html
            //34377 photoshop tag     https://www.awaresystems.be/imaging/tiff/tifftags/photoshop.html
            Dictionary<int, string> DataTypeList = new Dictionary<int, string>
            {
                { 1, "Byte" },
                { 2, "String" },
                { 3, "Short" },
                { 4, "Long" },
                { 5, "Rational" },
                { 6, "Signed Byte" },
                { 7, "8-bit chunk Bytes" },
                { 8, "Signed Short" },
                { 9, "Signed Long" },
                { 10, "Signed Rational" },
                { 11, "Float" },
                { 12, "Double" },
            };

			List<long> validPhotometric = new List<long>(new long[] {1,2});
			List<long> validCompression = new List<long>(new long[] {1});
			List<long> validSamplesPerPixel = new List<long>(new long[] {1,3});
			List<long> valid1Bitsize = new List<long>(new long[] { 1, 8 });

			int rowsPerStrip= 1;
			long[] stripOffsets = new long[1];
			scanLineOffsets = new long[1];

			byte[] vals = null;
			long [] intVals = null;
			double [] dblVals = null;

			try
			{
				// The stream stays open in the field so the Extract methods can seek into it
				// later. It is closed only by CloseFiles.
				file = File.OpenRead(fileName);

				// The reader is never disposed because that would also close the stream. It always
				// reads little-endian, so the byte-order mark below is read past and not acted on.
				BinaryReader ff = new BinaryReader(file);

				// read the two bytes mark "II" or "MM".
				ff.ReadInt16();

				//Load TIFF File - get IFD0 Offset
				int fileType = ff.ReadInt16();
				// 42 is the TIFF version number.
				if (fileType != 42 && fileType != 12)
				{
					MessageBox.Show("Invalid Tiff indicator (not 42)");
					return false;
				}
				offset = ff.ReadInt32();

				//Read IFD0
				file.Seek(offset, SeekOrigin.Begin);
				// IFD0 is a 2-byte entry count followed by 12-byte entries: tag (2), type (2),
				// count (4), and value or value offset (4).
				numEntries = ff.ReadInt16();

                 //scan the numbered entries and extract data
                for (int i = 0; i < numEntries; i++)
                {
                    // Each entry is sought explicitly because reading an out-of-line value moves
                    // the stream elsewhere. Example: IFD at 8, entry 3 starts at 8 + 2 + 36 = 46.
                    file.Seek(offset + 2 + 12 * i, SeekOrigin.Begin);
                    tag = ff.ReadUInt16();
                    tType = ff.ReadUInt16();
                    numValues = ff.ReadInt32();

                    // a tag cannot hold more values than there are bytes in the file
                    if (numValues < 0 || numValues > file.Length)
                        return false;

                    // side effect: look up a tag name
                    if (TagList.ContainsKey(tag))
                        tagName = TagList[tag];
                    else
                        tagName = "Unknown";

                    //side effect: look up a datatype name
                    if (!DataTypeList.ContainsKey(tType))
                        typeName = "unknown data type";
                    else
                        typeName = DataTypeList[tType];

					// side effect: deduce number of bytes for the entries for this tag
					//     then allocate an array of the correct type.
					// byte num 1, ASCII num 2, short 3, long, rational 5, signed byte 6, 8-bit bytes 7, signed short 8, signed long 9, s rational 10, float 11, double 12

					if (typeName == "Byte")
					{
						// numOffsets is the size in bytes of all values of this entry. It decides
						// whether they sit inline or elsewhere.
						numOffsets = numValues;
						vals = new byte[numValues];
					}
					else if (typeName == "String")
					{
						numOffsets = numValues;
						vals = new byte[numValues];
					}
					else if (typeName == "Short")
					{
						numOffsets = 2 * numValues;
						intVals = new long[numValues];
					}
					else if (typeName == "Long")
					{
						numOffsets = 4 * numValues;
						intVals = new long[numValues];
					}
					else if (typeName == "Rational")
					{
						numOffsets = 8 * numValues;
						intVals = new long[numValues];
					}
					else if (typeName == "Signed Byte")
					{
						numOffsets = numValues;
						vals = new byte[numValues];
					}
					else if (typeName == "8-bit chunk Bytes")
					{
						numOffsets = numValues;
						vals = new byte[numValues];
					}
					else if (typeName == "Signed Short")
					{
						numOffsets = 2 * numValues;
						intVals = new long[numValues];
					}
					else if (typeName == "Signed Long")
					{
						numOffsets = 4 * numValues;
						intVals = new long[numValues];
					}
					else if (typeName == "Signed Rational")
					{
						numOffsets = 8 * numValues;
						intVals = new long[numValues];
					}
					else if (typeName == "Float")
					{
						numOffsets = 4 * numValues;
						dblVals = new double[numValues];
					}
					else if (typeName == "Double")
					{
						numOffsets = 8 * numValues;
						dblVals = new double[numValues];
					}
					else
					{
						numOffsets = numValues;
						intVals = new long[numValues];
					}

					// Values of 4 bytes or less sit inline in the entry's last field, where the
					// stream already is. Example: 2 Shorts (4 bytes) are inline, while 3 Shorts (6
					// bytes) are read from the stored offset.
					if (numOffsets > 4)
					{
						// if the entries don't fit in 4 bytes there's an offset for it
						valueOffset = ff.ReadInt32();
						file.Seek(valueOffset, SeekOrigin.Begin);
					}

					string dataType = "unknown type";
                    // read the correct number of datums of the correct size
    
                    for (int j = 0; j < numValues; j++)
					{
						// Contains also matches "Signed Byte" and "8-bit chunk Bytes". The order
						// of these tests matters, and a new type name containing one of these
						// words would fall into the earlier branch.
						if (typeName.Contains("Byte"))
						{
							vals[j] = ff.ReadByte();
							dataType = "byte";
						}
						else if (typeName.Contains("String"))
						{
							vals[j] = ff.ReadByte();
							dataType = "byte";
						}
						else if (typeName.Contains("Long"))
						{
							intVals[j] = ff.ReadInt32();
							dataType = "long";
						}
						else if (typeName.Contains("Rational"))
						{
							intVals[j] = ff.ReadInt32();
							dataType = "long";
						}
						else if (typeName.Contains("Short"))
						{
							// Only "Short" is unsigned here; "Signed Short" also reaches this
							// branch and is read signed.
							intVals[j] = typeName == "Short" ? (long)ff.ReadUInt16() : ff.ReadInt16();
							dataType = "long";
						}
						else if (typeName.Contains("Float"))
						{
							dblVals[j] = ff.ReadSingle();
							dataType = "double";
						}
						else if (typeName.Contains("Double"))
						{
							dblVals[j] = ff.ReadDouble();
							dataType = "double";
						}
						else
						{
							// For an unlisted type dataType stays "unknown type", and the summary
							// below prints that text in place of values.
							intVals[j] = ff.ReadInt32();
						}
					}
                    // just summarize the results - start with tag number and tag name
                    ss = Convert.ToString(tag) + " (" + tagName + "): ";
					// print first four results
					for (int k = 0; k < Math.Min(4, numValues); k++)
					{
						if (dataType == "byte")
							ss += Convert.ToString(vals[k]);
						else if (dataType == "long")
							ss += Convert.ToString(intVals[k]);
						else if (dataType == "double")
							ss += Convert.ToString(dblVals[k]);
						else
							ss += dataType;
						ss += " ";
					}
					if (numValues > 4)
						ss += String.Format(" + {0} others", numValues - 4);

                    lstTifInfo.Add(ss);

                    // Side effect: some of the tags are so important they need to be kept
					//   for reuse by this method or later by extract()
					if (tagName == "ImageWidth")
					{
						scanWidth = (int)intVals[0];
					}
					else if (tagName == "ImageLength")
					{
						// Bounded by the file length before it sizes the per-row offset array.
						scanHeight = (int)intVals[0];
						if (scanHeight < 0 || scanHeight > file.Length)
							return false;
						// allocate vector for scanline offsets based on number of rows
						this.scanLineOffsets = new long[scanHeight];
					}
					else if (tagName == "StripOffsets")
					{
						stripOffsets = new long[numValues];

						for (n = 0; n < numValues; n++)
						{
							stripOffsets[n] = intVals[n];
						}
					}
					else if (tagName == "RowsPerStrip")
					{
						rowsPerStrip = (int)intVals[0];
					}
					else if (tagName == "BitsPerSample")
					{
						// Every band must be 1 or 8 bits; the last band's size is kept.
						for (n = 0; n < numValues; n++)
						{
							if(!valid1Bitsize.Contains(intVals[n]))
							{
								MessageBox.Show("Can only process 1 or 8 bits/channel files");
								return false;
							}
							else
								this.scanBitsPerBand = (int)intVals[n];
						}

					}
					else if (tagName == "Photometric")
					{
						// Only 1 (black is zero) and 2 (RGB) are accepted.
						if (!validPhotometric.Contains(intVals[0]))
						{
							MessageBox.Show("Can only process black is zero or RGB tif files");
							return false;
						}


					}
					else if (tagName == "Compression")
					{
						// Only 1, uncompressed, is accepted. The row offset arithmetic below
						// depends on it.
						if (!validCompression.Contains(intVals[0]))
						{
							MessageBox.Show("Can only process uncompressed tif files");
							return false;
						}
					}
					else if (tagName == "SamplesPerPixel")
					{
                        if (validSamplesPerPixel.Contains(intVals[0]))
                            this.scanBandsPerPixel = (int)intVals[0];
                        else
                        {
                            MessageBox.Show("Can only process tif files with 1 or 3 bytes/channel");
                            return false;
                        }
                    }

					// End loop - go back and read the next (12 byte) tag
				}

				// calculate the scanLineOffsets

				this.scanBytesPerRow = (scanWidth * scanBitsPerBand * scanBandsPerPixel + 7) / 8;
				// Integer division makes this 0 for 1-bit scans, 1 for 8-bit grey and 3 for 8-bit
				// RGB.
				this.scanBytesPerPixel = scanBitsPerBand * scanBandsPerPixel / 8;

				// A zero rowsPerStrip would divide by zero below. A short offset array means no
				// ImageLength tag was seen, leaving the length-1 array from the start.
				if (rowsPerStrip == 0 || scanLineOffsets.Length < this.scanHeight)
					return false;

				for (int k = 0; k < this.scanHeight; k++)
				{
					// Row k lies in strip k / rowsPerStrip at row k % rowsPerStrip within it.
					// Example: 16 rows per strip, k = 37 gives stripOffsets[2] + 5 *
					// scanBytesPerRow.
					nStrips = k / rowsPerStrip;
					if (nStrips < 0 || nStrips >= stripOffsets.Length)
						return false;
					scanLineOffsets[k] = stripOffsets[nStrips];
					int mscl = k - nStrips * rowsPerStrip;
					scanLineOffsets[k] += mscl * scanBytesPerRow;
				}
			return true;
			}
			catch
			{
				// Any read or parse error reports failure, and the stream opened above is left
				// open.
				return false;
			}
		}

	}

}
