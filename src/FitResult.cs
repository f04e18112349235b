/*
 * Pairs a root mean square error value with a name for one fit.
 */
namespace ThemaG
{
    public struct FitResult
    {
        public FitResult(double r, string s)
        {
            rmse = r;
            name = s;
        }

        public double rmse;
        public string name;

    }
}
