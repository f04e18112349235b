namespace ThemaG
{
    /// <summary>
    /// this is a struct of doubles. Used for all kinds of x,y points. Note that is is NOT the same as a c++ struct. 
    /// This is always passed by value.
    /// </summary>
    public struct Pointd
    {

        /// <summary>
        /// Contructor
        /// <param name="X"> x value</param>
        /// <param name="Y"> y value </param>
        /// </summary>
        public Pointd(double X, double Y)
        {
            // Parameters share the field names, so this. is needed to assign the fields.
            this.X = X;
            this.Y = Y;
        }
        // fields
        public double X;
        /// <summary>
        /// Value type: assigning or passing a Pointd copies both coordinates.
        /// </summary>
        public double Y;
    }
}
