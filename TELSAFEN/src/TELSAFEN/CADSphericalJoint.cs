using System;
using BriveTor;
using System.Diagnostics;

namespace TELSAFEN
{
    public class CADSphericalJoint : CADJoint
    {
        protected ARMWrapper.SphericalJoint wrapObj;

        public ARMWrapper.SphericalJoint WrapObj
        {
            get { return wrapObj; }
            set { wrapObj = value; }
        }

        public override void PopulateCADItem()
        {
            base.PopulateCADItem();
        }

        public override void ConvertToARM()
        {
            wrapObj = parentCADAssembly.WrapObj.AddSphericalJoint();
            PopulateWrapObject();
        }

        private void PopulateWrapObject()
        {
            wrapObj.SetName(name);
            Trace.WriteLine("CADSphericalJoint_PopulateWrapObject :" + name);

            cadMarker1.ConvertToARM();
            cadMarker2.ConvertToARM();

            wrapObj.SetMarkerI(cadMarker1.WrapObj);
            wrapObj.SetMarkerJ(cadMarker2.WrapObj);            
        }

        protected override Array GetForceTorqueArrayFromWrapObject(short _iFrame)
        {
            // wrapObj stays null until ConvertToARM has run.
            return wrapObj.GetForceTorqueData(_iFrame);
        }
    }    
}
