/*
 * Estimates the longitude and latitude of a pixel on a map image from reference marks that pair
 * pixel positions with known lon/lat. Each guess ranks the marks by pixel distance to the target,
 * fits a linear mapping through the nearest two or three, applies it to the target pixel and snaps
 * the result to a grid. With a usable projection the fit runs in projected XY and is converted
 * back; otherwise it runs directly in degrees. Each guess from two or more marks also resets the
 * shared rounding steps from the spacing between mark coordinates, so later rounding depends on
 * earlier calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Mapack;

namespace ThemaG
{
    public class LonLatGuesser
    {
        /// <summary>
        /// Working copy of the marks, rebuilt on every guess with two or more marks and left sorted
        /// nearest-first afterwards.
        /// </summary>
        PWORK[] pWork;
        /// <summary>
        /// One mark during a guess: lon/lat, projected XY (filled only on the projection path),
        /// pixel position, and squared pixel distance to the target, which is the sort key.
        /// </summary>
        public struct PWORK
        {
            public Pointd LL;
            public Pointd XY;
            public Point UV;
            public double d;
        }

        /// <summary>
        /// Grid step in minutes of arc; 60 means whole degrees. Zero or negative turns longitude
        /// rounding off.
        /// </summary>
        private double LonRoundMinutes = 60.0;
        public double LongitudeRoundMinutes
        {
            get { return LonRoundMinutes; }
            set { LonRoundMinutes = value; }
        }

        private double LatRoundMinutes = 60.0;
        public double LatitudeRoundMinutes
        {
            get { return LatRoundMinutes; }
            set { LatRoundMinutes = value; }
        }
        public LonLatGuesser(double LonRoundMinutes, double LatRoundMinutes)
        {
            this.LonRoundMinutes = LonRoundMinutes;
            this.LatRoundMinutes = LatRoundMinutes;
        }

        public Pointd GuessLonLat(Point UVnew, List<MarkBox> Marks, string Proj4String)
        {
            MapProjection MP = new MapProjection();
            // Proj4String must not be null. Strings under five characters, or ones the projection
            // rejects, fall back to fitting directly in degrees.
            if (Proj4String.Length < 5 || !MP.SetLLandXY(Proj4String))
            {
                return GuessLonLat(UVnew, Marks);
            }
            return GuessLonLat(UVnew, Marks, MP);
        }

        public Pointd GuessLonLat(Point UVnew, List<MarkBox> Marks, MapProjection Proj)
        {
            // Zero marks give (0,0); a single mark gives its own lon/lat whatever the pixel.
            if (Marks.Count == 0)
            {
                return new Pointd(0.0, 0.0);
            }
            else if (Marks.Count == 1)
            {
                return new Pointd(Marks[0].MarkLonLat.X, Marks[0].MarkLonLat.Y);
            }
            pWork = new PWORK[Marks.Count];
            int i, j;
            for (i = 0; i < Marks.Count; i++)
            {
                pWork[i].LL = Marks[i].MarkLonLat;
                pWork[i].UV = Marks[i].MarkUV;
                // Squared distance is enough for ranking because taking the root keeps the order.
                pWork[i].d = Math.Pow(UVnew.X - Marks[i].MarkUV.X, 2) + Math.Pow(UVnew.Y - Marks[i].MarkUV.Y, 2);
                pWork[i].XY = Proj.LLtoXY(pWork[i].LL);
            }
            // Spacing search works in degrees, starting from the current step, so the step can
            // only shrink before rounding.
            double dL = LonRoundMinutes / 60.0;
            double dP = LatRoundMinutes / 60.0;
            for (i = 0; i < Marks.Count; i++)
            {
                for (j = i + 1; j < Marks.Count; j++)
                {
                    double Lo = Math.Abs(Marks[i].MarkLonLat.X - Marks[j].MarkLonLat.X);
                    double La = Math.Abs(Marks[i].MarkLonLat.Y - Marks[j].MarkLonLat.Y);
                    // The 1e-10 floor skips marks sharing a longitude; otherwise any duplicate
                    // would force the step to zero. Example: longitudes 10.0 and 10.5 give Lo =
                    // 0.5 < 1.0, so dL becomes 0.5 and the step 30 minutes.
                    if (Lo > 1.0e-10 && Lo < dL)
                    {
                        dL = Lo;
                    }
                    if (La > 1.0e-10 && La < dP)
                    {
                        dP = La;
                    }
                }
            }
            // Stored in tenths of a minute; spacing under 0.05 minutes rounds to 0, which switches
            // rounding off for that axis.
            LonRoundMinutes = Math.Round(dL * 60, 1);
            LatRoundMinutes = Math.Round(dP * 60, 1);

            Array.Sort(pWork, delegate (PWORK pA, PWORK pB)
                {
                    return pA.d.CompareTo(pB.d);
                }
            );
            Pointd XYnew = new Pointd(1.0e50, 1.0e50);
            // Exactly two marks use the per-axis scale fit; three or more use an affine fit
            // through the three nearest, with no collinearity screening here.
            if (pWork.Length == 2)
            {
                XYnew = GuessXY(pWork[0].UV, pWork[1].UV, pWork[0].XY, pWork[1].XY, UVnew);
            }
            else
            {
                XYnew = GuessXY(pWork[0].UV, pWork[1].UV, pWork[2].UV, pWork[0].XY, pWork[1].XY, pWork[2].XY, UVnew);
            }
            Pointd ll = Proj.XYtoLL(XYnew);
            // A converted longitude of 1e20 or more is not used; the nearest mark's lon/lat is
            // returned instead.
            if (ll.X < 1.0e20)
            {
                return RoundToMinutes(ll);
            }
            return pWork[0].LL;
        }

        public Pointd GuessLonLat(Point UVnew, List<MarkBox> Marks)
        {
            if (Marks.Count == 0)
            {
                return new Pointd(0.0, 0.0);
            }
            else if (Marks.Count == 1)
            {
                return new Pointd(Marks[0].MarkLonLat.X, Marks[0].MarkLonLat.Y);
            }
            pWork = new PWORK[Marks.Count];
            int i, j;
            double dL = LonRoundMinutes / 60.0;
            double dP = LatRoundMinutes / 60.0;
            for (i = 0; i < Marks.Count; i++)
            {
                pWork[i].LL = Marks[i].MarkLonLat;
                pWork[i].UV = Marks[i].MarkUV;
                pWork[i].d = Math.Pow(UVnew.X - Marks[i].MarkUV.X, 2) + Math.Pow(UVnew.Y - Marks[i].MarkUV.Y, 2);
                for (j = i + 1; j < Marks.Count; j++)
                {
                    double Lo = Math.Abs(Marks[i].MarkLonLat.X - Marks[j].MarkLonLat.X);
                    double La = Math.Abs(Marks[i].MarkLonLat.Y - Marks[j].MarkLonLat.Y);
                    if (Lo > 1.0e-10 && Lo < dL)
                    {
                        dL = Lo;
                    }
                    if (La > 1.0e-10 && La < dP)
                    {
                        dP = La;
                    }
                }
            }
            LonRoundMinutes = Math.Round(dL * 60, 1);
            LatRoundMinutes = Math.Round(dP * 60, 1);

            Array.Sort(pWork, delegate(PWORK p1, PWORK p2)
                {
                    return p1.d.CompareTo(p2.d);
                }
            );
            if (Marks.Count == 2)
            {
                return GuessLL(pWork[0].UV, pWork[1].UV, pWork[0].LL, pWork[1].LL, UVnew);
            }
            // Looks for a third mark that does not share a longitude with both nearest marks, or a
            // latitude with both, since such a triple would make the fit singular.
            for (j = 2; j < Marks.Count && (
            (pWork[0].LL.X == pWork[j].LL.X && pWork[0].LL.X == pWork[1].LL.X) ||
            (pWork[0].LL.Y == pWork[j].LL.Y && pWork[0].LL.Y == pWork[1].LL.Y)
            ); j++)
            {
            }
            // If every candidate fails the test, the third-nearest mark is used anyway.
            if (j >= Marks.Count)
            {
                return GuessLL(pWork[0].UV, pWork[1].UV, pWork[2].UV, pWork[0].LL, pWork[1].LL, pWork[2].LL, UVnew);
            }
            else
            {
                return GuessLL(pWork[0].UV, pWork[1].UV, pWork[j].UV, pWork[0].LL, pWork[1].LL, pWork[j].LL, UVnew);
            }
        }

        private Pointd GuessLL(Point UV0, Point UV1, Point UV2, Pointd LL0, Pointd LL1, Pointd LL2, Point UVnew)
        {
            Pointd XYnew = GuessXY(UV0, UV1, UV2, LL0, LL1, LL2, UVnew);
            return RoundToMinutes(XYnew);
        }

        /// <summary>
        /// Solves A·X = B, where A holds pixel offsets of points 1 and 2 from point 0 and B their
        /// coordinate offsets, giving a 2×2 map from pixel offset to coordinate offset. Example: UV
        /// (0,0),(100,0),(0,100) with XY (0,0),(10,0),(0,-5) give X = [[0.1,0],[0,-0.05]], so UVnew
        /// (50,20) maps to (5,-1).
        /// </summary>
        private Pointd GuessXY(Point UV0, Point UV1, Point UV2, Pointd XY0, Pointd XY1, Pointd XY2, Point UVnew)
        {
            Matrix A = new Matrix(2, 2);
            Matrix X;
            Matrix B = new Matrix(2, 2);
            A[0, 0] = UV1.X - UV0.X;
            A[0, 1] = UV1.Y - UV0.Y;
            A[1, 0] = UV2.X - UV0.X;
            A[1, 1] = UV2.Y - UV0.Y;
            double XX, YY;
            // Collinear or coincident pixel points make A singular; the user is told and the
            // nearest point's coordinates are returned.
            if (Math.Abs(A.Determinant) < 1.0e-06)
            {
                MessageBox.Show(String.Format("Singular A in Ax=b. Determinant:  {0}", A.Determinant), "Non-fatal Error in LonLatGuesser", MessageBoxButtons.OK);
                XX = XY0.X;
                YY = XY0.Y;
            }
            else
            {
                B[0, 0] = XY1.X - XY0.X;
                B[0, 1] = XY1.Y - XY0.Y;
                B[1, 0] = XY2.X - XY0.X;
                B[1, 1] = XY2.Y - XY0.Y;
                X = A.Solve(B);
                // Row 0 of X scales the U offset and row 1 the V offset; column 0 builds X and
                // column 1 builds Y.
                XX = XY0.X + X[0, 0] * (UVnew.X - UV0.X) + X[1, 0] * (UVnew.Y - UV0.Y);
                YY = XY0.Y + X[0, 1] * (UVnew.X - UV0.X) + X[1, 1] * (UVnew.Y - UV0.Y);
            }
            return new Pointd(XX, YY);
        }

        /// <summary>
        /// Fits each axis separately from two points. Pixel coordinates are integers, so the 0.001
        /// test means both points share a column or row, and that axis's step becomes 0.
        /// </summary>
        private Pointd GuessXY(Point UV0, Point UV1, Pointd P0, Pointd P1, Point UVnew)
        {                
            double X, Y;
            double XStepU = Math.Abs(UV1.X - UV0.X) < 0.001 ? 0.0 : (P1.X - P0.X) / (UV1.X - UV0.X);            
            double YStepV = Math.Abs(UV1.Y - UV0.Y) < 0.001 ? 0.0 : (P1.Y - P0.Y) / (UV1.Y - UV0.Y);
            if (Math.Abs(YStepV) > 1.0E-20)
            {
                Y = P0.Y + (UVnew.Y - UV0.Y) * YStepV;
            }
            else
            {
                // With no row difference, Y borrows the X step's size with a negative sign, so Y
                // falls as V grows. Example: UV (0,0),(100,0), P (0,0),(10,5), UVnew (20,30) give
                // X = 2 and Y = -3. If both steps are 0 the result is P0.
                Y = P0.Y - (UVnew.Y - UV0.Y) * Math.Abs(XStepU);
            }
            if (Math.Abs(XStepU) > 1.0e-20)
            {
                X = P0.X + (UVnew.X - UV0.X) * XStepU;
            }
            else
            {
                X = P0.X + (UVnew.X - UV0.X) * Math.Abs(YStepV);
            }
            return new Pointd(X, Y);
        }

        private Pointd GuessLL(Point UV0, Point UV1, Pointd LL0, Pointd LL1, Point UVnew)
        {                
            double dLon, dLat;
            double XStepU = Math.Abs(UV1.X - UV0.X) < 0.001 ? 0.0 : (LL1.X - LL0.X) / (UV1.X - UV0.X);
            double YStepV = Math.Abs(UV1.Y - UV0.Y) < 0.001 ? 0.0 : (LL1.Y - LL0.Y) / (UV1.Y - UV0.Y);
            if (Math.Abs(YStepV) > 1.0E-20)
            {                    
                dLat = LL0.Y + (UVnew.Y - UV0.Y) * YStepV;
            }
            else
            {                    
                // Same borrowing in degrees, scaled by the cosine of the nearest mark's latitude
                // because a degree of longitude spans that fraction of a degree of latitude; the
                // longitude branch below divides by it.
                dLat = LL0.Y - (UVnew.Y - UV0.Y) * Math.Abs(XStepU) * Math.Cos(LL0.Y * Math.PI / 180.0);
            }
            if (Math.Abs(XStepU) > 1.0e-20)
            {                    
                dLon = LL0.X + (UVnew.X - UV0.X) * XStepU;
            }
            else
            {                    
                dLon = LL0.X + (UVnew.X - UV0.X) * Math.Abs(YStepV) / Math.Cos(LL0.Y * Math.PI / 180.0);
            }
            return RoundToMinutes(new Pointd(dLon, dLat));
        }

        /// <summary>
        /// Works in arc seconds on the absolute value. IEEERemainder subtracts the nearest multiple
        /// of the step, so this rounds to nearest rather than truncating, then the sign is
        /// restored. Example: 10.26° with 30 minutes gives 36936 s, step 1800 s, quotient 20.52
        /// rounds to 21, remainder -864, result 37800 s = 10.5°.
        /// </summary>
        public Pointd RoundToMinutes(Pointd P)
        {
            double Lon = Math.Abs(P.X) * 3600;
            double Lat = Math.Abs(P.Y) * 3600;
            double dL = Math.IEEERemainder(Lon, LonRoundMinutes * 60);
            double dP = Math.IEEERemainder(Lat, LatRoundMinutes * 60);
            double newX = 0, newY = 0;
            // The remainder was already computed with a zero step, but it is only used when the
            // step is positive; otherwise the value passes through unchanged.
            if (LongitudeRoundMinutes > 0.0)
            {
                newX = (Math.Sign(P.X) * (Lon - dL)) / 3600;
            }
            else
            {
                newX = P.X;
            }
            if (LatitudeRoundMinutes > 0.0)
            {
                newY = (Math.Sign(P.Y) * (Lat - dP)) / 3600;
            }
            else
            {
                newY = P.Y;
            }

            return new Pointd(newX, newY);
        }
    }
}
