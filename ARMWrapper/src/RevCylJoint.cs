using System;
using COMCADSM11;

namespace ARMWrapper
{
    public class RevCylJoint : Joint
    {
        #region members
        private CSMRevCylJoint aCOM;
        #endregion

        // constructor
        public RevCylJoint(CSMAssembly _assembly)
        {
            aCOM = (CSMRevCylJoint)_assembly.AddRevCylJoint();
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
        /// CADAssembly passes the distance of marker I's origin from marker J's z axis, measured in
        /// the design as it stands.
        /// </summary>
        public void SetDistance(double _distance)
        {
            aCOM.Distance = _distance;
        }

        public Array GetForceTorqueData(short _iFrame)
        {
            return aCOM.ForceTorqueDataInMarker(_iFrame, aCOM.MarkerI);
        }
    }
}
