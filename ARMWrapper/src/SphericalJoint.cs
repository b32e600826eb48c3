using System;
using System.Windows.Forms;

namespace ARMWrapper
{
    public class SphericalJoint : Joint
    {
        COMCADSM11.CSMSphericalJoint aCOM;

        public SphericalJoint()
        { }

        public SphericalJoint(COMCADSM11.CSMAssembly _assembly)
        {
            // The joint is created inside the given assembly; the parameterless constructor leaves
            // aCOM unset.
            aCOM = (COMCADSM11.CSMSphericalJoint) _assembly.AddSphericalJoint();
        }

        public void SetName(string _name)
        {
            aCOM.Name= _name;
        }

        public void SetMarkerI(Marker _markerI)
        {
            // The COM joint refers to markers by their full name string, not by object reference.
            aCOM.MarkerI = _markerI.ACOM.FullName();
        }

        public void SetMarkerJ(Marker _markerJ)
        {
            aCOM.MarkerJ = _markerJ.ACOM.FullName();
        }

        public Array GetForceTorqueData(short _iFrame)
        {
            // The six values are read at marker I, so MarkerI must be set before calling.
            return aCOM.ForceTorqueDataInMarker(_iFrame, aCOM.MarkerI);
        }
    }
}
