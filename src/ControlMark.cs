/*
 * Holds one integer point, set by the constructor and then read or replaced through the markXY
 * property.
 */
using System.Drawing;
using OSGeo.GDAL;
using OSGeo.OSR;
using System.Windows.Forms;

namespace ThemaG
{
    class ControlMark
    {
        private Point markXYInternal;

        public ControlMark(Point markXY)
        {
            this.markXYInternal = markXY;
        }

        public Point markXY
        {
            get { return markXYInternal; }
            set { markXYInternal = value; }

        }
    }
}
