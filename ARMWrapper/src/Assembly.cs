using System;
using COMCADSM11;

namespace ARMWrapper
{
    /// <summary>
    /// Wraps the engine assembly, the ground body. Every Add method creates a new engine object in
    /// this assembly; AddMarker (from AnyPart) puts a marker on the ground.
    /// </summary>
    public class Assembly : AnyPart
    {
        #region properties
        /// <summary>
        /// Hides Item.ACOM with the typed engine assembly, which is the inherited cAssembly.
        /// </summary>
        public new CSMAssembly ACOM
        {
            get { return cAssembly; }
        }
        #endregion

        // constructor
        public Assembly()
        {
            cAssembly = new CSMAssembly();
        }

        // methods
        public Part AddPart()
        {
            return new Part(cAssembly);
        }

        public FixedJoint AddFixedJoint()
        {
            return new FixedJoint(cAssembly);
        }

        public RevoluteJoint AddRevoluteJoint()
        {
            return new RevoluteJoint(cAssembly);
        }

        public CylindricalJoint AddCylindricalJoint()
        {
            return new CylindricalJoint(cAssembly);
        }

        public PlanarJoint AddPlanarJoint()
        {
            return new PlanarJoint(cAssembly);
        }

        public PointInLineJoint AddPointInLineJoint()
        {
            return new PointInLineJoint(cAssembly);
        }

        public PointInPlaneJoint AddPointInPlaneJoint()
        {
            return new PointInPlaneJoint(cAssembly);
        }

        public RackPinJoint AddRackPinJoint()
        {
            return new RackPinJoint(cAssembly);
        }

        public GearJoint AddGearJoint()
        {
            return new GearJoint(cAssembly);
        }

        public SphSphJoint AddSphSphJoint()
        {
            return new SphSphJoint(cAssembly);
        }

        public SphericalJoint AddSphericalJoint()
        {
            return new SphericalJoint(cAssembly);
        }

        public RevCylJoint AddRevCylJoint()
        {
            return new RevCylJoint(cAssembly);
        }

        public AngleJoint AddAngleJoint()
        {
            return new AngleJoint(cAssembly);
        }

        /// <summary>
        /// Writes the engine's list of objects to the trace output.
        /// </summary>
        public void DebugASM()
        {
            cAssembly.DebugASM();
        }
    }
}
