/*
 * Holds the display settings of one plotted curve (name, colour, ZedGraph symbol and dash style)
 * together with its parent GraphPlot. The constructor takes the next colour of the shared cycle,
 * so each new instance gets a different colour until the cycle wraps.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZedGraph;

namespace BriveTor
{
     /// <summary>
     /// These PropertyGrid attributes select Color first and show Name as read-only there, though
     /// code can still set Name through its setter.
     /// </summary>
     [System.ComponentModel.DefaultProperty("Color")]
    public class GraphPlotProperty
    {
        private string name = "";

        //A default of 12 : is SymbolType.None
        private  ZedGraph.SymbolType symbol = SymbolType.None;

        private System.Drawing.Color color;

        /// <summary>
        /// Left unassigned, this is DashStyle.Solid, the enum's zero value.
        /// </summary>
        private System.Drawing.Drawing2D.DashStyle lineStyle;

        private GraphPlot parentGraphPlot;

        [System.ComponentModel.ReadOnly(true)]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public System.Drawing.Color Color
        {
            get { return color; }
            set { color = value; }
        }

        public ZedGraph.SymbolType Symbol
        {
            get { return symbol; }
            set { symbol = value; }
        }

        public System.Drawing.Drawing2D.DashStyle LineStyle
        {
            get { return lineStyle; }
            set { lineStyle = value; }
        }

        public GraphPlotProperty(GraphPlot _graphPlot)
        {
            parentGraphPlot = _graphPlot;

            // Draws the next colour from the shared cycle, so TELSAFENGlobal.PopulateColorList must
            // have run before any of these is built.
            color = TELSAFEN.TELSAFENGlobal.GetNextColor();
        }

        public GraphPlot GetParentGraphPlot()
        {
            return parentGraphPlot;
        }
    }
}
