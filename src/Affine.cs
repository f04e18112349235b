namespace ThemaG
{
    /// <summary>
    /// A 2D affine map x' = a*x + b*y + c, y' = d*x + e*y + f. A new Affine is the identity;
    /// translations and scales are applied in the order they are added.
    /// </summary>
    public class Affine
    {
        private double a, b, c, d, e, f;

        public Affine()
        {
            Init();
        }

        public void Init()
        {
            a = e = 1.0;
            b = c = d = f = 0.0;
        }

        public void AddTranslation(double dx, double dy)
        {
            c += dx;
            f += dy;
        }

        public void AddScale(double sx, double sy)
        {
            a *= sx; b *= sx; c *= sx;
            d *= sy; e *= sy; f *= sy;
        }

        public void Forward(double x, double y, out double xo, out double yo)
        {
            xo = a * x + b * y + c;
            yo = d * x + e * y + f;
        }

        public void Inverse(double x, double y, out double xo, out double yo)
        {
            double det = a * e - b * d;
            xo = (e * (x - c) - b * (y - f)) / det;
            yo = (a * (y - f) - d * (x - c)) / det;
        }
    }
}
