// Stand-in of the SpaceClaim API (SpaceClaim.Api.V9.Geometry): points, vectors, directions,
// frames, 4x4 matrices and the analytic curves and surfaces the add-in reads. Only what the add-in
// calls, with real math; lengths are in metres.
using System;

namespace SpaceClaim.Api.V9.Geometry
{
    public struct Vector
    {
        private readonly double x, y, z;

        private Vector(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public double X { get { return x; } }
        public double Y { get { return y; } }
        public double Z { get { return z; } }
        public double Magnitude { get { return Math.Sqrt(x * x + y * y + z * z); } }

        public static Vector Create(double x, double y, double z)
        {
            return new Vector(x, y, z);
        }

        public static double Dot(Vector a, Vector b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        public static Vector Cross(Vector a, Vector b)
        {
            return new Vector(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        public static Vector operator +(Vector a, Vector b) { return new Vector(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector operator -(Vector a, Vector b) { return new Vector(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector operator *(Vector a, double s) { return new Vector(a.x * s, a.y * s, a.z * s); }
        public static Vector operator *(double s, Vector a) { return a * s; }
    }

    /// <summary>A unit vector; Create normalises and refuses a zero vector.</summary>
    public struct Direction
    {
        private readonly Vector v;

        private Direction(Vector v)
        {
            this.v = v;
        }

        public double X { get { return v.X; } }
        public double Y { get { return v.Y; } }
        public double Z { get { return v.Z; } }
        public Vector UnitVector { get { return v; } }

        public static Direction Create(double x, double y, double z)
        {
            return Create(Vector.Create(x, y, z));
        }

        internal static Direction Create(Vector v)
        {
            double m = v.Magnitude;
            if (m < 1e-12)
            {
                throw new ArgumentException("A direction cannot be made from a zero vector.");
            }
            return new Direction(v * (1.0 / m));
        }

        public static Direction Cross(Direction a, Direction b)
        {
            return Create(Vector.Cross(a.v, b.v));
        }

        /// <summary>True when the directions are parallel or opposite.</summary>
        public bool IsParallel(Direction other)
        {
            return Vector.Cross(v, other.v).Magnitude < 1e-9;
        }
    }

    public struct Point
    {
        private readonly Vector v;

        private Point(Vector v)
        {
            this.v = v;
        }

        public double X { get { return v.X; } }
        public double Y { get { return v.Y; } }
        public double Z { get { return v.Z; } }
        /// <summary>The position vector from the world origin.</summary>
        public Vector Vector { get { return v; } }
        public static Point Origin { get { return new Point(); } }

        public static Point Create(double x, double y, double z)
        {
            return new Point(Vector.Create(x, y, z));
        }

        public static Vector operator -(Point a, Point b) { return a.v - b.v; }
        public static Point operator +(Point a, Vector b) { return new Point(a.v + b); }
    }

    /// <summary>
    /// A right-handed orthonormal frame. The default frame is the world frame.
    /// </summary>
    public class Frame
    {
        private readonly Point origin;
        private readonly Direction dirX, dirY, dirZ;

        public Frame()
            : this(Point.Origin, Direction.Create(1, 0, 0), Direction.Create(0, 1, 0))
        {
        }

        private Frame(Point origin, Direction dirX, Direction dirY)
        {
            this.origin = origin;
            this.dirX = dirX;
            this.dirY = dirY;
            this.dirZ = Direction.Cross(dirX, dirY);
        }

        public Point Origin { get { return origin; } }
        public Direction DirX { get { return dirX; } }
        public Direction DirY { get { return dirY; } }
        public Direction DirZ { get { return dirZ; } }

        /// <summary>
        /// dirY is made perpendicular to dirX (its part along dirX is dropped); parallel axes throw.
        /// </summary>
        public static Frame Create(Point origin, Direction dirX, Direction dirY)
        {
            Vector x = dirX.UnitVector;
            Vector y = dirY.UnitVector - x * Vector.Dot(x, dirY.UnitVector);
            return new Frame(origin, dirX, Direction.Create(y));
        }
    }

    /// <summary>
    /// 4x4 affine matrix, row-major, [row, column]; the translation is in column 3. The default
    /// value is the identity.
    /// </summary>
    public struct Matrix
    {
        private readonly double[] m;

        private Matrix(double[] m)
        {
            this.m = m;
        }

        public double this[int row, int column]
        {
            get { return m == null ? (row == column ? 1.0 : 0.0) : m[row * 4 + column]; }
        }

        public static Matrix Identity { get { return new Matrix(); } }

        public Vector Translation { get { return Vector.Create(this[0, 3], this[1, 3], this[2, 3]); } }

        /// <summary>Maps frame coordinates to world coordinates: columns DirX, DirY, DirZ, Origin.</summary>
        public static Matrix CreateMapping(Frame frame)
        {
            Direction x = frame.DirX, y = frame.DirY, z = frame.DirZ;
            Point o = frame.Origin;
            return new Matrix(new double[] { x.X, y.X, z.X, o.X, x.Y, y.Y, z.Y, o.Y, x.Z, y.Z, z.Z, o.Z, 0, 0, 0, 1 });
        }

        public static Matrix CreateTranslation(Vector v)
        {
            return new Matrix(new double[] { 1, 0, 0, v.X, 0, 1, 0, v.Y, 0, 0, 1, v.Z, 0, 0, 0, 1 });
        }

        /// <summary>General inverse by Gauss-Jordan elimination with partial pivoting.</summary>
        public Matrix Inverse
        {
            get
            {
                double[,] a = new double[4, 8];
                for (int r = 0; r < 4; r++)
                {
                    for (int c = 0; c < 4; c++)
                    {
                        a[r, c] = this[r, c];
                    }
                    a[r, r + 4] = 1.0;
                }
                for (int c = 0; c < 4; c++)
                {
                    int p = c;
                    for (int r = c + 1; r < 4; r++)
                    {
                        if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
                    }
                    if (Math.Abs(a[p, c]) < 1e-15)
                    {
                        throw new InvalidOperationException("The matrix is singular.");
                    }
                    for (int k = 0; k < 8; k++)
                    {
                        double t = a[c, k]; a[c, k] = a[p, k]; a[p, k] = t;
                    }
                    double d = a[c, c];
                    for (int k = 0; k < 8; k++) a[c, k] /= d;
                    for (int r = 0; r < 4; r++)
                    {
                        if (r == c) continue;
                        double f = a[r, c];
                        for (int k = 0; k < 8; k++) a[r, k] -= f * a[c, k];
                    }
                }
                double[] result = new double[16];
                for (int r = 0; r < 4; r++)
                {
                    for (int c = 0; c < 4; c++) result[r * 4 + c] = a[r, c + 4];
                }
                return new Matrix(result);
            }
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            double[] result = new double[16];
            for (int r = 0; r < 4; r++)
            {
                for (int c = 0; c < 4; c++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++) s += a[r, k] * b[k, c];
                    result[r * 4 + c] = s;
                }
            }
            return new Matrix(result);
        }

        public static Point operator *(Matrix a, Point p)
        {
            return Point.Origin + a * p.Vector + a.Translation;
        }

        /// <summary>Vectors are not translated.</summary>
        public static Vector operator *(Matrix a, Vector v)
        {
            return Vector.Create(
                a[0, 0] * v.X + a[0, 1] * v.Y + a[0, 2] * v.Z,
                a[1, 0] * v.X + a[1, 1] * v.Y + a[1, 2] * v.Z,
                a[2, 0] * v.X + a[2, 1] * v.Y + a[2, 2] * v.Z);
        }

        public static Direction operator *(Matrix a, Direction d)
        {
            return Direction.Create(a * d.UnitVector);
        }

        public static Frame operator *(Matrix a, Frame f)
        {
            return Frame.Create(a * f.Origin, a * f.DirX, a * f.DirY);
        }
    }

    public abstract class Geometry
    {
        /// <summary>The same geometry moved by the matrix (used for geometry seen through a component).</summary>
        internal abstract Geometry CreateTransformedCopy(Matrix matrix);
    }

    public abstract class Curve : Geometry
    {
    }

    public abstract class Surface : Geometry
    {
    }

    public class Line : Curve
    {
        private Line(Point origin, Direction direction)
        {
            Origin = origin;
            Direction = direction;
        }

        public Point Origin { get; private set; }
        public Direction Direction { get; private set; }

        public static Line Create(Point origin, Direction direction)
        {
            return new Line(origin, direction);
        }

        internal override Geometry CreateTransformedCopy(Matrix matrix)
        {
            return new Line(matrix * Origin, matrix * Direction);
        }
    }

    /// <summary>A single point, as a degenerate curve.</summary>
    public class PointCurve : Curve
    {
        private PointCurve(Point point)
        {
            Point = point;
        }

        public Point Point { get; private set; }

        public static PointCurve Create(Point point)
        {
            return new PointCurve(point);
        }

        internal override Geometry CreateTransformedCopy(Matrix matrix)
        {
            return new PointCurve(matrix * Point);
        }
    }

    /// <summary>Circle in the XY plane of its frame, centred on the frame origin; the axis is DirZ.</summary>
    public class Circle : Curve
    {
        private Circle(Frame frame, double radius)
        {
            Frame = frame;
            Radius = radius;
        }

        public Frame Frame { get; private set; }
        public double Radius { get; private set; }

        public static Circle Create(Frame frame, double radius)
        {
            return new Circle(frame, radius);
        }

        internal override Geometry CreateTransformedCopy(Matrix matrix)
        {
            return new Circle(matrix * Frame, Radius);
        }
    }

    /// <summary>Plane through the frame origin; the normal is DirZ.</summary>
    public class Plane : Surface
    {
        private Plane(Frame frame)
        {
            Frame = frame;
        }

        public Frame Frame { get; private set; }

        public static Plane Create(Frame frame)
        {
            return new Plane(frame);
        }

        internal override Geometry CreateTransformedCopy(Matrix matrix)
        {
            return new Plane(matrix * Frame);
        }
    }

    /// <summary>Infinite cylinder whose axis is the DirZ line of its frame.</summary>
    public class Cylinder : Surface
    {
        private Cylinder(Frame frame, double radius)
        {
            Frame = frame;
            Radius = radius;
        }

        public Frame Frame { get; private set; }
        public double Radius { get; private set; }

        public static Cylinder Create(Frame frame, double radius)
        {
            return new Cylinder(frame, radius);
        }

        internal override Geometry CreateTransformedCopy(Matrix matrix)
        {
            return new Cylinder(matrix * Frame, Radius);
        }
    }

    /// <summary>Sphere centred on its frame origin.</summary>
    public class Sphere : Surface
    {
        private Sphere(Frame frame, double radius)
        {
            Frame = frame;
            Radius = radius;
        }

        public Frame Frame { get; private set; }
        public double Radius { get; private set; }

        public static Sphere Create(Frame frame, double radius)
        {
            return new Sphere(frame, radius);
        }

        internal override Geometry CreateTransformedCopy(Matrix matrix)
        {
            return new Sphere(matrix * Frame, Radius);
        }
    }

    /// <summary>Cone about DirZ of its frame: Radius at the frame origin, HalfAngle in radians.</summary>
    public class Cone : Surface
    {
        private Cone(Frame frame, double radius, double halfAngle)
        {
            Frame = frame;
            Radius = radius;
            HalfAngle = halfAngle;
        }

        public Frame Frame { get; private set; }
        public double Radius { get; private set; }
        public double HalfAngle { get; private set; }

        public static Cone Create(Frame frame, double radius, double halfAngle)
        {
            return new Cone(frame, radius, halfAngle);
        }

        internal override Geometry CreateTransformedCopy(Matrix matrix)
        {
            return new Cone(matrix * Frame, Radius, HalfAngle);
        }
    }

    /// <summary>A straight segment between two points.</summary>
    public class CurveSegment
    {
        private CurveSegment(Point startPoint, Point endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public Point StartPoint { get; private set; }
        public Point EndPoint { get; private set; }

        public static CurveSegment Create(Point startPoint, Point endPoint)
        {
            return new CurveSegment(startPoint, endPoint);
        }
    }
}

namespace SpaceClaim.Api.V9.Geometry.SurfaceData
{
    /// <summary>The add-in only imports this namespace; this type exists so that it is defined.</summary>
    internal static class NamespaceAnchor
    {
    }
}
