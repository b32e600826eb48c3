// Stand-in of the COMCADSM11 motion engine (a COM server): joints, motions and force elements.
// They hold what they are given; force/torque results are six zeros for every computed frame.
using System;

namespace COMCADSM11
{
    /// <summary>Stand-in base of the engine objects that join marker I to marker J (by full name).</summary>
    public abstract class CSMConstraintItem : CSMItem
    {
        internal CSMConstraintItem(CSMAssembly _assembly) : base(_assembly) { }

        public string MarkerI { get; set; }
        public string MarkerJ { get; set; }

        public Array ForceTorqueDataInMarker(short _iFrame, string _marker)
        {
            lock (assembly.Gate)
            {
                assembly.CheckReadable(_iFrame);
                return new double[6];
            }
        }
    }

    public class CSMFixedJoint : CSMConstraintItem
    {
        internal CSMFixedJoint(CSMAssembly _assembly) : base(_assembly) { }
    }

    public class CSMRevoluteJoint : CSMConstraintItem
    {
        internal CSMRevoluteJoint(CSMAssembly _assembly) : base(_assembly) { }

        public object AddRotation() { return new CSMRotationalMotion(assembly); }
    }

    public class CSMCylindricalJoint : CSMConstraintItem
    {
        internal CSMCylindricalJoint(CSMAssembly _assembly) : base(_assembly) { }

        public object AddRotation() { return new CSMRotationalMotion(assembly); }

        public object AddTranslation() { return new CSMTranslationalMotion(assembly); }
    }

    public class CSMPlanarJoint : CSMConstraintItem
    {
        internal CSMPlanarJoint(CSMAssembly _assembly) : base(_assembly) { }

        public double Offset { get; set; }
    }

    public class CSMPointInLineJoint : CSMConstraintItem
    {
        internal CSMPointInLineJoint(CSMAssembly _assembly) : base(_assembly) { }
    }

    public class CSMPointInPlaneJoint : CSMConstraintItem
    {
        internal CSMPointInPlaneJoint(CSMAssembly _assembly) : base(_assembly) { }

        public double Offset { get; set; }
    }

    public class CSMRackPinJoint : CSMConstraintItem
    {
        internal CSMRackPinJoint(CSMAssembly _assembly) : base(_assembly) { }

        public double PitchRadius { get; set; }
        public double Constant { get; set; }
    }

    public class CSMGearJoint : CSMConstraintItem
    {
        internal CSMGearJoint(CSMAssembly _assembly) : base(_assembly) { }

        public double RadiusI { get; set; }
        public double RadiusJ { get; set; }
    }

    public class CSMSphSphJoint : CSMConstraintItem
    {
        internal CSMSphSphJoint(CSMAssembly _assembly) : base(_assembly) { }

        public double Distance { get; set; }
    }

    public class CSMSphericalJoint : CSMConstraintItem
    {
        internal CSMSphericalJoint(CSMAssembly _assembly) : base(_assembly) { }
    }

    public class CSMRevCylJoint : CSMConstraintItem
    {
        internal CSMRevCylJoint(CSMAssembly _assembly) : base(_assembly) { }

        public double Distance { get; set; }
    }

    public class CSMAngleJoint : CSMConstraintItem
    {
        internal CSMAngleJoint(CSMAssembly _assembly) : base(_assembly) { }

        public double Angle { get; set; }
    }

    public class CSMRotationalMotion : CSMConstraintItem
    {
        internal CSMRotationalMotion(CSMAssembly _assembly) : base(_assembly) { }

        public string Rotation { get; set; }
    }

    public class CSMTranslationalMotion : CSMConstraintItem
    {
        internal CSMTranslationalMotion(CSMAssembly _assembly) : base(_assembly) { }

        public string Translation { get; set; }
    }

    /// <summary>
    /// Stand-in of the general force element. The geometric queries (aAIJ, cBryantAngleIJ, rIJI)
    /// are not modelled by the stand-in and throw.
    /// </summary>
    public class CSMForceTorqueGeneral : CSMConstraintItem
    {
        internal CSMForceTorqueGeneral(CSMAssembly _assembly) : base(_assembly) { }

        public string ForcezOnI { get; set; }
        public string TorquezOnI { get; set; }

        public Array ForceTorqueData(short _iFrame) { return ForceTorqueDataInMarker(_iFrame, MarkerI); }

        public string FullName() { return Name; }

        public Array aAIJ() { throw new NotSupportedException("Not modelled by the engine stand-in."); }

        public Array cBryantAngleIJ() { throw new NotSupportedException("Not modelled by the engine stand-in."); }

        public Array rIJI() { throw new NotSupportedException("Not modelled by the engine stand-in."); }
    }

    // Engine types the wrapper only declares fields of, or reads results from; nothing creates them.
    public class CSMCylSphJoint : CSMConstraintItem { internal CSMCylSphJoint(CSMAssembly _assembly) : base(_assembly) { } }
    public class CSMConstantCVCVJointClass : CSMConstraintItem { internal CSMConstantCVCVJointClass(CSMAssembly _assembly) : base(_assembly) { } }
    public class CSMTranslationalJoint { }
    public class CSMPerpendicularJoint { }
    public class CSMNoRotationJoint { }
    public class CSMScrewJoint { }
    public class CSMForceTorqueInLine { }
    public class CSMGeneralMotion { }
    public class CSMConstantVelocityJoint { }
    public class CSMAllowZRotation { }
}
