using System;
using System.Linq;

namespace ThemaG
{
    /// <summary>
    /// Converts between decimal degrees and space-separated degrees-minutes-seconds text, following
    /// the Common.wantDMS preference.
    /// </summary>
    static class DMSDD
    {
        // Common function that converts between the user's display preference
        // and our internal state.  There are a few low-level ToDMS's but only
        // one level that converts from the Longitude and Latitude in the Grid and
        // display them

        #region General Functions

        public static string ToDisplayString(double DD)
        {
            if (Common.wantDMS)
            {
                return ToDMS(DD);
            }
            else
            {
                return Convert.ToString(DD);
            }
        }

        public static string ToDisplayString(string S)
        {
            double DD = ToDD(S);
            if (Common.wantDMS)
            {
                return ToDMS(DD);
            }
            else
            {
                return Convert.ToString(DD);
            }
        }

        #endregion
        #region DMS, DD

        private static string ToDMS(string Text)
        {
            // this translates a DMS or decimal string to a DMS display string
            return ToDMS(ToDD(Text));
        }

        public static double ToDD(string DMS)
        {
            // this translates something like 79.8 2 34 (DDD, MM, SSS.SSSS) to a number

            double DD = 0, sgn = 1;
            try
            {
                string[] N = (DMS.Trim()).Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                // Any minus sign anywhere makes the whole value negative and applies to every
                // field, e.g. "-79 30 0" gives -79.5.
                if (DMS.Contains("-")) sgn = -1;
                if (N.Length > 0) DD = sgn * Math.Abs(Convert.ToDouble(N[0]));
                if (N.Length > 1) DD = DD + sgn * Math.Abs(Convert.ToDouble(N[1])) / 60;      // minutes
                // Fields after the third are ignored.
                if (N.Length > 2) DD = DD + sgn * Math.Abs(Convert.ToDouble(N[2])) / 3600;    // seconds
            }
            catch
            {
                // Text that cannot be parsed returns -1e10 in place of throwing; a null input also
                // reaches here.
                DD = -1e10;
            }
            return DD;
        }

        private static string ToDMS(double DD)
        {
            // this function and the previous function may not be exact inverses of each other
            int deg, min;
            double secFrac, portion;
            string sign;
            if (DD >= 0)
            {
                sign = "";
            }
            else
            {
                sign = "-";
                DD = Math.Abs(DD);
            }
            // Sign is removed first so that Floor splits negative values the same way as positive
            // ones.
            deg = (int)Math.Floor(DD);
            portion = 60 * (DD - deg);
            min = (int)Math.Floor(portion);
            portion = 60 * (portion - min);
            // Rounding to 0.001 seconds can reach 60.000, e.g. 59.9996 s, so the carries below
            // roll it into minutes and then degrees.
            secFrac = Math.Round(portion, 3);      // round off to milliseconds
            // following is needed in case milliseconds got rounded to 60
            while (secFrac >= 60)
            {
                secFrac = secFrac - 60;
                min = min + 1;
            }
            while (min >= 60)
            {
                min = min - 60;
                deg = deg + 1;
            }
            // Two-digit degrees widen on their own when they are 100 or more, e.g. "-079" is never
            // produced; 79.5 gives "79 30 0.000".
            sign = sign + String.Format("{0:d2} {1:d2} {2:f3}", deg, min, secFrac);
            return sign;
        }

        #endregion
    }
}
