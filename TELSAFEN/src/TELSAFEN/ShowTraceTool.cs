/*
 * A solid-mode tool that selects nothing and draws each given marker's recorded path. ShowTrace
 * joins consecutive trace points with 2-wide line segments in the marker's TraceColor. It then
 * replaces the tool's Rendering with one graphic grouping every segment.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SpaceClaim.Api.V9;
using SpaceClaim.Api.V9.Display;
using SpaceClaim.Api.V9.Geometry;
using SpaceClaim.Api.V9.Modeler;
using SpaceClaim.Api.V9.Extensibility;



namespace TELSAFEN
{
    public class ShowTraceTool : Tool
    {
        public ShowTraceTool()
            : base(SpaceClaim.Api.V9.InteractionMode.Solid)
        {
        }

        private void Reset()
        {
            // Clears anything the tool drew earlier.
            this.Rendering = null;
        }

        protected override void OnInitialize()
        {
            this.Reset();
            this.SelectionTypes = new Type[0];
        }


  
        public void ShowTrace(List<CADMarker> _markers)
        {


            List<Graphic> traceRenderings = new List<Graphic>();
            GraphicStyle style;

            foreach (CADMarker marker in _markers)
            {
                style = new GraphicStyle() { LineColor = Color.Maroon, LineWidth = 2 };
                


                // The loop starts at 1 so each point pairs with the one before it. Three points
                // give two segments, and fewer than two points give none.
                for (int i = 1; i < marker.TracePoints.Count; i++)
                {
                    CurveSegment line = CurveSegment.Create(marker.TracePoints[i - 1], marker.TracePoints[i]);
                    CurvePrimitive primitive = CurvePrimitive.Create(line);
                    style.LineColor = marker.TraceColor;
                    Graphic gr = Graphic.Create(style, new List<Primitive> { primitive });

                    traceRenderings.Add(gr);
                }
            }

            // The tool's earlier rendering is replaced by one group holding every segment.
            this.Rendering = Graphic.Create(null, null, traceRenderings);


        }
    }
}
