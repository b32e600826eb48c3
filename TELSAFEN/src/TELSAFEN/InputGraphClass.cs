/*
 * Holds the data for one input graph: the points to plot, the joint input they belong to, and two
 * flags about how the trajectory is given. The constructor starts with an empty point list, and
 * every property is a plain get/set with no checks.
 */
using System.Collections.Generic;

namespace TELSAFEN
{
    public class InputGraphClass
    {
        #region properties
        /// <summary>
        /// Area to plot
        /// </summary>
        List<BriveTor.PlotPoint> plotPoints;
        public List<BriveTor.PlotPoint> PlotPoints
        {
            get
            {
                return plotPoints;
            }
            set
            {
                plotPoints = value;
            }
        }

        BriveTor.JointInput jointInput;
        public BriveTor.JointInput JointInput
        {
            get { return jointInput; }
            set { jointInput = value; }
        }

        /// <summary>
        /// Stored only; this class does not act on either flag itself.
        /// </summary>
        bool isEquationRelativeToCurrentValue;
        public bool IsEquationRelativeToCurrentValue
        {
            get
            {
                return isEquationRelativeToCurrentValue;
            }
            set
            {
                isEquationRelativeToCurrentValue = value;
            }
        }

        bool isCustomTrajectory;
        public bool IsCustomTrajectory
        {
            get
            {
                return isCustomTrajectory;
            }
            set
            {
                isCustomTrajectory = value;
            }
        }
        #endregion

        public InputGraphClass()
        {
            plotPoints = new List<BriveTor.PlotPoint>();
        }
    }
}
