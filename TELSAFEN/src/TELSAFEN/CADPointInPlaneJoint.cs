/*
 * Turns a point-in-plane joint into a wrapper joint with an offset and two markers, and reads its
 * force/torque data per frame. ConvertToARM adds the wrapper, sets its offset, and then names the
 * joint and links the markers. The joint's markers must already be populated, since they are
 * converted here.
 */
using System;

namespace TELSAFEN
{
    public class CADPointInPlaneJoint : CADJoint
    {
        #region AttributeDeclaration
        protected ARMWrapper.PointInPlaneJoint wrapObj;
        /// <summary>
        /// Set through the Offset property and passed to the wrapper in ConvertToARM, before the
        /// name and markers are set.
        /// </summary>
        private double offset;
        #endregion

        #region
        public ARMWrapper.PointInPlaneJoint WrapObj
        {
            get { return wrapObj; }
            set { wrapObj = value; }
        }

        public double Offset
        {
            get { return offset; }
            set { offset = value; }
        }
        #endregion

        /// <summary>
        /// Just calls the base method.
        /// </summary>
        public override void PopulateCADItem()
        {
            base.PopulateCADItem();
        }

        #region ConvertToARM()
        /// <summary>
        /// Converts ARM obj.
        /// </summary>
        public override void ConvertToARM()
        {
            wrapObj = parentCADAssembly.WrapObj.AddPointInPlaneJoint();
            wrapObj.SetOffset(offset);
            this.PopulateWrapObject();
        }
        #endregion

        #region PopulateWrapObject
        /// <summary>
        /// Populates _wrapObj with properties of this obj.
        /// </summary>
        private void PopulateWrapObject()
        {
            wrapObj.SetName(name);
            System.Diagnostics.Trace.WriteLine("CADPointInPlaneJoint_PopulateWrapObject :" + name);
            // Both markers are converted before linking because SetMarkerI and SetMarkerJ read
            // their WrapObj.
            cadMarker1.ConvertToARM();
            cadMarker2.ConvertToARM();

            wrapObj.SetMarkerI(cadMarker1.WrapObj);
            wrapObj.SetMarkerJ(cadMarker2.WrapObj);
        }
        #endregion

        /// <summary>
        /// Reads through the wrapper assigned in ConvertToARM, so data is only available after
        /// conversion.
        /// </summary>
        protected override System.Array GetForceTorqueArrayFromWrapObject(short _iFrame)
        {
            return wrapObj.GetForceTorqueData(_iFrame);
        }
    }
}
