using System;
using COMCADSM11;

namespace ARMWrapper
{
    /// <summary>
    /// General force element between marker I and marker J. It uses the CSMForceTorqueGeneral
    /// held by ForceTorque, so the inherited methods work on it too.
    /// </summary>
    public class ForceTorqueGeneral : ForceTorque
    {
        // constructor
        public ForceTorqueGeneral(CSMAssembly _assembly)
        {
            aCOM = (CSMForceTorqueGeneral)_assembly.AddForceTorqueGeneral();
        }

        // methods
        public void SetName(string _name)
        {
            aCOM.Name = _name;
        }

        public void SetMarkerI(Marker _markerI)
        {
            aCOM.MarkerI = _markerI.ACOM.FullName();
        }

        public void SetMarkerJ(Marker _markerJ)
        {
            aCOM.MarkerJ = _markerJ.ACOM.FullName();
        }

        /// <summary>
        /// The force along z of marker I, as an equation text. It is not checked here.
        /// </summary>
        public void SetForcezOnI(string _equation)
        {
            aCOM.ForcezOnI = _equation;
        }

        /// <summary>
        /// The torque about z of marker I, as an equation text. It is not checked here.
        /// </summary>
        public void SetTorquezOnI(string _equation)
        {
            aCOM.TorquezOnI = _equation;
        }

        public Array GetForceTorqueData(short _iFrame)
        {
            return aCOM.ForceTorqueDataInMarker(_iFrame, aCOM.MarkerI);
        }
    }
}
