/*
 * Stores how a joint is driven, as one of four kinds chosen by jointInputValueType: a constant, a
 * periodic motion given by amplitude, frequency and offset, an equation string, or an input graph
 * of time and value points. Only the fields of the current kind are meaningful, and the others
 * keep whatever they last held. PopulateJointInput copies the active kind from another motion.
 * GetXMLElement and PopulateFromXML save and restore it as an element holding one child named
 * after the kind. The reader finds every value by child position rather than by name, so the
 * writer's child order must stay in step with it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using TELSAFEN;

namespace BriveTor
{
    public class JointMotion : JointInput
    {
        /// <summary>
        /// Amplitude, frequency and offset are saved and read back in that order, as the first,
        /// second and third children of the Periodic element.
        /// </summary>
        protected double amplitude;       // If JointInput is Periodic-motion-forced
        protected double frequency;       // If JointInput is Periodic-motion-forced
        protected double offset;          // If JointInput is Periodic-motion-forced

        /// <summary>
        /// The equation is saved as raw inner text with no number formatting.
        /// </summary>
        protected string equation;                      // If JointInput is Equation-Parameterized
        protected bool isEquationRelativeToCurrentValue; // Check if the Equation is Relative or Independent. Relative means Value+Equation. Independent mean Equation alone.

        /// <summary>
        /// Must be set whenever the kind is InputGrapher, because GetXMLElement reads its flags and
        /// points directly. Loading from XML replaces it with a newly built graph.
        /// </summary>
        protected InputGraphClass inputGraph;     // If JointInput is InputGrapher-based
        /// <summary>
        /// Picks the active kind. Its enum member name is also the XML element name that
        /// PopulateFromXML matches against "Constant", "Periodic", "Equation" and "InputGrapher",
        /// so renaming a member would stop saved files from loading.
        /// </summary>
        protected JointInputValueType jointInputValueType;
        protected JointInputEquationType jointInputEquationType;
         
		public double Amplitude
		{
			get
			{
				return amplitude;
			}
			set
			{
				amplitude = value;
			}
		}
        public double Frequency
        {
            get
            {
                return frequency;
            }
            set
            {
                frequency = value;
            }
        }
        public double Offset
        {
            get
            {
                return offset;
            }
            set
            {
                offset = value;
            }
        }
        public string Equation
        {
            get
            {
                return equation;
            }
            set
            {
                equation = value;
            }
        }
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
        public InputGraphClass InputGraph
        {
            get
            {
                return inputGraph;
            }
            set
            {
                inputGraph = value;
            }
        }
        public BriveTor.JointInputValueType JointInputValueType
        {
            get
            {
                return jointInputValueType;
            }
            set
            {
                jointInputValueType = value;
            }
        }
        public BriveTor.JointInputEquationType JointInputEquationType
        {
            get
            {
                return jointInputEquationType;
            }
            set
            {
                jointInputEquationType = value;
            }
        }

        /// <summary>
        /// Copies only the fields that belong to the source's kind and switches this object to that
        /// kind. Fields of the other kinds are left untouched, so stale values from an earlier kind
        /// can remain. For example, copying a Constant source sets m_value but keeps this object's
        /// old amplitude and equation. If the source's kind matches none of the four cases, this
        /// object's kind stays as it was.
        /// </summary>
        public void PopulateJointInput(JointMotion _jointInput)
        {
            // Based on the current Input-Type, populate the appropriate Data
            switch (_jointInput.jointInputValueType)
            {
                case JointInputValueType.Constant:
                    this.m_value = _jointInput.Value;
                    this.jointInputValueType = JointInputValueType.Constant;
                    break;
                case JointInputValueType.Periodic:
                    this.amplitude = _jointInput.Amplitude;
                    this.frequency = _jointInput.Frequency;
                    this.offset = _jointInput.Offset;
                    this.jointInputValueType = JointInputValueType.Periodic;
                    break;
                case JointInputValueType.Equation:
                    this.equation = _jointInput.Equation;
                    this.isEquationRelativeToCurrentValue = _jointInput.IsEquationRelativeToCurrentValue;
                    this.jointInputValueType = JointInputValueType.Equation;
                    break;
                case JointInputValueType.InputGrapher:
                    this.inputGraph = _jointInput.InputGraph;
                    this.jointInputValueType = JointInputValueType.InputGrapher;
                    break;
            }

            // The enabled flag is copied for every source, whatever its kind.
            this.isEnabled = _jointInput.IsEnabled;
        }

        #region XML Saving and Loading
        /// <summary>
        /// Builds an element named by label that holds a single child named after the current kind,
        /// and returns it without attaching it anywhere, so the caller decides where it goes. Label
        /// must be a valid XML name, since XmlDocument.CreateElement rejects anything else.
        /// isEnabled is not written. For a kind outside the four handled below, the child is left
        /// empty.
        /// </summary>
        internal XmlElement GetXMLElement(XmlDocument _doc, XmlElement _documentElement)
        {
            #region a) Create the Joint Input XmlElement
            XmlElement _jointInputXMLElement = _doc.CreateElement(this.label);
            #region i) A value-type element to be appended inside JointInput
            XmlElement _jointValueType = _doc.CreateElement(this.jointInputValueType.ToString());    // 1. 'JointInputValueType.ToString()' is used to convert the 'enum JointInputValueType' to 'string'.
            if (this.jointInputValueType == JointInputValueType.Constant)   // 2. Inside the Element, there is either one value OR a collection of value(s).
            {
                XmlElement _valueElement = _doc.CreateElement("Value");
                // Numbers go through CADSession.GetValidString, and PopulateFromXML parses them
                // back with CADSession.GetValidDoubleFromString.
                _valueElement.InnerText = CADSession.GetValidString(this.m_value);
                _jointValueType.AppendChild(_valueElement);
            }
            else if (this.jointInputValueType == JointInputValueType.Periodic)
            {
                XmlElement _amplitudeElement = _doc.CreateElement("Amplitude");
                _amplitudeElement.InnerText = CADSession.GetValidString(this.amplitude);
                XmlElement _frequencyElement = _doc.CreateElement("Frequency");
                _frequencyElement.InnerText = CADSession.GetValidString(this.frequency);
                XmlElement _offsetElement = _doc.CreateElement("Offset");
                _offsetElement.InnerText = CADSession.GetValidString(this.offset);

                // This append order matters, because PopulateFromXML reads amplitude, frequency
                // and offset from child positions 0, 1 and 2.
                _jointValueType.AppendChild(_amplitudeElement);
                _jointValueType.AppendChild(_frequencyElement);
                _jointValueType.AppendChild(_offsetElement);

            }
            else if (this.jointInputValueType == JointInputValueType.Equation)
            {
                XmlElement _equationElement = _doc.CreateElement("Equation");
                _equationElement.InnerText = this.equation;
                _jointValueType.AppendChild(_equationElement);

                XmlElement _isEquationRelativeToCurrentValueElement = _doc.CreateElement("IsEquationRelativeToCurrentValue");
                // The flag is written inverted, and the reader turns "0" into true and any other
                // integer into false.
                if (this.isEquationRelativeToCurrentValue == true)
                    _isEquationRelativeToCurrentValueElement.InnerText = "0"; // A value of '0' indicates 'true'
                else
                    _isEquationRelativeToCurrentValueElement.InnerText = "1";   // A value of '1' indicates 'false'

                _jointValueType.AppendChild(_isEquationRelativeToCurrentValueElement);

            }
            else if (this.jointInputValueType == JointInputValueType.InputGrapher)
            {
                // The InputGrapher element takes three children in a fixed order: the graph's
                // relative flag, the PlotPoints container and the custom-trajectory flag.
                // GetInputGraphFromXML reads them as positions 0, 1 and 2. This flag comes from
                // inputGraph, not from this object's own isEquationRelativeToCurrentValue.
                XmlElement _graphElement = _doc.CreateElement("IsEquationRelativeToCurrentValue");
                _jointValueType.AppendChild(_graphElement);

                if (this.inputGraph.IsEquationRelativeToCurrentValue == true)
                    _graphElement.InnerText = "0";  // A value of '0' indicates 'true'
                else
                    _graphElement.InnerText = "1";  // A value of '1' indicates 'false'

                XmlElement _plotPointsElement = _doc.CreateElement("PlotPoints");
                _jointValueType.AppendChild(_plotPointsElement);

                XmlElement _plotPointElement;
                XmlElement _plotPointXElement;
                XmlElement _plotPointYElement;
                int i = 0;
                foreach (PlotPoint _point in this.inputGraph.PlotPoints)
                {
                    // Points are numbered from zero, so three points give PlotPoint0, PlotPoint1
                    // and PlotPoint2. The reader ignores these names and takes the points in
                    // document order.
                    _plotPointElement = _doc.CreateElement("PlotPoint" + i.ToString());
                    _plotPointsElement.AppendChild(_plotPointElement);

                    // Time must stay the first child and Value the second, because the reader
                    // picks them by position.
                    _plotPointXElement = _doc.CreateElement("Time");
                    _plotPointXElement.InnerText = CADSession.GetValidString(_point.X);
                    _plotPointElement.AppendChild(_plotPointXElement);

                    _plotPointYElement = _doc.CreateElement("Value");
                    _plotPointYElement.InnerText = CADSession.GetValidString(_point.Y);
                    _plotPointElement.AppendChild(_plotPointYElement);

                    i++;    // Move 'i' by 1
                }

                // Third child: the custom-trajectory flag that GetInputGraphFromXML reads back.
                XmlElement _customTrajectoryElement = _doc.CreateElement("IsCustomTrajectory");
                _customTrajectoryElement.InnerText = this.inputGraph.IsCustomTrajectory ? "1" : "0";  // A value of '0' indicates this is not a custom trajectory
                _jointValueType.AppendChild(_customTrajectoryElement);
            }
            #endregion      // ============================================================

            // This must remain the first child, since PopulateFromXML takes the kind from
            // FirstChild.
            _jointInputXMLElement.AppendChild(_jointValueType); // Add the above created Input-Type element to this joint input
            #endregion      // ============================================================

            return _jointInputXMLElement;
        }
        /// <summary>
        /// Restores the kind and its fields from an element made by GetXMLElement. If the first
        /// child's name is unrecognised, nothing changes. Only the fields of the loaded kind are
        /// assigned, so values of other kinds from before remain. Label and isEnabled are not
        /// touched.
        /// </summary>
        internal void PopulateFromXML(XmlNode _jointInput)
        {
            #region a) Based on the 'jointInputValueType', populate that specific Joint Value.
            // The node needs at least one child. Otherwise FirstChild is null and reading its Name
            // fails.
            XmlNode _jointValueType = _jointInput.FirstChild;

            string _isEquationRelativeToCurrentValueString;
            switch (_jointValueType.Name)
            {
                case "Constant":
                    // Children are looked up by index, so a missing child makes this read fail
                    // rather than fall back to a default.
                    this.m_value = CADSession.GetValidDoubleFromString(_jointValueType.ChildNodes[0].InnerText);
                    this.jointInputValueType = JointInputValueType.Constant;
                    break;
                case "Periodic":
                    this.amplitude = CADSession.GetValidDoubleFromString(_jointValueType.ChildNodes[0].InnerText);
                    this.frequency = CADSession.GetValidDoubleFromString(_jointValueType.ChildNodes[1].InnerText);
                    this.offset = CADSession.GetValidDoubleFromString(_jointValueType.ChildNodes[2].InnerText);

                    this.jointInputValueType = JointInputValueType.Periodic;
                    break;
                case "Equation":
                    this.equation = _jointValueType.ChildNodes[0].InnerText;
                    // When only the equation child is present, the relative flag keeps its
                    // previous value instead of being reset.
                    if (_jointValueType.ChildNodes.Count == 2)
                    {
                        _isEquationRelativeToCurrentValueString = _jointValueType.ChildNodes[1].InnerText;
                        // Convert.ToInt32 throws FormatException on text that is not an integer.
                        // "1" or any integer other than 0 gives false.
                        if (Convert.ToInt32(_isEquationRelativeToCurrentValueString) == 0)  // A value '0' indicates this flag is 'true'
                            this.isEquationRelativeToCurrentValue = true;
                        else
                            this.isEquationRelativeToCurrentValue = false;
                    }

                    this.jointInputValueType = JointInputValueType.Equation;
                    break;
                case "InputGrapher":
                    // A new graph is built from the node and replaces the old one, so no plot
                    // points carry over.
                    this.inputGraph = this.GetInputGraphFromXML(_jointValueType);
                    this.jointInputValueType = JointInputValueType.InputGrapher;
                    break;
            }
            #endregion      // ------------
        }

        /// <summary>
        /// Reads the relative flag from child 0, the plot points from child 1 and, if present, the
        /// custom-trajectory flag from child 2, matching the order in which GetXMLElement writes
        /// them.
        /// </summary>
        private InputGraphClass GetInputGraphFromXML(XmlNode _inputGrapherNode)
        {
            string _isEquationRelativeToCurrentValueString;
            InputGraphClass _inputGraph = new InputGraphClass();
            // Same inverted encoding as the equation flag: "0" is true, any other integer is
            // false, and non-integer text throws FormatException.
            _isEquationRelativeToCurrentValueString = _inputGrapherNode.ChildNodes[0].InnerText;
            if (Convert.ToInt32(_isEquationRelativeToCurrentValueString) == 0)  // A value '0' indicates this flag is 'true'
                _inputGraph.IsEquationRelativeToCurrentValue = true;
            else
                _inputGraph.IsEquationRelativeToCurrentValue = false;

            #region Reading PlotPoints
            // The PlotPoints container is expected at position 1, so a node with fewer than two
            // children makes this read fail.
            XmlNode _plotData = _inputGrapherNode.ChildNodes[1];
            // Every saved plot point is read back; with none the list is left as InputGraphClass's
            // default.
            if (_plotData.ChildNodes.Count > 0) // If the Plot has any Plot Points.
            {
                _inputGraph.PlotPoints = new List<PlotPoint>();
                XmlNode _xNode, _yNode;
                double _time, _value;
                // Each point's time is read from its first child and its value from its second,
                // whatever their names. For example, a saved point with Time 0.5 and Value 2
                // becomes PlotPoint(0.5, 2).
                foreach (XmlNode _plotPoint in _plotData)
                {
                    _xNode = _plotPoint.ChildNodes[0];
                    _time = CADSession.GetValidDoubleFromString(_xNode.InnerText);
                    _yNode = _plotPoint.ChildNodes[1];
                    _value = CADSession.GetValidDoubleFromString(_yNode.InnerText);

                    _inputGraph.PlotPoints.Add(new PlotPoint(_time, _value));
                } // For-each loop
            }
            #endregion
            // An optional third child carries the custom-trajectory flag, where "0" means not
            // custom. Files written before GetXMLElement wrote it have only two children.
            if (_inputGrapherNode.ChildNodes.Count == 3)    // Only Newly added JointInputs will have this value
            {
                // The string variable is reused for the trajectory flag, whose encoding runs the
                // other way from the relative flag. "1" as written by GetXMLElement, or any other
                // nonzero integer, means custom.
                _isEquationRelativeToCurrentValueString = _inputGrapherNode.ChildNodes[2].InnerText;
                if (Convert.ToInt32(_isEquationRelativeToCurrentValueString) == 0)  // A value '0' indicates this is not a custom trajectory
                    _inputGraph.IsCustomTrajectory = false;
                else
                    _inputGraph.IsCustomTrajectory = true;
            }
            return _inputGraph;
        }
        #endregion

        /// <summary>
        /// Returns an empty string unless a derived type overrides it.
        /// </summary>
        protected virtual string GetInputGraphEquation()
        {
            return "";
        }
    }
}
