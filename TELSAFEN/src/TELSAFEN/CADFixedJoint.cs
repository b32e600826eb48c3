/*
 * Turns a fixed joint into a wrapper fixed joint joined to its two markers, and reads its
 * force/torque data per frame. ConvertToARM adds the wrapper and calls PopulateWrapObject.
 * Failures in either step are shown in a message box and not passed on to the caller.
 */
using System;

namespace TELSAFEN
{
    public class CADFixedJoint : CADJoint
    {
        #region AttributeDeclaration
        protected ARMWrapper.FixedJoint wrapObj;
        #endregion

        #region properties
        public ARMWrapper.FixedJoint WrapObj
        {
            get { return wrapObj; }
            set { wrapObj = value; }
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
        /// Converts CADFixedJoint to Arm obj
        /// </summary>
        public override void ConvertToARM()
        {
            try
            {
                // Any exception from adding or filling the wrapper is shown and swallowed, so the
                // caller carries on without knowing the conversion failed.
                wrapObj = parentCADAssembly.WrapObj.AddFixedJoint();
                this.PopulateWrapObject();
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("CADFixedJoint_ConvertToARM:" + e.ToString());
            }
        }
        #endregion

        #region PopulateWrapObject
        /// <summary>
        /// Populates wrapObj with the properties of this obj.
        /// </summary>
        private void PopulateWrapObject()
        {
            try
            {
                wrapObj.SetName(name);
                System.Diagnostics.Trace.WriteLine("CADFixedJoint_PopulateWrapObject :" + name);
                // The markers are converted first because SetMarkerI and SetMarkerJ read their
                // WrapObj.
                cadMarker1.ConvertToARM();
                cadMarker2.ConvertToARM();

                wrapObj.SetMarkerI(cadMarker1.WrapObj);
                wrapObj.SetMarkerJ(cadMarker2.WrapObj);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("CADFixedJoint :"+e.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Reads through the wrapper assigned in ConvertToARM, so the joint must be converted
        /// before data is asked for.
        /// </summary>
        protected override System.Array GetForceTorqueArrayFromWrapObject(short _iFrame)
        {
            return wrapObj.GetForceTorqueData(_iFrame);
        }
    }
}
