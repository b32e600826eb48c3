/*
 * Holds the input of a joint force or torque in one of three forms: a constant value, a periodic
 * signal given by amplitude, frequency and offset, or an equation string. It also moves that input
 * between instances and to and from XML. PopulateJointInput copies from another instance only the
 * fields of the form that instance uses, plus its enabled flag. GetXMLElement writes an element
 * named by label, with one child named after the value type that holds that form's fields.
 * PopulateFromXML reads the same layout back by child position, so both methods must keep the same
 * child order. The constant value (m_value), label and isEnabled are not declared here and come
 * from the base class.
 */
using System.Web.Services.Protocols;
using SpaceClaim.Api.V9;
using SpaceClaim.Api.V9.Geometry;
using SpaceClaim.Api.V9.Modeler;
using Shape = SpaceClaim.Api.V9.Modeler.Shape;
using Point = SpaceClaim.Api.V9.Geometry.Point;
using Matrix = SpaceClaim.Api.V9.Geometry.Matrix;

using System.Xml;
using System.Diagnostics;

using TELSAFEN;

namespace BriveTor
{
    /// <summary>
    /// Class for representing the torque of a CADJoint.[Torque or Force]
    /// </summary>
    /// 
    public class JointForceTorque : JointForceTorqueGeneral
    {

        /// <summary>
        /// Amplitude, frequency and offset are meaningful only when the value type is Periodic;
        /// they start at 0 until set or read from XML.
        /// </summary>
        protected double amplitude = 0.0d;
        protected double frequency = 0.0d;
        protected double offset = 0.0d;
        /// <summary>
        /// Used only when the value type is Equation; it stays null until set.
        /// </summary>
        protected string equation;

        /// <summary>
        /// Selects which of the fields above are meaningful, which case PopulateJointInput copies
        /// and which XML branch is written.
        /// </summary>
        protected JointInputValueType jointInputValueType;
        protected JointInputEquationType jointInputEquationType;

        public double Amplitude
        {
            get { return this.amplitude; }
            set { amplitude = value; }
        }
        public double Frequency
        {
            get { return this.frequency; }
            set { frequency = value; }
        }
        public double Offset
        {
            get { return this.offset; }
            set { offset = value; }
        }
        public string Equation
        {
            get { return this.equation; }
            set { equation = value; }
        }
        public JointInputValueType JointInputValueType
        {
            get { return this.jointInputValueType; }
            set { this.jointInputValueType = value; }
        }
        public JointInputEquationType JointInputEquationType
        {
            get { return this.jointInputEquationType; }
            set { this.jointInputEquationType = value; }
        }

        /// <summary>
        /// Populates the JointInput of the passed input
        /// </summary>
        /// <param name="_jointInput"></param>
        public void PopulateJointInput(JointForceTorque _jointInput)
        {
            // Only the fields of the source's form are copied; fields of other forms in this
            // instance keep their old values. After a switch from Periodic to Constant, for
            // example, the old amplitude stays stored but is no longer written to XML.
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
                    this.jointInputValueType = JointInputValueType.Equation;
                    break;

            }
            // The enabled flag is copied whatever the form is, including a value type that matches
            // none of the cases.
            this.isEnabled = _jointInput.IsEnabled;
        }

        #region XML-Setrelated Functions
        /// <summary>
        /// Builds the element but does not attach it; the caller appends the returned element.
        /// Example for Periodic: label element &gt; Periodic &gt; Amplitude, Frequency, Offset,
        /// each holding the text from CADSession.GetValidString.
        /// </summary>
        internal XmlElement GetXMLElement(XmlDocument _doc, XmlElement _documentElement)
        {
            XmlElement jointInput = _doc.CreateElement(label);

            // The enum name becomes the element name, and PopulateFromXML matches it against
            // "Constant", "Periodic" and "Equation".
            XmlElement valueTypeElement = _doc.CreateElement(jointInputValueType.ToString());
            
            if (this.jointInputValueType == JointInputValueType.Constant)
            {
                XmlElement valueElement = _doc.CreateElement("Value");
                valueElement.InnerText = CADSession.GetValidString(m_value);
                valueTypeElement.AppendChild(valueElement);
            }
            else if (this.jointInputValueType == JointInputValueType.Periodic)
            {
                XmlElement amplitudeElement = _doc.CreateElement("Amplitude");
                amplitudeElement.InnerText = CADSession.GetValidString(amplitude);
                XmlElement frequencyElement = _doc.CreateElement("Frequency");
                frequencyElement.InnerText = CADSession.GetValidString(frequency);
                XmlElement offsetElement = _doc.CreateElement("Offset");
                offsetElement.InnerText = CADSession.GetValidString(offset);

                // This child order (Amplitude, Frequency, Offset) must match indexes 0, 1 and 2 in
                // PopulateFromXML.
                valueTypeElement.AppendChild(amplitudeElement);
                valueTypeElement.AppendChild(frequencyElement);
                valueTypeElement.AppendChild(offsetElement);
            }
            else
            {
                // The else branch covers Equation and any other value type, so anything that is
                // not Constant or Periodic is written as an Equation element.
                XmlElement equationElement = _doc.CreateElement("Equation");
                equationElement.InnerText = this.equation;
                valueTypeElement.AppendChild(equationElement);               
            }
            jointInput.AppendChild(valueTypeElement);
            return jointInput;
        }
        internal void PopulateFromXML(XmlNode _jointInput)
        {
            // Expects the value-type element as the first child; if there is no child, firstChild
            // is null and reading Name throws.
            XmlNode firstChild = _jointInput.FirstChild;
            // An unknown element name matches no case and leaves every field and the value type
            // unchanged; isEnabled is never read from XML.
            switch (firstChild.Name)//InputValueType
            {
                case "Constant":
                    this.m_value = CADSession.GetValidDoubleFromString(firstChild.ChildNodes[0].InnerText);
                    this.jointInputValueType = JointInputValueType.Constant;
                    break;
                case "Periodic":
                    // Values are read by position, not by element name, so reordered children
                    // would load into the wrong fields.
                    this.amplitude = CADSession.GetValidDoubleFromString(firstChild.ChildNodes[0].InnerText);
                    this.frequency = CADSession.GetValidDoubleFromString(firstChild.ChildNodes[1].InnerText);
                    this.offset    = CADSession.GetValidDoubleFromString(firstChild.ChildNodes[2].InnerText);
                    this.jointInputValueType = JointInputValueType.Periodic;
                    break;
                case "Equation":
                    this.equation = firstChild.ChildNodes[0].InnerText;
                    this.jointInputValueType = JointInputValueType.Equation;
                    break;
            }// Switch
        }
        #endregion
    }
}
