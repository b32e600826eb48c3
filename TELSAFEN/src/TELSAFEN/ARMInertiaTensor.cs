/*
 * Holds the six independent components of a symmetric inertia tensor, three moments on the
 * diagonal and three products, as plain values with no checks or derived quantities.
 */
using ARMWrapper;

namespace TELSAFEN
{
    internal class ARMInertiaTensor
    {
        private double ixx, iyy, izz, ixy, ixz, iyz;

        #region "Public properties"

        public double Ixx
        {
            get { return ixx; }
            set { ixx = value; }
        }
        public double Iyy
        {
            get { return iyy; }
            set { iyy = value; }
        }
        public double Izz
        {
            get { return izz; }
            set { izz = value; }
        }
        public double Ixy
        {
            get { return ixy; }
            set { ixy = value; }
        }
        public double Ixz
        {
            get { return ixz; }
            set { ixz = value; }
        }
        public double Iyz
        {
            get { return iyz; }
            set { iyz = value; }
        }
        #endregion

        #region "Public methods"

        /// <summary>
        /// Arguments come in the order xx, yy, zz, then xy, xz, yz; because the constructor is
        /// internal, only code in this assembly can create one.
        /// </summary>
        internal ARMInertiaTensor(double _ixx, double _iyy, double _izz, double _ixy, double _ixz, double _iyz)
        {
            this.ixx = _ixx;
            this.iyy = _iyy;
            this.izz = _izz;
            this.ixy = _ixy;
            this.ixz = _ixz;
            this.iyz = _iyz;

        }

        #endregion


    }
}
