namespace TELSAFEN
{
    /// <summary>
    /// Three components of a vector, such as a centre of mass or an initial velocity.
    /// </summary>
    public class ARMVector
    {
        private double x, y, z;

        public double X
        {
            get { return x; }
            set { x = value; }
        }
        public double Y
        {
            get { return y; }
            set { y = value; }
        }
        public double Z
        {
            get { return z; }
            set { z = value; }
        }

        public ARMVector(double _x, double _y, double _z)
        {
            this.x = _x;
            this.y = _y;
            this.z = _z;
        }
    }
}
