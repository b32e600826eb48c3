namespace BriveTor
{
    /// <summary>
    /// One point of an input graph: X is the time, Y the value.
    /// </summary>
    public class PlotPoint
    {
        private double x, y;

        public double X
        {
            get { return x; }
        }

        public double Y
        {
            get { return y; }
        }

        public PlotPoint(double _x, double _y)
        {
            this.x = _x;
            this.y = _y;
        }
    }
}
