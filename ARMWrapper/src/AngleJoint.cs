using System;
using COMCADSM11;

namespace ARMWrapper
{
    public class AngleJoint : Joint
    {
        #region members
        private CSMAngleJoint aCOM;
        #endregion

        // constructor
        public AngleJoint(CSMAssembly _assembly)
        {
            aCOM = (CSMAngleJoint)_assembly.AddAngleJoint();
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

        public void SetAngle(double _angle)
        {
            aCOM.Angle = _angle;
        }

        /// <summary>
        /// Frames are counted from 1, and the result is expressed in the marker named as I.
        /// </summary>
        public Array GetForceTorqueData(short _iFrame)
        {
            return aCOM.ForceTorqueDataInMarker(_iFrame, aCOM.MarkerI);
        }
    }
}
