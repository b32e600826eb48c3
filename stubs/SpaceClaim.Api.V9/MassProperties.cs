// Stand-in of the SpaceClaim API (SpaceClaim.Api.V9.MassProperties): mass, centre and inertia of
// bodies, computed from the simple solids (box, cylinder, sphere) a design file describes.
using System;
using SpaceClaim.Api.V9.Geometry;

namespace SpaceClaim.Api.V9
{
    /// <summary>
    /// Mass, centre of mass and inertia tensor about the centre in world axes (tensor form: the
    /// off-diagonal terms are the negated products of inertia). A body's own properties use
    /// density 1, so its mass is its volume; multiply by the density.
    /// </summary>
    public class MassProperties
    {
        private readonly double mass;
        private readonly Point center;
        private readonly double[,] inertia;

        private MassProperties(double mass, Point center, double[,] inertia)
        {
            this.mass = mass;
            this.center = center;
            this.inertia = inertia;
        }

        public double Mass { get { return mass; } }

        /// <summary>Origin at the centre of mass, axes along the principal axes of inertia.</summary>
        public Frame PrincipleAxes
        {
            get
            {
                double[,] v = Eigenvectors(inertia);
                return Frame.Create(center, Direction.Create(v[0, 0], v[1, 0], v[2, 0]), Direction.Create(v[0, 1], v[1, 1], v[2, 1]));
            }
        }

        /// <summary>Inertia tensor about the frame origin, in the frame's axes (parallel-axis rule).</summary>
        public double[,] GetInertiaTensor(Frame frame)
        {
            Vector d = center - frame.Origin;
            double[] dv = { d.X, d.Y, d.Z };
            double d2 = Vector.Dot(d, d);
            double[,] about = new double[3, 3];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    about[i, j] = inertia[i, j] + mass * ((i == j ? d2 : 0) - dv[i] * dv[j]);
                }
            }
            return Rotate(Transpose(Axes(frame)), about);
        }

        /// <summary>Scales mass and inertia by a density.</summary>
        public static MassProperties operator *(MassProperties properties, double density)
        {
            double[,] scaled = new double[3, 3];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++) scaled[i, j] = properties.inertia[i, j] * density;
            }
            return new MassProperties(properties.mass * density, properties.center, scaled);
        }

        /// <summary>The same mass moved by a rigid transform.</summary>
        public static MassProperties operator *(Matrix matrix, MassProperties properties)
        {
            double[,] r = new double[3, 3];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++) r[i, j] = matrix[i, j];
            }
            return new MassProperties(properties.mass, matrix * properties.center, Rotate(r, properties.inertia));
        }

        /// <summary>Two masses combined: the centre is mass-weighted, each inertia is moved to it.</summary>
        public static MassProperties operator +(MassProperties a, MassProperties b)
        {
            double m = a.mass + b.mass;
            Point c = m == 0 ? a.center : Point.Origin + (a.center.Vector * a.mass + b.center.Vector * b.mass) * (1.0 / m);
            Frame world = Frame.Create(c, Direction.Create(1, 0, 0), Direction.Create(0, 1, 0));
            double[,] ia = a.GetInertiaTensor(world), ib = b.GetInertiaTensor(world);
            double[,] sum = new double[3, 3];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++) sum[i, j] = ia[i, j] + ib[i, j];
            }
            return new MassProperties(m, c, sum);
        }

        /// <summary>Box of edge lengths a, b, c along the frame axes, centred on the frame origin.</summary>
        internal static MassProperties CreateBox(Frame frame, double a, double b, double c)
        {
            double m = a * b * c;
            return Create(frame, m, m * (b * b + c * c) / 12, m * (a * a + c * c) / 12, m * (a * a + b * b) / 12);
        }

        /// <summary>Solid cylinder about the frame's Z axis, centred on the frame origin.</summary>
        internal static MassProperties CreateCylinder(Frame frame, double radius, double length)
        {
            double m = Math.PI * radius * radius * length;
            double side = m * (3 * radius * radius + length * length) / 12;
            return Create(frame, m, side, side, m * radius * radius / 2);
        }

        internal static MassProperties CreateSphere(Frame frame, double radius)
        {
            double m = 4.0 / 3.0 * Math.PI * radius * radius * radius;
            double i = 0.4 * m * radius * radius;
            return Create(frame, m, i, i, i);
        }

        private static MassProperties Create(Frame frame, double mass, double ixx, double iyy, double izz)
        {
            double[,] local = { { ixx, 0, 0 }, { 0, iyy, 0 }, { 0, 0, izz } };
            return new MassProperties(mass, frame.Origin, Rotate(Axes(frame), local));
        }

        private static double[,] Axes(Frame frame)
        {
            Direction x = frame.DirX, y = frame.DirY, z = frame.DirZ;
            return new double[,] { { x.X, y.X, z.X }, { x.Y, y.Y, z.Y }, { x.Z, y.Z, z.Z } };
        }

        private static double[,] Transpose(double[,] a)
        {
            double[,] t = new double[3, 3];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++) t[i, j] = a[j, i];
            }
            return t;
        }

        /// <summary>R * I * R^T.</summary>
        private static double[,] Rotate(double[,] r, double[,] tensor)
        {
            double[,] result = new double[3, 3];
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    double s = 0;
                    for (int k = 0; k < 3; k++)
                    {
                        for (int l = 0; l < 3; l++) s += r[i, k] * tensor[k, l] * r[j, l];
                    }
                    result[i, j] = s;
                }
            }
            return result;
        }

        /// <summary>Eigenvectors (columns) of a symmetric 3x3 matrix by Jacobi rotations.</summary>
        private static double[,] Eigenvectors(double[,] tensor)
        {
            double[,] a = (double[,])tensor.Clone();
            double[,] v = { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
            for (int sweep = 0; sweep < 50; sweep++)
            {
                double off = Math.Abs(a[0, 1]) + Math.Abs(a[0, 2]) + Math.Abs(a[1, 2]);
                if (off < 1e-15 * (Math.Abs(a[0, 0]) + Math.Abs(a[1, 1]) + Math.Abs(a[2, 2]) + 1e-300)) break;
                for (int p = 0; p < 2; p++)
                {
                    for (int q = p + 1; q < 3; q++)
                    {
                        if (a[p, q] == 0) continue;
                        double theta = 0.5 * Math.Atan2(2 * a[p, q], a[q, q] - a[p, p]);
                        double c = Math.Cos(theta), s = Math.Sin(theta);
                        for (int k = 0; k < 3; k++)
                        {
                            double akp = a[k, p], akq = a[k, q];
                            a[k, p] = c * akp - s * akq;
                            a[k, q] = s * akp + c * akq;
                        }
                        for (int k = 0; k < 3; k++)
                        {
                            double apk = a[p, k], aqk = a[q, k];
                            a[p, k] = c * apk - s * aqk;
                            a[q, k] = s * apk + c * aqk;
                        }
                        for (int k = 0; k < 3; k++)
                        {
                            double vkp = v[k, p], vkq = v[k, q];
                            v[k, p] = c * vkp - s * vkq;
                            v[k, q] = s * vkp + c * vkq;
                        }
                    }
                }
            }
            return v;
        }
    }
}
