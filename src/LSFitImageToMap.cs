using System;
using System.Collections.Generic;
using System.Linq;
using Mapack;
using System.Windows.Forms;

namespace ThemaG
{
	/**
	 * @brief 
	 * Convert image u,v coords to map x,y (such as UTM) coords.  
	 * @details
	 * An instance of this class converts pixel coordinates to map (UTM, lat-long) coordinates and back. The mapping is a least squares fit using a linear or quadratic basis. After construction Fit() is called to set the internal variables, and then the methods xy2uv() and uv2xy() are available. In the following, let @p uv represent image (u,v) coordinates and @p xy represent map (UTM, lat-long) coordinates.
	 * 	- Fit() takes as an argument a list of @p MarkBox's. A MarkBox is a point on a raster image that is linked to a location in the map coordinate system. Each MarkBox has MarkUV (u,v coords of mark on image) and MarkXY (x,y coordinates of location on map). Fit() returns the rms distance in uv between the marks and their fitted positions.
	 */
	public class LSFitImageToMap
	{
		/// <summary>
		/// Fitting and evaluation must use the same scalers. Both are rebuilt on every Fit call
		/// from all marks.
		/// </summary>
		private Affine ScaleUV;
		private Affine ScaleXY;
		/// <summary>
		/// Coefficient matrices with one row per basis term (3 or 6) and columns for the two
		/// outputs. They stay unset until Fit succeeds, and xy2uv and uv2xy need them.
		/// </summary>
		private Matrix polyFitxy2uv, polyFituv2xy;

		/// Constructor
		public LSFitImageToMap()
		{
            ScaleUV = new Affine();
            ScaleXY = new Affine();
        }

		// skip jSkip in the fit if != -1

		/** 
		 * @brief 
		 * Find best fit of u,v <=> x,y.  The work happens here. We are trying to create two mappings, one from xy to uv, the other uv to xy. 
		 * @details
		* Both mappings are computed on scaled coordinates. With fewer than six points only the linear terms are used.
		*	- uv2xy transform: 
			xRES = Coeff[0,0] + Coeff[1,0]*u + Coeff[2,0]*v + Coeff[3,0]*(u^2) + Coeff[4,0]*(v^2) + Coeff[5,0]*u*v 
			yRES = Coeff[0,1] + Coeff[1,1]*u + Coeff[2,1]*v + Coeff[3,1]*(u^2) + Coeff[4,1]*(v^2) + Coeff[5,1]*u*v
		* 	- xy2uv transform: 
			uRES = Coeff[0,0]' + Coeff[1,0]'*x + Coeff[2,0]'*y + Coeff[3,0]'*(x^2) + Coeff[4,0]'*(y^2) + Coeff[5,0]'*x*y 
			vRES = Coeff[0,1]' + Coeff[1,1]'*x + Coeff[2,1]'*y + Coeff[3,1]'*(x^2) + Coeff[4,1]'*(y^2) + Coeff[5,1]'*x*y
		* @note
		* if jSkip == -1 then just do normal fit.

		 */
		/// METHOD/FUNCTION Fit
		/// 
		/// 
		/// 
		/// 1) Fit x,y values to linear or quadratic function of u and v.
		/// 
		/// Used to fit a function to MarkBox data and determine how well it maps
		/// 
		/// Writes to:  polyFitxy2uv, polyFituv2xy, MarkUVHat or MarkUVHatCross
  
		public double Fit(List<MarkBox> MarkBox, int jSkip)
		{
			// if jSkip != -1 then that point is left out of the fit

			if (jSkip < 0 || jSkip >= MarkBox.Count) jSkip = -1; 

			int n_points = (jSkip == -1) ? MarkBox.Count : MarkBox.Count - 1;

			// At least 3 points are needed because the linear fit has 3 unknowns per output.
			if (n_points < 3) throw new System.ArgumentException("Need 3 control points for LS fit");

			int n_dim = 6;
			// The quadratic basis has 6 unknowns per output, so fewer than 6 points falls back to
			// linear.
			if (n_points < 6) n_dim = 3;

			Matrix A = new Matrix(n_points, n_dim);
			Matrix bXY = new Matrix(n_points, 2);

			Matrix B = new Matrix(n_points, n_dim);
			Matrix bUV = new Matrix(n_points, 2);

			// The scalers are built from every mark, including a skipped one.
			if (!BuildScalers(MarkBox))
				return double.PositiveInfinity;

			// build the least squares matrices

			int jx = 0;
			for (int j = 0; j < MarkBox.Count; j++)
			{
				if (j == jSkip)
					continue;

				double xo, yo;
				ScaleXY.Forward(MarkBox[j].MarkXY.X, MarkBox[j].MarkXY.Y, out xo, out yo);
				double uo, vo;
				ScaleUV.Forward(MarkBox[j].MarkUV.X, MarkBox[j].MarkUV.Y, out uo, out vo);

				A[jx, 0] = 1.0;
				A[jx, 1] = xo;
				A[jx, 2] = yo;
				B[jx, 0] = 1.0;
				B[jx, 1] = uo;
				B[jx, 2] = vo;

				if (n_dim > 5)
				{
					A[jx, 3] = xo * xo;
					A[jx, 4] = yo * yo;
					A[jx, 5] = xo * yo;
					B[jx, 3] = uo * uo;
					B[jx, 4] = vo * vo;
					B[jx, 5] = uo * vo;
				}

				bUV[jx, 0] = uo;
				bUV[jx, 1] = vo;

				bXY[jx, 0] = xo;
				bXY[jx, 1] = yo;

				jx++;
			}
			// jx counts the rows actually filled, which must equal n_points. After this check it
			// is reused only as a discard target for Solve's outputs.
			if (jx != n_points)
				throw new System.ArgumentException("Error building Least Squares matrices");

			LuDecomposition lu;
			lu = new LuDecomposition(bUV);
			if (!lu.NonSingular)
				return double.PositiveInfinity;

			lu = new LuDecomposition(A);
			if (!lu.NonSingular)
				return double.PositiveInfinity;

			try
			{
				SingularValueDecomposition svd1 = new SingularValueDecomposition(A);
				// A (x, y terms) is solved against bUV, giving the xy to uv coefficients.
				polyFitxy2uv = svd1.Solve(bUV, out jx, out jx);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				return double.PositiveInfinity;
			}


			lu = new LuDecomposition(bXY);
			if (!lu.NonSingular)
				return double.PositiveInfinity;

			lu = new LuDecomposition(B);
			if (!lu.NonSingular)
				return double.PositiveInfinity;

			try
			{
				SingularValueDecomposition svd2 = new SingularValueDecomposition(B);
				// B (u, v terms) is solved against bXY, giving the uv to xy coefficients.
				polyFituv2xy = svd2.Solve(bXY, out jx, out jx);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				return double.PositiveInfinity;
			}


			// see how well it works
			double cumError = 0;
			// The error runs over all marks, including the skipped one. Its prediction goes to
			// MarkUVHatCross, while the other marks' MarkUVHat are left unchanged.
			for (int j = 0; j < MarkBox.Count; j++)
			{
				double uhat, vhat;
				xy2uv(MarkBox[j].MarkXY.X, MarkBox[j].MarkXY.Y, out uhat, out vhat);
				if (jSkip >= 0 && j == jSkip)
					MarkBox[j].MarkUVHatCross = new Pointd(uhat, vhat);
				else if(jSkip < 0)
					MarkBox[j].MarkUVHat = new Pointd(uhat, vhat);
				// This is the squared distance in pixels. The root mean square follows: distances
				// 1, 1 and 7 give sqrt(51 / 3), about 4.12.
				cumError += Math.Pow(Math.Sqrt(Math.Pow(MarkBox[j].MarkUV.X - uhat, 2) + Math.Pow(MarkBox[j].MarkUV.Y - vhat, 2)), 2);
			}
			cumError = Math.Sqrt(cumError / MarkBox.Count);

			return cumError;
		}

		public void xy2uv(double X, double Y, out double uhat, out double vhat)
		{
			double xo, yo;
			ScaleXY.Forward(X, Y, out xo, out yo);
			double u = polyFitxy2uv[0,0] + polyFitxy2uv[1,0] * xo + polyFitxy2uv[2,0] * yo;
			double v = polyFitxy2uv[0,1] + polyFitxy2uv[1,1] * xo + polyFitxy2uv[2,1] * yo;
			
			// if this is a 6 parameter solution, correct further
			
			if (polyFitxy2uv.Rows > 5)
			{
				u += polyFitxy2uv[3, 0]*xo*xo + polyFitxy2uv[4, 0]*yo*yo + polyFitxy2uv[5, 0]*xo*yo;
				v += polyFitxy2uv[3, 1]*xo*xo + polyFitxy2uv[4, 1]*yo*yo + polyFitxy2uv[5, 1]*xo*yo;
            }
			ScaleUV.Inverse(u, v, out uhat, out vhat);
		}

		public void uv2xy(double U, double V, out double xhat, out double yhat)
		{
			double uo, vo, xo, yo;
			ScaleUV.Forward(U, V, out uo, out vo);
			xo = polyFituv2xy[0, 0] + polyFituv2xy[1, 0] * uo + polyFituv2xy[2, 0] * vo;
			yo = polyFituv2xy[0, 1] + polyFituv2xy[1, 1] * uo + polyFituv2xy[2, 1] * vo;

			if (polyFituv2xy.Rows > 5)
			{
				xo += polyFituv2xy[3, 0] * uo * uo + polyFituv2xy[4, 0] * vo * vo + polyFituv2xy[5, 0] * uo * vo;
				yo += polyFituv2xy[3, 1] * uo * uo + polyFituv2xy[4, 1] * vo * vo + polyFituv2xy[5, 1] * uo * vo;
            }

			ScaleXY.Inverse(xo, yo, out xhat, out yhat);
		}

		/// <summary>
		/// Map a point from xy to uv using the current fit
		/// </summary>
		public Pointd xy2uv(Pointd XY)
		{
			Pointd UV = new Pointd();
			xy2uv(XY.X, XY.Y, out UV.X, out UV.Y);
			return UV;
		}


		// set up the scalers that shift and scale x,y and u,v to about unit range.
		// returns false if a map coordinate is infinite or NaN.

		private bool BuildScalers(List<MarkBox> MBox)
		{
			double xmax = -1e+90;
			double xmin = +1e+90;
			double ymax = -1e+90;
			double ymin = +1e+90;
			double umax = -1e+90;
			double vmax = -1e+90;

			ScaleXY.Init();

			foreach (MarkBox mk in MBox)
			{
				if (Double.IsInfinity(mk.MarkXY.X) || Double.IsInfinity(mk.MarkXY.Y) || Double.IsNaN(mk.MarkXY.X) || Double.IsNaN(mk.MarkXY.Y))
					return false;
                xmin = Math.Min(xmin, mk.MarkXY.X);
				xmax = Math.Max(xmax, mk.MarkXY.X);
				ymin = Math.Min(ymin, mk.MarkXY.Y);
				ymax = Math.Max(ymax, mk.MarkXY.Y);
				umax = Math.Max(umax, mk.MarkUV.X);
				vmax = Math.Max(vmax, mk.MarkUV.Y);
			}

			double uo = 0.0; 
			double vo = 0.0;
			// u and v are not shifted. Both share one scale, 1 / max(umax, vmax), so image aspect
			// is preserved.
			double us = 1.0 / Math.Max(umax, vmax); 
			double vs = us;

			double xo = xmin;
			double yo = ymin;
			// x and y are shifted by their minimum and share one scale set by the larger extent.
			// Example: extents of 2000 by 3000 give xs = 1/3000, putting points within [0, 0.667]
			// by [0, 1].
			double xs = 1.0 / Math.Max(Math.Abs(xmax - xmin), Math.Abs(ymax - ymin)); 
			double ys = xs;

			ScaleXY.AddTranslation(-xo, -yo);
			ScaleXY.AddScale(xs, ys);
			
			ScaleUV.Init();
			ScaleUV.AddTranslation(-uo, -vo);
			ScaleUV.AddScale(us, vs);
			return true;
		}


	}
}
