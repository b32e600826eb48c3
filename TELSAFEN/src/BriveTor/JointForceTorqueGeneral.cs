/*
 * Base for joint force inputs, holding the solver force object and its joint; both conversion
 * steps do nothing until overridden.
 */
using ARMWrapper;
using TELSAFEN;

namespace BriveTor
{
    public class JointForceTorqueGeneral : JointInput
    {
        protected ForceTorqueGeneral forceTorqueGeneral;
        protected CADJoint cadJoint;

        public override void ConvertToARM()
        {
        }

        protected virtual void PopulateWrapObject()
        {
        }
    }
}
