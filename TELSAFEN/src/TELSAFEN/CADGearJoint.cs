using System;
using ARMWrapper;
using SpaceClaim.Api.V9.Geometry;

namespace TELSAFEN
{
    public class CADGearJoint : CADJoint
    {
        private ARMWrapper.GearJoint wrapObj;
        private double radius1, radius2;

        public ARMWrapper.GearJoint WrapObj
        {
            get { return wrapObj; }
            set { wrapObj = value; }
        }
        public double Radius1
        {
            get { return radius1; }
            set { radius1 = value; }
        }
        public double Radius2
        {
            get { return radius2; }
            set { radius2 = value; }
        }

        public override void PopulateCADItem()
        {
            base.PopulateCADItem();
        }

        /// <summary>
        /// Radii must be set before PopulateWrapObject; the gear is added to the parent assembly
        /// and not to a joint, unlike the spring and damper items.
        /// </summary>
        public override void ConvertToARM()
        {
            wrapObj = this.parentCADAssembly.WrapObj.AddGearJoint();
            wrapObj.SetRadiusI(radius1);
            wrapObj.SetRadiusJ(radius2);
            this.PopulateWrapObject();

        }

        private void PopulateWrapObject()
        {
            wrapObj.SetName(this.name);

            System.Diagnostics.Trace.WriteLine("CADGearJoint_PopulateWrapObject :" + this.name);

            // The existing joint markers are converted here, so they must already be populated by
            // base.PopulateCADItem.
            this.cadMarker1.ConvertToARM();
            this.cadMarker2.ConvertToARM();

            wrapObj.SetMarkerI(this.cadMarker1.WrapObj);
            wrapObj.SetMarkerJ(this.cadMarker2.WrapObj);
        }

        /// <summary>
        /// The wrapper's returned data for the frame.
        /// </summary>
        protected override Array GetForceTorqueArrayFromWrapObject(short _iFrame)
        {
            return this.wrapObj.GetForceTorqueData(_iFrame);
        }
    }
}
