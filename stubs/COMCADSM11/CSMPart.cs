// Stand-in of the COMCADSM11 motion engine (a COM server): parts and markers. Each frame's pose
// is the placement given (row-major 4x4, translation at 3, 7, 11); velocity and acceleration are
// zero.
using System;
using System.Collections.Generic;

namespace COMCADSM11
{
    /// <summary>Stand-in base of the engine objects that have a pose in every frame.</summary>
    public abstract class CSMPosedItem : CSMItem
    {
        private readonly List<double[]> frames = new List<double[]>();

        internal CSMPosedItem(CSMAssembly _assembly) : base(_assembly) { }

        internal abstract double[] Pose();

        internal override void ClearFrames() { frames.Clear(); }

        internal override void StoreFrame() { frames.Add(Pose()); }

        /// <summary>Zero-based double[28] boxed as object: pose 0-15, velocity 16-18, acceleration 22-24.</summary>
        public object Pos4by4VelAccData(short _iFrame)
        {
            lock (assembly.Gate)
            {
                assembly.CheckReadable(_iFrame);
                double[] data = new double[28];
                Array.Copy(frames[_iFrame - 1], data, 16);
                return data;
            }
        }

        internal static double[] Identity()
        {
            return new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
        }

        internal static double[] ToMatrix(Array _values)
        {
            if (_values.Length != 16)
                throw new ArgumentException("A 4x4 placement needs 16 values.");
            double[] matrix = new double[16];
            int i = 0;
            foreach (object value in _values)
                matrix[i++] = Convert.ToDouble(value);
            return matrix;
        }

        internal static double[] Multiply(double[] _a, double[] _b)
        {
            double[] product = new double[16];
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    for (int k = 0; k < 4; k++)
                        product[r * 4 + c] += _a[r * 4 + k] * _b[k * 4 + c];
            return product;
        }
    }

    public class CSMPart : CSMPosedItem
    {
        private double[] mFf = Identity();

        internal CSMPart(CSMAssembly _assembly) : base(_assembly) { }

        public Array MFf { set { mFf = ToMatrix(value); } }
        public Array vOfO { get; set; }
        public Array OmeOfO { get; set; }

        public object AddMarker() { return new CSMMarker(assembly, this); }

        public object AddMassMarker() { return new CSMMassMarker(assembly, this); }

        internal override double[] Pose() { return mFf; }
    }

    public class CSMMarker : CSMPosedItem
    {
        private readonly CSMPart part;
        private double[] mFf = Identity();

        internal CSMMarker(CSMAssembly _assembly, CSMPart _part) : base(_assembly) { part = _part; }

        public Array MFf { set { mFf = ToMatrix(value); } }

        public string FullName()
        {
            return part == null ? Name : part.Name + "." + Name;
        }

        internal override double[] Pose()
        {
            return part == null ? mFf : Multiply(part.Pose(), mFf);
        }
    }

    public class CSMMassMarker : CSMPosedItem
    {
        private readonly CSMPart part;

        internal CSMMassMarker(CSMAssembly _assembly, CSMPart _part) : base(_assembly) { part = _part; }

        public Array rFfF { get; set; }
        public double Mass { get; set; }
        public Array IxxIyyIzzIxyIxzIyz { get; set; }

        internal override double[] Pose()
        {
            double[] translation = Identity();
            for (int i = 0; rFfF != null && i < 3; i++)
                translation[i * 4 + 3] = Convert.ToDouble(rFfF.GetValue(rFfF.GetLowerBound(0) + i));
            return Multiply(part.Pose(), translation);
        }
    }
}
