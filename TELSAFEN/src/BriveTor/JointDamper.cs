/*
 * Damper joint input that writes its damping value to XML and reads it back; the enabled flag is
 * kept only when copying from another instance.
 */
using TELSAFEN;
using ARMWrapper;
using System.Xml;


namespace BriveTor
{
    public class JointDamper : JointForceTorqueGeneral
    {
        public void PopulateJointInput(JointDamper _jointInput)
        {
            m_value = _jointInput.Value;
            isEnabled = _jointInput.IsEnabled;
        }

        internal XmlElement GetXMLElement(XmlDocument _doc, XmlElement _documentElement)
        {
            XmlElement jointElement = _doc.CreateElement(label);

            XmlElement jointValue = _doc.CreateElement("Value");
            jointValue.InnerText = CADSession.GetValidString(m_value);
            jointElement.AppendChild(jointValue);

            return jointElement;
        }

        internal void PopulateFromXML(XmlNode _jointInput)
        {
            // Reads the first child's text, which relies on Value being the first child, as
            // GetXMLElement writes it.
            m_value = CADSession.GetValidDoubleFromString(_jointInput.FirstChild.InnerText);
        }
    }
}
