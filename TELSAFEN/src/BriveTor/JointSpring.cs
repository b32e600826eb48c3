using System;
using System.Collections.Generic;
using System.Xml;
using System.Diagnostics;


using SpaceClaim.Api.V9;
using SpaceClaim.Api.V9.Geometry;
using SpaceClaim.Api.V9.Modeler;
using Point = SpaceClaim.Api.V9.Geometry.Point;
using Matrix = SpaceClaim.Api.V9.Geometry.Matrix;
using Shape = SpaceClaim.Api.V9.Modeler.Shape;

using TELSAFEN;

namespace BriveTor
{
    /// <summary>
    /// Class for representing the spring of a CADJoint.[RotarySpring or LinearSpring]
    /// </summary>
    /// 
    public class JointSpring : JointForceTorqueGeneral
    {
        /// <summary>
        /// Subtracted from the measured distance in the spring equation, so the force is zero when
        /// the distance equals the offset.
        /// </summary>
        protected double offset = 0.0d;
        public double Offset
        {
            get { return this.offset; }
            set { offset = value; }
        }
        /// <summary>
        /// Copies the value, the offset and the enabled flag unconditionally, unlike the form-based
        /// copy for forces and torques.
        /// </summary>
        public void PopulateJointInput(JointSpring _jointInput)
        {
            this.m_value = _jointInput.Value;
            this.offset = _jointInput.offset;
            this.isEnabled = _jointInput.IsEnabled;
        }
        #region XML-Setrelated Functions
        /// <summary>
        /// Value is written before Offset, because PopulateFromXML reads the first child as the
        /// value and the last child as the offset.
        /// </summary>
        internal XmlElement GetXMLElement(XmlDocument _doc, XmlElement _documentElement)
        {
            XmlElement jointInput = _doc.CreateElement(label);
            XmlElement valueElement = _doc.CreateElement("Value");
            valueElement.InnerText = CADSession.GetValidString(m_value);
            jointInput.AppendChild(valueElement);
            XmlElement offsetElement = _doc.CreateElement("Offset");
            offsetElement.InnerText = CADSession.GetValidString(Offset);
            jointInput.AppendChild(offsetElement);
            return jointInput;
        }
        internal void PopulateFromXML(XmlNode _jointInput)
        {
            // If the node has only one child, FirstChild and LastChild are the same node, so the
            // offset receives the value's number.
            this.m_value = CADSession.GetValidDoubleFromString(_jointInput.FirstChild.InnerText);
            this.offset = CADSession.GetValidDoubleFromString(_jointInput.LastChild.InnerText);
        }
        #endregion
    }

    /// <summary>
    /// The class that adds a linear spring on an TELSAFEN.CADCylindricalJoint. 
    /// Spring converted to ARM ForceTorqueGeneral
    /// </summary>
    /// 
    public class JointLinearSpring : JointSpring
    {
        /// <summary>
        /// The label "LinearSpring" becomes the XML element name for this input.
        /// </summary>
        public JointLinearSpring(CADCylindricalJoint _joint)
        {
            this.cadJoint = _joint;
            this.label = "LinearSpring";
        }
        /// <summary>
        /// Example: if GetValidString gives "100" for the value and "0.5" for the offset, the
        /// result is "100*(rIJKi(self, I, 3) - 0.5)".
        /// </summary>
        public override string GetEquation()
        {
            string equation = CADSession.GetValidString(this.m_value) + "*(" +
                  "rIJKi(self, I, 3) - " + CADSession.GetValidString(this.offset) + ")";
            return equation;
        }
        /// <summary>
        /// ConvertToARM calls this itself, so the markers exist before PopulateWrapObject converts
        /// them.
        /// </summary>
        public void PopulateCADItem()
        {
            this.PopulateCADMarker1();
            this.PopulateCADMarker2();
        }
        private void PopulateCADMarker1()
        {
            this.cadMarker1 = new TELSAFEN.CADMarker();
            cadMarker1.ParentCADAnyPart = cadJoint.CADAnyPart1;
            cadMarker1.TransMatrixf = cadJoint.CADMarker1.TransMatrixf;
            cadMarker1.PopulateCADItem();
        }
        private void PopulateCADMarker2()
        {
            this.cadMarker2 = new TELSAFEN.CADMarker();
            cadMarker2.ParentCADAnyPart = cadJoint.CADAnyPart2;
            cadMarker2.TransMatrixf = cadJoint.CADMarker2.TransMatrixf;
            cadMarker2.PopulateCADItem();
        }
        
        public override void ConvertToARM()
        {
            PopulateCADItem(); //Populate CAD Item just for Conversion
            // The spring is added through the cylindrical joint's wrap object, so cadJoint must
            // be a CADCylindricalJoint and already converted; otherwise the cast or WrapObj access
            // fails.
            forceTorqueGeneral = ((CADCylindricalJoint)cadJoint).WrapObj.AddForceTorqueGeneral(cadJoint.ParentCADAssembly.WrapObj);
            // Must run after forceTorqueGeneral is assigned, because every call in
            // PopulateWrapObject goes through it.
            PopulateWrapObject();
        }
        private void PopulateWrapObject()
        {
            // Example: a joint named "J1" gives "J1:LinearSpring", with markers
            // "J1:LinearSpring:I" and "J1:LinearSpring:J".
            this.name = this.cadJoint.Name + ":LinearSpring";
            this.forceTorqueGeneral.SetName(name);
            Trace.WriteLine("JointLinearSpring_PopulateWrapObject :" + this.name);
            this.cadMarker1.Name = this.name + ":I";
            this.cadMarker2.Name = this.name + ":J";
            // The markers are converted before their WrapObj is passed to SetMarkerI and
            // SetMarkerJ, which need the converted objects.
            this.cadMarker1.ConvertToARM();
            this.cadMarker2.ConvertToARM();
            this.forceTorqueGeneral.SetMarkerI(this.cadMarker1.WrapObj);
            this.forceTorqueGeneral.SetMarkerJ(this.cadMarker2.WrapObj);
            string equation = this.GetEquation();
            this.forceTorqueGeneral.SetForcezOnI(equation);
        }
        #region plot related functions
        
        /// <summary>
        /// The graph type and value string are passed through to GetJointForceTorquePlotValue,
        /// which reduces each frame's array to the single plotted number.
        /// </summary>
        internal override Dictionary<double, double> GetPlotData(JointGraphType _jointGraphType, string _valueGraphTypeString)
        {
            Dictionary<double, double> plotData = new Dictionary<double, double>();
            CADSession currCADSession = this.cadJoint.ParentCADAssembly.CADSession;
            Simulation simulation = currCADSession.CADAssembly.Simulation;
            SimulationSettings simSettings = currCADSession.CADAssembly.SimulationSettings;

            // The simulation is resumed for reading and suspended again in the finally block, so
            // it is left suspended even if a frame read throws.
            simulation.ResumeSimulation();
            try
            {
                int noOfFrames = simSettings.No_Of_Frames;
                double time_Start = simSettings.Time_Start, time_End = simSettings.Time_End;
                double totalTime = time_End - time_Start;
                // Frames are spread evenly and include both ends. Example: 0 to 2 s over 5 frames
                // gives steps of 0.5 s. A single frame is at time_Start.
                double incrTime = noOfFrames > 1 ? totalTime / (noOfFrames - 1) : 0.0;
                double currTime = 0;
                double currForceMag = 0;
                Array forceTorqueArray;

                if (noOfFrames > 0)
                {
                    // Frames are 1-based. The short counter limits this to 32767 frames; the loop
                    // stops there before i would wrap round.
                    for (short i = 1; i > 0 && i <= noOfFrames; i++)
                    {
                        // Frames that fail CheckFrame are skipped, so the dictionary can have gaps
                        // in time. If start and end times are equal while there is more than one
                        // frame, every time is the same and the second Add throws
                        // ArgumentException.
                        if (simulation.CheckFrame(i))
                        {
                            // Example: start 0 and step 0.5 give time 1.0 for frame 3.
                            currTime = time_Start + incrTime * (i - 1);                        
                            forceTorqueArray = this.GetForceTorqueArrayFromWrapObject(i);
                            currForceMag = this.GetJointForceTorquePlotValue
                                (forceTorqueArray, _jointGraphType, _valueGraphTypeString);
                            plotData.Add(currTime, currForceMag);

                        }
                    }
                }
            }
            finally
            {
                simulation.SuspendSimulation();
            }
            return plotData;
        }
        #endregion plot related functions
        #region retreival functions
        protected override Array GetForceTorqueArrayFromWrapObject(short _iFrame)
        {
            // forceTorqueGeneral is set only by ConvertToARM, so this works only after conversion.
            return this.forceTorqueGeneral.GetForceTorqueData(_iFrame);
        }
        #endregion

    }
}
