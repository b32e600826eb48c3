using System.Xml.Serialization;
using System.Collections.Generic;
using ARMWrapper;

namespace BriveTor
{
    /// <summary>
    /// Everything better to be written using private instance variables and can be manipulated using property structure.
    /// This convention helps in serializing/deserializing of the propely by public structure
    /// </summary>
    public class GraphPlot : CoreItem
    {

        /// <summary>
        /// Time to value pairs for one curve, starting empty so callers can read it before any data
        /// is assigned.
        /// </summary>
        private Dictionary<double, double> plotData = new Dictionary<double, double>();
        private GraphPlotProperty graphPlotProperty;

        #region "Public Properties"

        public Dictionary<double, double> PlotData
        {
            get { return plotData; }
            set { plotData = value; }
        }
        public GraphPlotProperty GraphPlotProperty
        {
            get { return graphPlotProperty; }
            set { graphPlotProperty = value; }
        }

        #endregion

        #region "Public Methods"
        /// <summary>
        /// The property object receives this plot at construction, so every GraphPlot starts with
        /// settings bound to itself.
        /// </summary>
        public GraphPlot()
        {
            graphPlotProperty = new GraphPlotProperty(this);
        }

        #endregion

    }

}
