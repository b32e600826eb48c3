using System;

using SpaceClaim.Api.V9;
using SpaceClaim.Api.V9.Geometry;
using SpaceClaim.Api.V9.Modeler;
using Point = SpaceClaim.Api.V9.Geometry.Point;
using Shape = SpaceClaim.Api.V9.Modeler.Shape;

using System.Diagnostics;

using BriveTor;

namespace TELSAFEN
{
    /// <summary>
    /// Class to represent a spherical-spherical joint.
    /// </summary>
    public class CADSphSphJoint : CADJoint
    {
        /// <summary>
        /// Null until ConvertToARM runs; GetForceTorqueArrayFromWrapObject depends on it.
        /// </summary>
        protected ARMWrapper.SphSphJoint wrapObj = null;
        /// <summary>
        /// Passed to SetDistance when converted, so it must be set before ConvertToARM.
        /// </summary>
        private double distance;

        public ARMWrapper.SphSphJoint WrapObj
        {
            get { return wrapObj; }
            set { wrapObj = value; }
        }
        public double Distance
        {
            get { return distance; }
            set { distance = value; }
        }               
        public override void PopulateCADItem()
        {
            base.PopulateCADItem();
        }

        public override void ConvertToARM()
        {
            // The parent assembly's wrap object must already exist, because the joint is created
            // through it.
            this.wrapObj = this.parentCADAssembly.WrapObj.AddSphSphJoint();
            wrapObj.SetDistance(this.distance);
            PopulateWrapObject();
        }
        private void PopulateWrapObject()
        {
            this.wrapObj.SetName(this.name);
            Trace.WriteLine("CADSphSphJoint_PopulateWrapObject :" + this.name);
            // The markers are converted first so that their WrapObj values exist when they are
            // passed to SetMarkerI and SetMarkerJ.
            cadMarker1.ConvertToARM();
            cadMarker2.ConvertToARM();
            wrapObj.SetMarkerI(cadMarker1.WrapObj);
            wrapObj.SetMarkerJ(cadMarker2.WrapObj);
        }
        protected override Array GetForceTorqueArrayFromWrapObject(short _iFrame)
        {
            return wrapObj.GetForceTorqueData(_iFrame);
        }
    }
           /// <summary>
    /// Class to represent a spherical-cylindrical (revolute) joint.
    /// </summary>

    public class CADRevoluteJoint : CADJoint
    {
        protected ARMWrapper.RevoluteJoint wrapObj = null;
        protected JointRotation  jointRotation;
        protected JointTorque    jointTorque;
        protected JointRotarySpring jointRotarySpring;
        protected JointRotaryDamper jointRotaryDamper; 

        public ARMWrapper.RevoluteJoint WrapObj
        {
            get { return wrapObj; }
            set { wrapObj = value; }
        }
        public JointRotation JointRotation
        {
            get { return this.jointRotation; }
            set { this.jointRotation = value; }
        }
        public JointTorque JointTorque
        {
            get { return this.jointTorque; }
            set { this.jointTorque = value; }
        }
        public JointRotarySpring JointRotarySpring
        {
            get { return this.jointRotarySpring; }
            set { this.jointRotarySpring = value; }
        }
        public JointRotaryDamper JointRotaryDamper
        {
            get { return this.jointRotaryDamper; }
            set { this.jointRotaryDamper = value; }
        }
        /// <summary>
        /// Creating new inputs here replaces any earlier inputs and their settings with fresh ones
        /// bound to this joint.
        /// </summary>
        public override void PopulateCADItem()
        {
            base.PopulateCADItem();
            jointRotation = new JointRotation(this);
            jointTorque = new JointTorque(this);
            jointRotarySpring = new JointRotarySpring(this);
            jointRotaryDamper = new JointRotaryDamper(this);
        }
        /// <summary>
        /// Method to check the angle between Z axles of the markers
        /// </summary>
        public double GetAngleXBetweenMarkers()
        {
            // Updating the markers first makes the transforms read below current.
            cadMarker1.Update();
            cadMarker2.Update();

            SpaceClaim.Api.V9.Geometry.Matrix marker1Mat = this.cadMarker1.TransMatrixF;
            SpaceClaim.Api.V9.Geometry.Matrix marker1MatInv = marker1Mat.Inverse;
            SpaceClaim.Api.V9.Geometry.Matrix marker2Mat = this.cadMarker2.TransMatrixF;
            // Combines the inverse of marker1's transform with marker2's transform, which
            // expresses marker2 in marker1's frame.
            SpaceClaim.Api.V9.Geometry.Matrix marker2to1Mat = marker1MatInv * marker2Mat;

            double x = marker2to1Mat[0, 0];
            double y = marker2to1Mat[0, 1];
            // Atan2 of entries [0,1] and [0,0] gives an angle in radians between −π and π.
            // Example: 0 and 1 give π/2, which becomes −π/2 when entry [2,2] is at least 0.99.
            double angle = Math.Atan2(y, x);
            if ((marker2to1Mat[2, 2]) >= 0.99) angle = -angle;
            return angle;

        }

        /// <summary>
        /// The joint is converted before its inputs, so that they can attach to its wrap object;
        /// disabled inputs are not converted.
        /// </summary>
        public override void ConvertToARM()
        { 
            this.wrapObj = this.parentCADAssembly.WrapObj.AddRevoluteJoint();
            PopulateWrapObject();
            if (jointRotation.IsEnabled)
                jointRotation.ConvertToARM();
            if (jointTorque.IsEnabled)
                jointTorque.ConvertToARM();
            if (jointRotarySpring.IsEnabled)
                jointRotarySpring.ConvertToARM();
            if (jointRotaryDamper.IsEnabled)
                jointRotaryDamper.ConvertToARM();
        }
        private void PopulateWrapObject()
        {
            this.wrapObj.SetName(this.name);
            Trace.WriteLine("CADRevoluteJoint_PopulateWrapObject :" + this.name);
            cadMarker1.ConvertToARM();
            cadMarker2.ConvertToARM();
            wrapObj.SetMarkerI(cadMarker1.WrapObj);
            wrapObj.SetMarkerJ(cadMarker2.WrapObj);
        }
        
        protected override Array GetForceTorqueArrayFromWrapObject(short _iFrame)
        {
            return wrapObj.GetForceTorqueData(_iFrame);
        }
    }

    /// <summary>
    /// Class to represent a (General) cylindrical joint.
    /// </summary>

    public class CADCylindricalJoint : CADRevoluteJoint
    {
        /// <summary>
        /// This hides the revolute joint's wrapObj. CADCylindricalJoint.ConvertToARM fills only
        /// this field, so a CADRevoluteJoint reference to a cylindrical joint sees a null WrapObj.
        /// </summary>
        protected ARMWrapper.CylindricalJoint wrapObj = null;
        private JointTranslation  jointTranslation;
        private JointForce        jointForce;
        private JointLinearSpring jointLinearSpring;
        private JointLinearDamper jointLinearDamper; 
        #region get-set Properties
        public ARMWrapper.CylindricalJoint WrapObj
        {
            get { return wrapObj; }
            set { wrapObj = value; }
        }
        public JointTranslation JointTranslation
        {
            get { return this.jointTranslation; }
            set { this.jointTranslation = value; }
        }
        public JointForce JointForce
        {
            get { return this.jointForce; }
            set { this.jointForce = value; }
        }
        public JointLinearSpring JointLinearSpring
        {
            get { return this.jointLinearSpring; }
            set { this.jointLinearSpring = value; }
        }
        public JointLinearDamper JointLinearDamper
        {
            get { return this.jointLinearDamper; }
            set { this.jointLinearDamper = value; }
        }

        #endregion 
        #region populate CAD item
        /// <summary>
        /// The base call already creates the four rotary inputs; lines that follow replace them
        /// with equivalent new ones and add the four linear inputs.
        /// </summary>
        public override void PopulateCADItem()
        {
            base.PopulateCADItem();
            jointRotation = new JointRotation(this);
            jointTorque = new JointTorque(this);
            jointRotarySpring = new JointRotarySpring(this);
            jointRotaryDamper = new JointRotaryDamper(this);
            jointTranslation = new JointTranslation(this);
            jointForce = new JointForce(this);
            jointLinearSpring = new JointLinearSpring(this);
            jointLinearDamper = new JointLinearDamper(this);          
        }
        /// <summary>
        /// Method to get the distance along Z between the markers
        /// </summary>
        public double GetDistanceZBetweenMarkers()
        {
            cadMarker1.Update();
            cadMarker2.Update();
            SpaceClaim.Api.V9.Geometry.Matrix marker1Mat = this.cadMarker1.TransMatrixF;
            SpaceClaim.Api.V9.Geometry.Matrix marker1MatInv = marker1Mat.Inverse;
            SpaceClaim.Api.V9.Geometry.Matrix marker2Mat = this.cadMarker2.TransMatrixF;

            SpaceClaim.Api.V9.Geometry.Matrix marker2to1Mat = marker1MatInv * marker2Mat;
            return marker2to1Mat.Translation.Z;
        }
        #endregion

        public override void ConvertToARM()
        {            
            // Uses AddCylindricalJoint rather than the base's AddRevoluteJoint, and does not call
            // the base ConvertToARM, so no revolute joint is created as well.
            this.wrapObj = this.parentCADAssembly.WrapObj.AddCylindricalJoint();
            PopulateWrapObject();
            if (jointRotation.IsEnabled)
                jointRotation.ConvertToARM();
            if (jointTorque.IsEnabled)
                jointTorque.ConvertToARM();
            if (jointRotarySpring.IsEnabled)
                jointRotarySpring.ConvertToARM();
            if (jointRotaryDamper.IsEnabled)
                jointRotaryDamper.ConvertToARM();
            if (jointTranslation.IsEnabled)
                jointTranslation.ConvertToARM();
            if (jointForce.IsEnabled)
                jointForce.ConvertToARM();
            if (jointLinearSpring.IsEnabled)
                jointLinearSpring.ConvertToARM();
            if (jointLinearDamper.IsEnabled)
                jointLinearDamper.ConvertToARM();
        }
        private void PopulateWrapObject()
        {
            this.wrapObj.SetName(this.name);
            Trace.WriteLine("CADCylindricalJoint_PopulateWrapObject :" + this.name);
            cadMarker1.ConvertToARM();
            cadMarker2.ConvertToARM();
            wrapObj.SetMarkerI(cadMarker1.WrapObj);
            wrapObj.SetMarkerJ(cadMarker2.WrapObj);
        }
        #region utility functions
        /// <summary>
        /// returns the force torque value stored in wrapobject for a given full frame
        /// </summary>
        /// <param name="_iFrame"></param>
        /// <returns></returns>
        protected override Array GetForceTorqueArrayFromWrapObject(short _iFrame)
        {
            return wrapObj.GetForceTorqueData(_iFrame);
        }
        /// <summary>
         ///Method to check whether any joint input is enabled or not.
         ///If no joint input is enabled the ARM CylindricalJoint interferes with General force to provide the constraint.
        /// </summary>
        internal bool AnyJointInputEnabled()
        {
            return (  this.jointRotation.IsEnabled
                   || this.jointTorque.IsEnabled
                   || this.jointRotarySpring.IsEnabled
                   || this.jointRotaryDamper.IsEnabled
                   || this.jointTranslation.IsEnabled
                   || this.jointForce.IsEnabled
                   || this.jointLinearSpring.IsEnabled
                   || this.jointLinearDamper.IsEnabled
                   );
        }
        #endregion
    }


}
