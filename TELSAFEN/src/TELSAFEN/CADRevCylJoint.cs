using System;
using System.Diagnostics;

namespace TELSAFEN
{
    public class CADRevCylJoint : CADJoint
	{
        protected ARMWrapper.RevCylJoint  wrapObj;

        public ARMWrapper.RevCylJoint WrapObj
        {
            get { return wrapObj; }
            set { wrapObj = value; }
        }
        double distance = 0;

        /// <summary>
        /// We need setter this property as it is to be set separatly in all drop.
        /// This property is linked with SetDistance method.
        /// accerss:- Public
        /// </summary>
        public double Distance
        {
            set
            {
                distance = value;
            }
            get
            {
                return distance;
            }
        }

        /// <summary>
        /// Populates this CAD Item and set to wrapper objects passed.
        /// access:- Public 
        /// </summary>
        public override void PopulateCADItem()
        {
            base.PopulateCADItem();
        }

        public override void ConvertToARM()
        {
            // Creates the engine-side joint from the parent assembly's wrapper, so that wrapper
            // must exist before conversion. SetDistance is called right away, so Distance must be
            // set beforehand; later changes to it do not reach wrapObj.
            wrapObj = parentCADAssembly.WrapObj.AddRevCylJoint();
            wrapObj.SetDistance(distance);
            PopulateWrapObject();
        }

        private void PopulateWrapObject()
        {
            wrapObj.SetName(name);

            Trace.WriteLine("CADRevCylJoint_PopulateWrapObject :" + name);

            // Each marker is converted first so that its WrapObj exists before it is passed to
            // SetMarkerI or SetMarkerJ below.
            cadMarker1.ConvertToARM();
            cadMarker2.ConvertToARM();

            wrapObj.SetMarkerI(cadMarker1.WrapObj);
            wrapObj.SetMarkerJ(cadMarker2.WrapObj);
        }

        //
        // To get force and torque data from wrapper.
        //
        protected override System.Array GetForceTorqueArrayFromWrapObject(Int16 _iFrame)
		{
			// The returned length comes from GetForceTorqueData.
			return this.wrapObj.GetForceTorqueData(_iFrame);
		}
	}
}
