/*
 * Wraps objects from the COMCADSM11 COM library in a C# class tree that mirrors the model: Item
 * holds an untyped COM reference, SubItem adds a name and a parent link, and the derived classes
 * cover markers, parts, joints, motions and forces. A wrapper built with an assembly or part calls
 * that container's Add method, casts the returned object to the specific interface and keeps it in
 * a private field. Later setters forward to that field, and getters return per-frame result arrays
 * from it. Joints and motions link to markers by passing the marker's full name string, so each
 * marker needs a COM object first. Parameterless constructors leave the COM field null, and
 * several classes only hold plain values that never reach the engine.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using COMCADSM11;
using System.Windows.Forms;

namespace ARMWrapper
{
    /// <summary>
    /// Root of the hierarchy; it keeps an untyped COM reference that subclasses may ignore in
    /// favour of their own typed fields.
    /// </summary>
    public class Item
    {
        /// <summary>
        /// A reference to the ARM object
        /// </summary>
        protected object comObject;

        public object ACOM
        {
            get { return this.comObject; }
            set { this.comObject = value; }
        }
    }

    /// <summary>
    /// Adds a display name and a parent link kept on the wrapper only; the SetName methods further
    /// down are what write a name into the engine.
    /// </summary>
    public class SubItem : Item
    {
        protected string name;
        /// <summary>
        /// Parent wrapper of this item; nothing shown here sets it automatically.
        /// </summary>
        protected SubItem aSup;

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public SubItem ASup
        {
            get { return this.aSup; }
            set { this.aSup = value; }
        }
    }


    public class ConstraintSet : SubItem
    {
        public ConstraintSet()
        {

        }
    }

    public class RelativeConstraintSet : ConstraintSet
    {
        protected Marker aMarkerI;
        protected Marker aMarkerJ;
        protected CSMFixedJoint relConSet;
        /// <summary>
        /// Private, so subclasses cannot see it; each joint class declares its own typed aCOM field
        /// instead.
        /// </summary>
        private CSMFixedJoint aCOM;

        public Marker AMarkerI
        {
            get { return this.aMarkerI; }
            set { this.aMarkerI = value; }
        }

        public Marker AMarkerJ
        {
            get { return this.aMarkerJ; }
            set { this.aMarkerJ = value; }
        }


        public void SetName(string _name)
        {
            // Writes to this class's private aCOM only; a subclass's own field is not affected.
            aCOM.Name = _name;
        }
        /// <summary>
        /// The result is whatever array the engine returns, so the length is set by the engine, not
        /// by this method.
        /// </summary>
        public System.Array GetForceTorqueData(short _iFrame)
        {
            return aCOM.ForceTorqueDataInMarker(_iFrame, aCOM.MarkerI);
        }
    }

    public class Joint : RelativeConstraintSet
    {
        public Joint()
        {

        }
    }

    /// <summary>
    /// The private relConSet here hides the protected base field of the same name, so base and
    /// derived code see different fields.
    /// </summary>
    public class TranslationalJoint : Joint
    {
        private CSMTranslationalJoint relConSet;
        public TranslationalJoint()
        {

        }
    }

    public class SpatialItem : SubItem
    {
        protected Marker aRefFrame;
    }

    /// <summary>
    /// isSpatial is a wrapper-side flag; no shown code sends it to the engine.
    /// </summary>
    public class Geometry : SpatialItem
    {
        protected bool isSpatial;

        public bool IsSpatial
        {
            get { return this.isSpatial; }
            set { this.isSpatial = value; }
        }

        public Geometry()
        {

        }
    }

    /// <summary>
    /// A marker whose typed COM object is created inside either an assembly or a part, depending on
    /// which constructor runs.
    /// </summary>
    public class Marker : Geometry
    {
        #region members

        /// <summary>
        /// Separate from Item.comObject, which this class leaves untouched.
        /// </summary>
        protected CSMMarker aCOM;
        #endregion

        #region properties

        /// <summary>
        /// Hides Item.ACOM, so code holding the object as an Item gets comObject, not this marker.
        /// </summary>
        public CSMMarker ACOM
        {
            get { return aCOM; }
            set { this.aCOM = value; }
        }

        #endregion


        #region Constructor
        /// <summary>
        /// aCOM stays null, so SetName, SetMFf, the data getters and any joint SetMarkerI given
        /// this marker throw NullReferenceException until ACOM is assigned.
        /// </summary>
        public Marker()
        {
            //This is just an empty Marker.  Setup is not Complete

        }

        public Marker(CSMAssembly _assembly)
        {
            // AddMarker returns an untyped object; the cast throws InvalidCastException if it is
            // not a CSMMarker.
            this.aCOM = (CSMMarker)_assembly.AddMarker();
        }

        public Marker(CSMPart _part)
        {
            this.aCOM = (CSMMarker)_part.AddMarker();
        }
        #endregion

        public void SetName(string _name)
        {
            ACOM.Name = _name;
        }

        /// <summary>
        /// The array object goes straight to the engine's MFf property; nothing here checks its
        /// size or contents.
        /// </summary>
        public void SetMFf(Array _aMarkerMFf)
        {
            ACOM.MFf = _aMarkerMFf;
        }

        /// <summary>
        /// Returns the engine result as a plain Array, so any rank or element type is accepted.
        /// </summary>
        public Array GetPos4by4VelAccData(short _iFrame)
        {
            return (Array)this.aCOM.Pos4by4VelAccData(_iFrame);
        }

        /// <summary>
        /// The direct cast needs a one-dimensional double[]; any other array shape or element type
        /// throws InvalidCastException.
        /// </summary>
        public double[] GetPos4by4VelAccData2(short _iFrame)
        {
            return (double[])this.aCOM.Pos4by4VelAccData(_iFrame);
        }
    }

    /// <summary>
    /// Mass, density and inertia properties below are stored on the wrapper only; the Set methods
    /// are what reach the engine.
    /// </summary>
    public class MassMarker : Marker
    {
        #region members
        /// <summary>
        /// Separate from Marker's aCOM; the methods declared in this class use this field, while
        /// the inherited SetName, SetMFf and ACOM use Marker's.
        /// </summary>
        private CSMMassMarker aCOM;
        private double mass;
        private double aJppx;
        private double aJppy;
        private double aJppz;
        private double density;

        #endregion

        #region properties
        public double Mass
        {
            get { return mass; }
            set { mass = value; }
        }

        public double AJppx
        {
            get { return aJppx; }
            set { aJppx = value; }
        }

        public double AJppy
        {
            get { return aJppy; }
            set { aJppy = value; }
        }

        public double AJppz
        {
            get { return aJppz; }
            set { aJppz = value; }
        }

        public double Density
        {
            get { return density; }
            set { density = value; }
        }



        #endregion

        // constructor
        public MassMarker()
        {
            //This is just an empty Mass Marker.  Setup is not Complete
        }

        /// <summary>
        /// Only the private mass-marker field is set here; the base Marker() constructor runs first
        /// and leaves Marker's own aCOM null.
        /// </summary>
        public MassMarker(CSMPart _part)
        {
            aCOM = (CSMMassMarker)_part.AddMassMarker();
        }

        // method
        public void SetrFfF(Array _rFfF)
        {
            // Passes the array straight to the engine's rFfF property.
            aCOM.rFfF = _rFfF;
        }

        public void SetMass(double _mass)
        {
            // Writes to the engine only; the Mass property above keeps its own value and is not
            // updated.
            aCOM.Mass = _mass;
        }

        public void SetInertiaArrayf(Double[] _inertiaTensorArrayf)
        {
            // The whole array goes to the engine as is; its length is not checked here.
            aCOM.IxxIyyIzzIxyIxzIyz = _inertiaTensorArrayf;
        }

        /// <summary>
        /// Hides Marker's method, so a MassMarker held as a Marker runs the base version against
        /// Marker's aCOM instead.
        /// </summary>
        public Array GetPos4by4VelAccData(short _iFrame)
        {
            return (Array)this.aCOM.Pos4by4VelAccData(_iFrame);
        }
    }

    public class CylSphJoint : Joint
    {
        /// <summary>
        /// Kept on the wrapper; no shown code forwards it to the engine.
        /// </summary>
        private double distanceIJ;
        protected CSMCylSphJoint aCOM;
        protected CSMCylSphJoint relConSet;

        #region properties

        public double DistanceIJ
        {
            get { return this.distanceIJ; }
            set { this.distanceIJ = value; }
        }
        #endregion
        /// <summary>
        /// Hides the inherited method rather than overriding it; the static type of the reference
        /// decides which aCOM field is read.
        /// </summary>
        public System.Array GetForceTorqueData(short _iFrame)
        {
            return aCOM.ForceTorqueDataInMarker(_iFrame, aCOM.MarkerI);
        }
    }

    public class KineIJ : RelativeConstraintSet
    {



        // constructor
        public KineIJ()
        {

        }

    }

    public class KineIJSub : KineIJ
    {

        #region members
        private string test;
        #endregion

        #region accessors
        public String Test
        {
            get { return test; }
            set { test = value; }
        }
        #endregion



        // constructor
        public KineIJSub()
        {

        }

    }

    public class CurveMarker : Marker
    {
        /// <summary>
        /// Curve parameter held on the wrapper only.
        /// </summary>
        protected double s;

        #region properties
        public double S
        {
            get { return this.s; }
            set { this.s = value; }
        }
        #endregion


    }

    public class SurfaceMarker : CurveMarker
    {

    }

    /// <summary>
    /// A revolute joint created inside an assembly, with optional driven rotation and general force
    /// attachments.
    /// </summary>
    public class RevoluteJoint : Joint
    {

        #region members
        private CSMRevoluteJoint aCOM;
        #endregion

        #region accessors


        #endregion

        // constructor
        public RevoluteJoint()
        {
            //This is just an empty revolute joint.  Setup is not Complete
        }

        public RevoluteJoint(CSMAssembly _assembly)
        {
            // Each call adds a new joint to the assembly; the cast throws if the engine returns
            // another type.
            aCOM = (CSMRevoluteJoint)_assembly.AddRevoluteJoint();
        }

        // methods
        public void SetName(string _name)
        {
            aCOM.Name = _name;
        }

        public void SetMarkerI(Marker _markerI)
        {
            // The engine stores the marker by its full name string, so the marker wrapper's ACOM
            // must already hold a COM object.
            aCOM.MarkerI = _markerI.ACOM.FullName();
        }

        public void SetMarkerJ(Marker _markerJ)
        {
            aCOM.MarkerJ = _markerJ.ACOM.FullName();
        }

        public RotationalMotion AddRotation()
        {
            // The new motion is created on this joint's COM object, so the joint must have been
            // built with the assembly constructor.
            return new RotationalMotion(aCOM);
        }

        public System.Array GetForceTorqueData(short _iFrame)
        {
            return aCOM.ForceTorqueDataInMarker(_iFrame, aCOM.MarkerI);
        }

        public ForceTorqueGeneral AddForceTorqueGeneral(Assembly _assembly)
        {
            // Uses only the assembly passed in; this joint's COM object is not involved.
            return new ForceTorqueGeneral(_assembly.ACOM);
        }
    }

    public class InPlaneJoint : Joint
    {
        /// <summary>
        /// Wrapper-side value; PlanarJoint.SetOffset writes the engine value without updating this
        /// property.
        /// </summary>
        private double offset;
        private CSMPlanarJoint relConSet;

        #region properties
        public double Offset
        {
            get { return this.offset; }
            set { this.offset = value; }
        }
        #endregion
    }

    public class PlanarJoint : InPlaneJoint
    {
        private CSMPlanarJoint relConSet;
        /// <summary>
        /// This typed field is separate from RelativeConstraintSet's private aCOM, so the base
        /// SetName never reaches this joint.
        /// </summary>
        private CSMPlanarJoint aCOM;

        public PlanarJoint()
        {
            //This is just an planar joint.  Setup is not Complete
        }

        public PlanarJoint(CSMAssembly _assembly)
        {
            // Adds a planar joint to the given assembly and keeps only the cast interface.
            aCOM = (CSMPlanarJoint)_assembly.AddPlanarJoint();
        }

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
        public System.Array GetForceTorqueData(short _iFrame)
        {
            return aCOM.ForceTorqueDataInMarker(_iFrame, aCOM.MarkerI);
        }

        public void SetOffset(double _offset)
        {
            // Sends the offset to the engine; the inherited Offset property keeps its own separate
            // value.
            aCOM.Offset = _offset;
        }
    }

    public class PerpendicularJoint : Joint
    {
        private CSMPerpendicularJoint relConSet;
    }

    public class Motion : RelativeConstraintSet
    {

    }

    /// <summary>
    /// A driven rotation attached to either a revolute or a cylindrical joint.
    /// </summary>
    public class RotationalMotion : Motion
    {
        #region members
        private CSMRotationalMotion aCOM;
        #endregion

        public RotationalMotion()
        {
            //This is just an empty rotational motion.  Setup is not Complete
        }

        public RotationalMotion(CSMRevoluteJoint _revJoint)
        {
            // Both constructors ask the joint, not an assembly, for the new object, so the motion
            // belongs to that joint.
            aCOM = (CSMRotationalMotion)_revJoint.AddRotation();
        }

        public RotationalMotion(CSMCylindricalJoint _cylJoint)
        {
            aCOM = (CSMRotationalMotion)_cylJoint.AddRotation();
        }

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
        public void SetRotation(string _equation)
        {
            // The equation string is passed to the engine unchanged; no parsing or checking
            // happens here.
            aCOM.Rotation = _equation;
        }
        public System.Array GetForceTorqueData(short _iFrame)
        {
            return aCOM.ForceTorqueDataInMarker(_iFrame, aCOM.MarkerI);
        }
    }

    public class InLineJoint : Joint
    {

    }

    public class PointInLineJoint : InLineJoint
    {
        private CSMPointInLineJoint aCOM;

        public PointInLineJoint()
        {
            //This is just an empty point-in-line joint.  Setup is not Complete
        }

        public PointInLineJoint(CSMAssembly _assembly)
        {
            // Adds a point-in-line joint to the given assembly.
            aCOM = (CSMPointInLineJoint)_assembly.AddPointInLineJoint();
        }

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
        public System.Array GetForceTorqueData(short _iFrame)
        {
            return aCOM.ForceTorqueDataInMarker(_iFrame, aCOM.MarkerI);
        }
    }

    /// <summary>
    /// Base for parts; its AddMarker creates markers in the stored assembly.
    /// </summary>
    public class AnyPart : SpatialItem
    {
        #region members
        protected CSMAssembly cAssembly;
        #endregion
        public virtual Marker AddMarker()
        {
            // Uses cAssembly, which no shown code sets, so the Marker(CSMAssembly) constructor
            // receives whatever the field holds.
            return new Marker(cAssembly);
        }

    }

    /// <summary>
    /// A rigid part created in an assembly; it owns markers, a mass marker and its initial motion
    /// state.
    /// </summary>
    public class Part : AnyPart
    {
        #region members
        private CSMPart aCOM;
        /// <summary>
        /// AddMarker does not add to this list; callers that want the markers kept must add them
        /// here themselves.
        /// </summary>
        protected List<Marker> cRefGeo;
        protected MassMarker aMassMarker;
        #endregion

        #region properties
        public List<Marker> CRefGeo
        {
            get { return this.cRefGeo; }
            set { this.cRefGeo = value; }
        }

        public MassMarker AMassMarker
        {
            get { return this.aMassMarker; }
            set { this.aMassMarker = value; }
        }
        #endregion

        #region Constructor
        public Part()
        {
            //This is just an empty Part.  Setup is not Complete

        }


        public Part(CSMAssembly _aAssembly)
        {
            // Each call adds a new part to the assembly and casts the result.
            aCOM = (CSMPart)_aAssembly.AddPart();
        }
        #endregion

        #region Assembly methods
        public void SetMFf(Array _aPartMFf)
        {
            // Sets the part's frame from the given array, passed as is to the engine.
            aCOM.MFf = _aPartMFf;
        }

        public void SetPartOriginMarker()
        {
            // Each call adds another marker; nothing here checks for an existing origin marker.
            CSMMarker partOrigin = (CSMMarker)aCOM.AddMarker();
            partOrigin.Name = "OriginMarker";
            // The marker is named and framed with ARMWrapperClass.GetIdentityArray, but no wrapper
            // is kept or returned, so it can only be reached through the engine.
            partOrigin.MFf = ARMWrapperClass.GetIdentityArray();
        }

        public void SetInitialVelocity(double[] _velocity)
        {
            // Passes the array to the engine's vOfO property without checking its length.
            aCOM.vOfO = _velocity;

        }

        public void SetInitialAngularVelocity(double[] _angularVelocity)
        {
            aCOM.OmeOfO = _angularVelocity;
        }

        //Methods creates a new geometry related to this part
        public override Marker AddMarker()
        {
            return new Marker(aCOM);
        }

        public MassMarker AddMassMarker()
        {
            // Each call creates another mass marker on the part; the result is not stored in
            // aMassMarker.
            return new MassMarker(aCOM);
        }

        public double[] Pos4by4VelAccData(short _frame)
        {
            // Direct cast to double[], so anything other than a one-dimensional double array
            // throws InvalidCastException.
            return (double[])aCOM.Pos4by4VelAccData(_frame);
        }

        #endregion
        public void SetName(string _name)
        {
            aCOM.Name = _name;
        }
    }

    public class NoRotationJoint : Joint
    {
        private CSMNoRotationJoint relConSet;
    }

    public class ScrewJoint : Joint
    {
        /// <summary>
        /// Pitch and constant are stored on the wrapper only; no shown code sends them to the
        /// engine.
        /// </summary>
        private double pitch;
        private double aConstant;
        private CSMScrewJoint relConSet;

        #region properties
        public double Pitch
        {
            get { return this.pitch; }
            set { this.pitch = value; }
        }

        public double AConstant
        {
            get { return this.aConstant; }
            set { this.aConstant = value; }
        }
        #endregion
    }

    /// <summary>
    /// A driven translation; the only constructor that builds an engine object takes a cylindrical
    /// joint.
    /// </summary>
    public class TranslationalMotion : Motion
    {
        private CSMTranslationalMotion relConSet;
        #region members
        private CSMTranslationalMotion aCOM;
        #endregion

        public TranslationalMotion()
        {
            //This is just an empty translational motion.  Setup is not Complete
        }

        public TranslationalMotion(CSMCylindricalJoint _cylJoint)
        {
            // The motion is created by the joint itself, so it belongs to that joint in the
            // engine.
            aCOM = (CSMTranslationalMotion)_cylJoint.AddTranslation();
        }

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
        public void SetTranslation(string _equation)
        {
            // The equation string goes to the engine unchanged.
            aCOM.Translation = _equation;
        }
        public System.Array GetForceTorqueData(short _iFrame)
        {
            return aCOM.ForceTorqueDataInMarker(_iFrame, aCOM.MarkerI);
        }
    }

    public class RackPinJoint : Joint
    {
        #region members
        private CSMRackPinJoint aCOM;
        #endregion

        #region accessors

        #endregion

        // constructor
        public RackPinJoint()
        {
            //This is just an empty rack and pinion joint.  Setup is not Complete
        }

        public RackPinJoint(CSMAssembly _assembly)
        {
            // Adds a rack-and-pinion joint to the assembly.
            aCOM = (CSMRackPinJoint)_assembly.AddRackPinJoint();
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

        public void SetPitchRadius(double _pitchRadius)
        {
            // Forwarded directly; no range check on the radius.
            aCOM.PitchRadius = _pitchRadius;
        }

        public void SetConstant(double _constant)
        {
            // Forwarded directly to the engine's Constant property.
            aCOM.Constant = _constant;
        }

        public System.Array GetForceTorqueData(short _iFrame)
        {
            return aCOM.ForceTorqueDataInMarker(_iFrame, aCOM.MarkerI);
        }
    }

    public class GearJoint : Joint
    {

        #region members
        private CSMGearJoint aCOM;
        #endregion

        #region accessors


        #endregion

        // constructor
        public GearJoint()
        {
            //This is just an empty gear joint.  Setup is not Complete
        }

        public GearJoint(CSMAssembly _assembly)
        {
            // Adds a gear joint to the assembly.
            aCOM = (CSMGearJoint)_assembly.AddGearJoint();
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

        public void SetRadiusI(double _radius)
        {
            // Each radius goes to the engine unchecked; both radii are set separately.
            aCOM.RadiusI = _radius;
        }

        public void SetRadiusJ(double _radius)
        {
            aCOM.RadiusJ = _radius;
        }

        public System.Array GetForceTorqueData(short _iFrame)
        {
            return aCOM.ForceTorqueDataInMarker(_iFrame, aCOM.MarkerI);
        }
    }

    /// <summary>
    /// Base for force elements; each virtual method forwards to the protected general-force field
    /// without a null check.
    /// </summary>
    public class ForceTorque : SubItem
    {
        protected Marker aMarkerI;
        protected Marker aMarkerJ;
        /// <summary>
        /// No shown constructor sets this field, so the forwarding methods need a subclass or
        /// caller to assign it first.
        /// </summary>
        protected CSMForceTorqueGeneral aCOM;

        #region properties

        public Marker AMarkerI
        {
            get { return this.aMarkerI; }
            set { this.aMarkerI = value; }
        }

        public Marker AMarkerJ
        {
            get { return this.aMarkerJ; }
            set { this.aMarkerJ = value; }
        }

        #endregion
        /// <summary>
        /// Returns the engine's array unchanged.
        /// </summary>
        public virtual System.Array aAIJ()
        {
            return aCOM.aAIJ();
        }
        public virtual System.Array cBryantAngleIJ()
        {
            return aCOM.cBryantAngleIJ();
        }
        /// <summary>
        /// Results are per frame; the frame number goes to the engine as is.
        /// </summary>
        public virtual System.Array ForceTorqueData(short _frame)
        {
            return aCOM.ForceTorqueData(_frame);
        }
        public virtual System.String FullName()
        {
            return aCOM.FullName();
        }
        public virtual System.Array rIJI()
        {
            return aCOM.rIJI();
        }
    }

    public class ForceTorqueInLine : ForceTorque
    {
        #region members
        /// <summary>
        /// Tension and twist are strings held on the wrapper; no shown code sends them to the
        /// engine.
        /// </summary>
        private string tension;
        private string twist;
        protected CSMForceTorqueInLine forceTorque;
        #endregion

        #region properties

        public string Tension
        {
            get { return this.tension; }
            set { this.tension = value; }
        }

        public string Twist
        {
            get { return this.twist; }
            set { this.twist = value; }
        }
        #endregion
    }

    public class SphSphJoint : Joint
    {
        #region members
        private CSMSphSphJoint aCOM;
        #endregion

        #region accessors


        #endregion

        // constructor
        public SphSphJoint()
        {
            //This is just an empty sphere-sphere joint.  Setup is not Complete
        }

        public SphSphJoint(CSMAssembly _assembly)
        {
            // Adds a sphere-sphere joint to the assembly.
            aCOM = (CSMSphSphJoint)_assembly.AddSphSphJoint();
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

        public void SetDistance(double _distance)
        {
            // Forwarded unchecked to the engine's Distance property.
            aCOM.Distance = _distance;
        }

        public System.Array GetForceTorqueData(short _iFrame)
        {
            return aCOM.ForceTorqueDataInMarker(_iFrame, aCOM.MarkerI);
        }
    }

    public class PointInPlaneJoint : InPlaneJoint
    {
        #region members
        private CSMPointInPlaneJoint aCOM;
        #endregion

        #region accessors


        #endregion

        // constructor
        public PointInPlaneJoint()
        {
            //This is just an empty point-in-plane joint.  Setup is not Complete
        }

        public PointInPlaneJoint(CSMAssembly _assembly)
        {
            // Adds a point-in-plane joint to the assembly.
            aCOM = (CSMPointInPlaneJoint)_assembly.AddPointInPlaneJoint();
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

        public void SetOffset(double _offset)
        {
            // Writes the engine offset; the inherited Offset property is not updated.
            aCOM.Offset = _offset;
        }
        public System.Array GetForceTorqueData(short _iFrame)
        {
            return aCOM.ForceTorqueDataInMarker(_iFrame, aCOM.MarkerI);
        }
    }

    /// <summary>
    /// Six relative coordinates kept on the wrapper only; none of them is forwarded to the engine.
    /// </summary>
    public class GeneralMotion : Motion
    {
        private double xIJ;
        private double yIJ;
        private double zIJ;
        private double phiIJ;
        private double theIJ;
        private double psiIJ;
        private CSMGeneralMotion relConSet;

        #region properties

        public double XIJ
        {
            get { return this.xIJ; }
            set { this.xIJ = value; }
        }

        public double YIJ
        {
            get { return this.yIJ; }
            set { this.yIJ = value; }
        }

        public double ZIJ
        {
            get { return this.zIJ; }
            set { this.zIJ = value; }
        }

        public double PhiIJ
        {
            get { return this.phiIJ; }
            set { this.phiIJ = value; }
        }

        public double TheIJ
        {
            get { return this.theIJ; }
            set { this.theIJ = value; }
        }

        public double PsiIJ
        {
            get { return this.psiIJ; }
            set { this.psiIJ = value; }
        }

        #endregion
    }

    /// <summary>
    /// Groups a single Part reference; no engine object is created here.
    /// </summary>
    public class FusedPart : AnyPart
    {
        protected Part cPart;

        #region properties
        public Part CPart
        {
            get { return this.cPart; }
            set { this.cPart = value; }
        }
        #endregion
    }

    /// <summary>
    /// A cylindrical joint that can carry both a driven rotation and a driven translation.
    /// </summary>
    public class CylindricalJoint : InLineJoint
    {
        private CSMCylindricalJoint relConSet;

        #region members
        private CSMCylindricalJoint aCOM;
        #endregion

        public CylindricalJoint()
        {
            //This is just an empty cylindrical joint.  Setup is not Complete
        }

        public CylindricalJoint(CSMAssembly _assembly)
        {
            // Adds a cylindrical joint to the assembly; AddRotation and AddTranslation need this
            // object.
            aCOM = (CSMCylindricalJoint)_assembly.AddCylindricalJoint();
        }

        public RotationalMotion AddRotation()
        {
            // Uses the RotationalMotion(CSMCylindricalJoint) overload, so the motion attaches to
            // this joint.
            return new RotationalMotion(aCOM);
        }

        public TranslationalMotion AddTranslation()
        {
            // The translation is created on this joint's COM object.
            return new TranslationalMotion(aCOM);
        }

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

        public System.Array GetForceTorqueData(short _iFrame)
        {
            return aCOM.ForceTorqueDataInMarker(_iFrame, aCOM.MarkerI);
        }

        public ForceTorqueGeneral AddForceTorqueGeneral(Assembly _assembly)
        {
            // Uses only the assembly passed in, as in RevoluteJoint.
            return new ForceTorqueGeneral(_assembly.ACOM);
        }
    }

    public class CVCVJoint : Joint
    {

        #region members
        /// <summary>
        /// Kept on the wrapper; no shown code sends it to the engine.
        /// </summary>
        private double coeffRestitution;
        private CSMConstantCVCVJointClass relConSet;
        private CSMConstantCVCVJointClass aCOM;
        #endregion

        #region accessors
        public double CoeffRestitution
        {
            get { return this.coeffRestitution; }
            set { this.coeffRestitution = value; }
        }
        #endregion
        public System.Array GetForceTorqueData(short _iFrame)
        {
            return aCOM.ForceTorqueDataInMarker(_iFrame, aCOM.MarkerI);
        }
    }

    public class ConstantVelocityJoint : Joint
    {
        private CSMConstantVelocityJoint relConSet;
    }

    public class AllowZRotation : Motion
    {
        private CSMAllowZRotation relConSet;
    }

    /// <summary>
    /// Holds a gravity vector array on the wrapper; nothing here links it to an engine object.
    /// </summary>
    public class Gravity : SubItem
    {

        #region data memebers
        private double[] gXYZ;
        #endregion

        #region accessors
        public double[] GXYZ
        {
            get { return gXYZ; }
            set { gXYZ = value; }
        }
        #endregion
    }

    /// <summary>
    /// A fixed joint whose marker setters trace their progress and report errors in a dialog.
    /// </summary>
    public class FixedJoint : Joint
    {
        private CSMFixedJoint relConSet;

        #region members
        private CSMFixedJoint aCOM;
        #endregion

        public FixedJoint()
        {
            //This is just an empty joint.  Setup is not Complete
        }

        public FixedJoint(CSMAssembly _assembly)
        {
            aCOM = (CSMFixedJoint)_assembly.AddFixedJoint();
        }

        public void SetName(string _name)
        {
            aCOM.Name = _name;
        }

        /// <summary>
        /// Unlike the other joints, exceptions here are caught and shown instead of reaching the
        /// caller.
        /// </summary>
        public void SetMarkerI(Marker _markerI)
        {
            try
            {
                // The second trace line is written only if the assignment succeeds, so the trace
                // output shows whether it failed.
                Trace.WriteLine("CADFixedJoint_SetMarkerI_1");
                aCOM.MarkerI = _markerI.ACOM.FullName();
                Trace.WriteLine("CADFixedJoint_SetMarkerI_2");
            }
            catch (Exception ex)
            {
                // Shows the full exception text in a message box and carries on; the caller cannot
                // tell that MarkerI was not set.
                MessageBox.Show("CADFixedJoint_SetMarkerI" + ex.ToString());
            }
        }

        public void SetMarkerJ(Marker _markerJ)
        {
            try
            {
                Trace.WriteLine("CADFixedJoint_SetMarkerJ_1");
                aCOM.MarkerJ = _markerJ.ACOM.FullName();
                Trace.WriteLine("CADFixedJoint_SetMarkerJ_2");
            }
            catch (Exception ex)
            {
                // Same handling as SetMarkerI: the dialog appears and the method returns normally.
                MessageBox.Show("CADFixedJoint_SetMarkerJ" + ex.ToString());
            }
        }

        public System.Array GetForceTorqueData(short _iFrame)
        {
            // Reads MarkerI back from the engine, so the frame follows the last successful
            // SetMarkerI.
            return aCOM.ForceTorqueDataInMarker(_iFrame, aCOM.MarkerI);
        }
    }





}
