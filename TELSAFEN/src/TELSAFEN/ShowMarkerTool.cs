/*
 * A SpaceClaim tool in solid mode that leaves nothing selectable and only draws marker triads. For
 * a placement matrix it takes the origin from the translation column and finds each axis end by
 * moving a short distance along the matrix's own X, Y and Z. It then draws those three lines in
 * red, green and blue. ShowMarker draws one triad. ShowMarkers draws two, the second shorter and
 * thicker so it can be told apart when both share a position. Each call replaces whatever
 * Rendering held before.
 */
namespace TELSAFEN
{
	using System;
	using System.Collections.Generic;
	using SpaceClaim.Api.V9;
	using SpaceClaim.Api.V9.Display;
	using SpaceClaim.Api.V9.Geometry;
	using SpaceClaim.Api.V9.Modeler;
	using System.Windows.Forms;
	using Point = SpaceClaim.Api.V9.Geometry.Point;
	using System.Drawing;

	public class ShowMarkerTool : SpaceClaim.Api.V9.Tool
	{
		public ShowMarkerTool()
			: base(InteractionMode.Solid)
		{
		}

		/// <summary>
		/// Clearing Rendering means a reused tool starts with nothing drawn.
		/// </summary>
		private void Reset()
		{
			this.Rendering = null;
		}

		protected override void OnInitialize()
		{
			Reset();
			// An empty type array leaves no object type selectable, so the tool only displays
			// graphics.
			this.SelectionTypes = new Type[0];
		}

		public void ShowMarker(Matrix _matrix, double _scale)
		{
			double offset = 0.01;
			float lineWidth = 3.0f;

			List<Primitive> graphics = new List<Primitive>();
			Point pt1 = GetPositionOfMatrix(_matrix);

			// Post-multiplying by a translation moves along the marker's local axes. pt2 therefore
			// lies 0.01 along the marker's own X from pt1, not along world X.
			Matrix offsetMatrix1 = _matrix * Matrix.CreateTranslation(Vector.Create(offset, 0, 0));
			Matrix offsetMatrix2 = _matrix * Matrix.CreateTranslation(Vector.Create(0, offset, 0));
			Matrix offsetMatrix3 = _matrix * Matrix.CreateTranslation(Vector.Create(0, 0, offset));

			Point pt2 = GetPositionOfMatrix(offsetMatrix1);
			Point pt3 = GetPositionOfMatrix(offsetMatrix2);
			Point pt4 = GetPositionOfMatrix(offsetMatrix3);

			CurveSegment curve1 = CurveSegment.Create(pt1, pt2);
			CurveSegment curve2 = CurveSegment.Create(pt1, pt3);
			CurveSegment curve3 = CurveSegment.Create(pt1, pt4);

			CurvePrimitive cp1 = CurvePrimitive.Create(curve1);
			CurvePrimitive cp2 = CurvePrimitive.Create(curve2);
			CurvePrimitive cp3 = CurvePrimitive.Create(curve3);

			// Each axis gets its own style so the colours map X, Y and Z to red, green and blue.
			GraphicStyle style = new GraphicStyle();
			style.LineColor = Color.Red;
			style.FillColor = Color.Red;
			Graphic localLines1 = Graphic.Create(style, new List<Primitive>() { cp1 });

			style = new GraphicStyle();
			style.LineColor = Color.Green;
			style.FillColor = Color.Green;
			Graphic localLines2 = Graphic.Create(style, new List<Primitive>() { cp2 });

			style = new GraphicStyle();
			style.LineColor = Color.Blue;
			style.FillColor = Color.Blue;
			Graphic localLines3 = Graphic.Create(style, new List<Primitive>() { cp3 });

			List<Graphic> listDrawables = new List<Graphic>() { localLines1, localLines2, localLines3};

			// Line width is set only on the enclosing graphic here, whereas ShowMarkers sets it on
			// each axis graphic.
			style = new GraphicStyle();
			style.LineWidth = lineWidth;
			this.Rendering = Graphic.Create(style, null, listDrawables);
		}

		/// <summary>
		/// The first triad is 0.01 long with width 2. The second is 0.005 long with width 3, so
		/// coinciding markers still show both triads.
		/// </summary>
		public void ShowMarkers(Matrix _matrix1, Matrix _matrix2, double _scale)
		{
			double offset = 0.01;
            float firstLineWidth = 2.0f;

			double secondOffset = 0.005;
            float secondLineWidth = 3.0f;

			Point pt1 = GetPositionOfMatrix(_matrix1);

			Matrix offsetMatrix1 = _matrix1 * Matrix.CreateTranslation(Vector.Create(offset, 0, 0));
			Matrix offsetMatrix2 = _matrix1 * Matrix.CreateTranslation(Vector.Create(0, offset, 0));
			Matrix offsetMatrix3 = _matrix1 * Matrix.CreateTranslation(Vector.Create(0, 0, offset));

			Point pt2 = GetPositionOfMatrix(offsetMatrix1);
			Point pt3 = GetPositionOfMatrix(offsetMatrix2);
			Point pt4 = GetPositionOfMatrix(offsetMatrix3);

			CurveSegment curve1 = CurveSegment.Create(pt1, pt2);
			CurveSegment curve2 = CurveSegment.Create(pt1, pt3);
			CurveSegment curve3 = CurveSegment.Create(pt1, pt4);

			CurvePrimitive cp1 = CurvePrimitive.Create(curve1);
			CurvePrimitive cp2 = CurvePrimitive.Create(curve2);
			CurvePrimitive cp3 = CurvePrimitive.Create(curve3);

			GraphicStyle style = new GraphicStyle();
			style.LineColor = Color.Red;
			style.FillColor = Color.Red;
			style.LineWidth = firstLineWidth;
			Graphic localLines1 = Graphic.Create(style, new List<Primitive>() { cp1 });

			style = new GraphicStyle();
			style.LineColor = Color.Green;
			style.FillColor = Color.Green;
			style.LineWidth = firstLineWidth;
			Graphic localLines2 = Graphic.Create(style, new List<Primitive>() { cp2 });

			style = new GraphicStyle();
			style.LineColor = Color.Blue;
			style.FillColor = Color.Blue;
			style.LineWidth = firstLineWidth;
			Graphic localLines3 = Graphic.Create(style, new List<Primitive>() { cp3 });

			List<Graphic> listDrawables = new List<Graphic>() { localLines1, localLines2, localLines3 };

			// The same locals are reused for the second triad; the first triad's graphics are
			// already held in listDrawables.
			pt1 = GetPositionOfMatrix(_matrix2);

			offsetMatrix1 = _matrix2 * Matrix.CreateTranslation(Vector.Create(secondOffset, 0, 0));
			offsetMatrix2 = _matrix2 * Matrix.CreateTranslation(Vector.Create(0, secondOffset, 0));
			offsetMatrix3 = _matrix2 * Matrix.CreateTranslation(Vector.Create(0, 0, secondOffset));

			pt2 = GetPositionOfMatrix(offsetMatrix1);
			pt3 = GetPositionOfMatrix(offsetMatrix2);
			pt4 = GetPositionOfMatrix(offsetMatrix3);

			curve1 = CurveSegment.Create(pt1, pt2);
			curve2 = CurveSegment.Create(pt1, pt3);
			curve3 = CurveSegment.Create(pt1, pt4);

			cp1 = CurvePrimitive.Create(curve1);
			cp2 = CurvePrimitive.Create(curve2);
			cp3 = CurvePrimitive.Create(curve3);

			style = new GraphicStyle();
			style.LineColor = Color.Red;
			style.FillColor = Color.Red;
			style.LineWidth = secondLineWidth;
			localLines1 = Graphic.Create(style, new List<Primitive>() { cp1 });

			style = new GraphicStyle();
			style.LineColor = Color.Green;
			style.FillColor = Color.Green;
			style.LineWidth = secondLineWidth;
			localLines2 = Graphic.Create(style, new List<Primitive>() { cp2 });

			style = new GraphicStyle();
			style.LineColor = Color.Blue;
			style.FillColor = Color.Blue;
			style.LineWidth = secondLineWidth;
			localLines3 = Graphic.Create(style, new List<Primitive>() { cp3 });
            listDrawables.Add(localLines1);
			listDrawables.Add(localLines2);
			listDrawables.Add(localLines3);
            // The container has no style of its own; widths and colours come from the child
            // graphics.
            this.Rendering = Graphic.Create(null, null, listDrawables);
		}

		/// <summary>
		/// Column 1 of the rotation part holds the marker's local Y axis in world coordinates.
		/// </summary>
		private Direction GetDirYFromMarker(Matrix _matrix)
		{
			return Direction.Create(_matrix[0, 1], _matrix[1, 1], _matrix[2, 1]);
		}

		/// <summary>
		/// Column 2 of the rotation part holds the marker's local Z axis in world coordinates.
		/// </summary>
		private Direction GetDirZFromMarker(Matrix _matrix)
		{
			return Direction.Create(_matrix[0, 2], _matrix[1, 2], _matrix[2, 2]);
		}

		/// <summary>
		/// Column 3 holds the translation, so this is the marker origin in world coordinates.
		/// </summary>
		private static Point GetPositionOfMatrix(Matrix _matrix)
		{
			return Point.Create(_matrix[0, 3], _matrix[1, 3], _matrix[2, 3]);
		}
	}
}
