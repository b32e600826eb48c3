// Stand-in of the SpaceClaim API (SpaceClaim.Api.V9.Display and .Modeler): graphics a tool renders
// (line primitives with styles) and the shape behind a condition's geometry.
using System.Collections.Generic;
using System.Drawing;
using SpaceClaim.Api.V9.Geometry;

namespace SpaceClaim.Api.V9.Display
{
    public abstract class Primitive
    {
        internal Primitive()
        {
        }
    }

    public class CurvePrimitive : Primitive
    {
        private CurvePrimitive(CurveSegment segment)
        {
            Segment = segment;
        }

        public CurveSegment Segment { get; private set; }

        public static CurvePrimitive Create(CurveSegment segment)
        {
            return new CurvePrimitive(segment);
        }
    }

    /// <summary>An unset colour (Color.Empty) or width (0) is taken from the enclosing graphic.</summary>
    public class GraphicStyle
    {
        public Color LineColor { get; set; }
        public Color FillColor { get; set; }
        public float LineWidth { get; set; }
    }

    /// <summary>A tree of graphics: primitives drawn with Style, and child graphics.</summary>
    public class Graphic
    {
        private Graphic(GraphicStyle style, IEnumerable<Primitive> primitives, IEnumerable<Graphic> children)
        {
            Style = style;
            Primitives = new List<Primitive>(primitives ?? new Primitive[0]);
            Children = new List<Graphic>(children ?? new Graphic[0]);
        }

        public GraphicStyle Style { get; private set; }
        public IList<Primitive> Primitives { get; private set; }
        public IList<Graphic> Children { get; private set; }

        public static Graphic Create(GraphicStyle style, IEnumerable<Primitive> primitives)
        {
            return new Graphic(style, primitives, null);
        }

        public static Graphic Create(GraphicStyle style, IEnumerable<Primitive> primitives, IEnumerable<Graphic> children)
        {
            return new Graphic(style, primitives, children);
        }
    }
}

namespace SpaceClaim.Api.V9.Drawing
{
    /// <summary>The add-in only imports this namespace; this type exists so that it is defined.</summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace SpaceClaim.Api.V9.Modeler
{
    /// <summary>The shape of a condition's geometry.</summary>
    public class Shape
    {
        internal Shape(Geometry.Geometry geometry)
        {
            Geometry = geometry;
        }

        public Geometry.Geometry Geometry { get; private set; }
    }
}
