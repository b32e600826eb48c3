/*
 * Computes the mass, center of gravity and inertia of one part and places a marker frame at that
 * center of gravity. Density-scaled mass properties of the part's design bodies are summed, the
 * world-space CG is mapped into part coordinates, and transMatrixf is set to a pure translation to
 * it. PopulateCADItem must run before ConvertToARM, because PopulateWrapObject reads the stored CG
 * and tensor. With the manual flag set, the stored values are kept instead of recomputed, and
 * transMatrixf is not moved. Frame data for plots comes from the part's mass-marker wrapper rather
 * than a plain marker.
 */
using System;
using SpaceClaim;
using SpaceClaim.Api.V9;
using SpaceClaim.Api.V9.Extensibility;
using SpaceClaim.Api.V9.Geometry;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using ARMWrapper;
using Point = SpaceClaim.Api.V9.Geometry.Point;

namespace TELSAFEN
{
    /// <summary>
    /// Summary description for CADMassMarker.
    /// </summary>
    public class CADMassMarker : CADMarker
    {

        // Extra Features wrt CADMarker
        //PROPERTY
        //MANUAL_MASS_INERTIA_PROPERTIES

        private ARMWrapper.MassMarker wrapObj;
        /// <summary>
        /// Part whose bodies define the mass. PopulateCADItem, GetName, Highlight and ConvertToARM
        /// all dereference it, so it must be set first.
        /// </summary>
        private CADPart parentCADPart;

        /// <summary>
        /// When true, PopulateCADItem keeps mass, cgVector and inertiaTensor exactly as assigned
        /// through the properties.
        /// </summary>
        private bool manualMassInertiaProperties = false;
        private double mass;

        /// <summary>
        /// Center of gravity in part coordinates, rounded to 6 decimals.
        /// </summary>
        private ARMVector cgVector;
        /// <summary>
        /// Moments and products of inertia about the CG, taken along the part axes.
        /// </summary>
        private ARMInertiaTensor inertiaTensor;

        public ARMWrapper.MassMarker WrapObj
        {
            get
            {
                return this.wrapObj;
            }
            set
            {
                this.wrapObj = value;
            }

        }
        public CADPart ParentCADPart
        {
            get
            {
                return this.parentCADPart;
            }
            set
            {
                this.parentCADPart = value;
            }

        }
        public bool ManualMassInertiaProperties
        {
            get
            {
                return this.manualMassInertiaProperties;
            }
            set
            {
                this.manualMassInertiaProperties = value;
            }
        }

        public double Mass
        {
            get
            { return this.mass; }
            set
            { this.mass = value; }
        }
        public ARMVector CGVector
        {
            get
            { return this.cgVector; }
            set
            { this.cgVector = value; }
        }
        internal ARMInertiaTensor InertiaTensor
        {
            get
            { return this.inertiaTensor; }
            set
            { this.inertiaTensor = value; }
        }

        /// <summary>
        /// Sets the name, then the mass properties. Because GetMassProperties also resets
        /// transMatrixf, each call moves the marker frame to the current CG unless the properties
        /// are manual.
        /// </summary>
        public override void PopulateCADItem()
        {
            this.name = GetName();
            this.UpdateMassAndInertiaProperties();
        }

        public override string GetName()
        {
            // Example: a part named Crank gives Crank:CG.
            return parentCADPart.Name + ":CG";
        }

        private void UpdateMassAndInertiaProperties()
        {
            if (!this.manualMassInertiaProperties)
            {
                this.GetMassProperties(out this.mass, out this.cgVector, out this.inertiaTensor);
            }
        }

        /// <summary>
        /// Hides CADMarker.Highlight rather than overriding it, so which version runs depends on
        /// the static type of the reference. This one always highlights parentCADPart and reports
        /// any exception in a message box.
        /// </summary>
        public void Highlight()
        {
            try
            {
                this.PopulateTransMatrixF();
                Window _window = Window.ActiveWindow;
                ShowMarkerTool _showMarkerTool = new ShowMarkerTool();
                _window.SetTool(_showMarkerTool);
                _showMarkerTool.ShowMarker(this.transMatrixF, TELSAFENGlobal.ActiveCADSession.CADAssembly.MarkerSize);

                this.parentCADPart.Highlight();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Part placement times the CG translation. It hides the base version, and this class's
        /// Highlight calls this one.
        /// </summary>
        private void PopulateTransMatrixF()
        {
            this.transMatrixF = this.parentCADPart.CADInstance.Placement * this.transMatrixf;
        }

        /// <summary>
        /// Must follow PopulateCADItem, because PopulateWrapObject reads inertiaTensor and
        /// cgVector.
        /// </summary>
        public override void ConvertToARM()
        {
            this.wrapObj = this.parentCADPart.WrapObj.AddMassMarker();
            PopulateWrapObject();
        }
        private double GetMass()
        {
            return 1;
        }
        /// <summary>
        /// Sends a zero offset, then the mass, then the six inertia values, and finally the CG
        /// offset, which replaces the zero offset.
        /// </summary>
        private void PopulateWrapObject()
        {

            System.Array _rFfF;
            double[] _inertiaArrayf;

            _rFfF = new double[3];
            this.wrapObj.SetrFfF(_rFfF);

            this.wrapObj.SetMass(this.mass);

            // Lists the diagonal moments first, then the xy, xz and yz products, in the same order
            // as the ARMInertiaTensor constructor.
            _inertiaArrayf = new double[] { this.inertiaTensor.Ixx, this.inertiaTensor.Iyy, this.inertiaTensor.Izz, this.inertiaTensor.Ixy, this.inertiaTensor.Ixz, this.inertiaTensor.Iyz };
            this.wrapObj.SetInertiaArrayf(_inertiaArrayf);

            _rFfF = new double[] { this.cgVector.X, this.cgVector.Y, this.cgVector.Z };

            this.wrapObj.SetrFfF(_rFfF);
        }

        /// <summary>
        /// On failure it shows the message and returns null, so GetPlotData receives null for that
        /// frame.
        /// </summary>
        protected override System.Array GetTransformArrayFromWrapObj(short _iFrame)
        {
            try
            {
                // Get 28 length array
                return this.wrapObj.GetPos4by4VelAccData(_iFrame);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return null;
            }
        }
     
        /// <summary>
        /// Combines every descendant design body of the instance, including bodies in
        /// sub-components, scaling each one's mass properties by its density and summing them. A
        /// part with no bodies gets zero mass, a zero CG and a zero tensor. Any exception gives
        /// zero mass and a null CG and tensor, after a message box.
        /// </summary>
        internal void GetMassProperties(out double _mass, out ARMVector _cgVector, out ARMInertiaTensor _inertiaTensor)
        {
            try
            {
                _mass = 0;
                _inertiaTensor = new ARMInertiaTensor(0.01, 0.01, 0.01, 0, 0, 0);
                ICollection<IDesignBody> iDesignBodies = this.parentCADPart.CADInstance.Content.GetDescendants<IDesignBody>();
                Point _COG;
                Point _COGW;
                MassProperties _massProperties;
                double[,] _tensor;
                if (iDesignBodies.Count > 0)
                {
                    // Aggregate without a seed needs at least one element, which the Count check
                    // guarantees.
                    _massProperties = iDesignBodies.Select(desBody => desBody.MassProperties * GetDensity(desBody)).Aggregate((propsA, propsB) => propsA + propsB);
                    
                   
                    _mass = _massProperties.Mass;

                    _COGW = _massProperties.PrincipleAxes.Origin;
                    // PrincipleAxes.Origin is the CG in world space, and the inverse placement
                    // brings it into part coordinates. Example: a placement that translates by
                    // (10, 0, 0) with a world CG at (12, 1, 0) gives a part CG of (2, 1, 0).
                    _COG = this.parentCADPart.CADInstance.Placement.Inverse * _COGW;
                    _cgVector = new ARMVector(Math.Round(_COG.X, 6), Math.Round(_COG.Y, 6), Math.Round(_COG.Z, 6));
                    // The marker frame is a pure translation to the center of gravity, so the
                    // inertia is taken about the center of gravity along the part axes; the mass
                    // properties are in world coordinates, so the frame is placed in the world.
                    this.transMatrixf = Matrix.CreateTranslation(_COG.Vector);

                    Frame _frame = TELSAFENGlobal.GetFrameFromMatrix(this.parentCADPart.CADInstance.Placement * transMatrixf);
                    // Evaluated in the CG frame placed in the world, so the components are along
                    // the part axes.
                    _tensor = _massProperties.GetInertiaTensor(_frame);
                    // Only the upper triangle is read; the tensor is treated as symmetric.
                    double _Ixx = _tensor[0, 0], _Iyy = _tensor[1, 1], _Izz = _tensor[2, 2], _Ixy = _tensor[0, 1], _Ixz = _tensor[0, 2], _Iyz = _tensor[1, 2];
                    _inertiaTensor = new ARMInertiaTensor(_Ixx, _Iyy, _Izz, _Ixy, _Ixz, _Iyz);
                }
                else
                {
                    _mass = 0;
                    _cgVector = new ARMVector(0, 0, 0);
                    _inertiaTensor = new ARMInertiaTensor(0, 0, 0, 0, 0, 0);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                _mass = 0;
                _cgVector = null;
                _inertiaTensor = null;
            }
        }

        /// <summary>
        /// Recursively sums the density-scaled mass properties of a component's own bodies and then
        /// of its child components. It returns null for a component that has neither.
        /// </summary>
        private MassProperties GetMassPropertyOfComponent(Component _component)
        {
            MassProperties _massProperties, _massPropertiesItem = null;
            double _density;

            bool _isFirstTime = true;

            foreach (IDesignBody iDesignBody in _component.Content.Bodies)
            {
                _density = GetDensity(iDesignBody);

                if (_isFirstTime)
                {
                    _massPropertiesItem = iDesignBody.Master.MassProperties * _density;
                    _isFirstTime = false;
                }
                else
                {
                    _massProperties = iDesignBody.Master.MassProperties * _density;
                    _massPropertiesItem = _massPropertiesItem + _massProperties;
                }
            }

            foreach (Component _comp in _component.Content.Master.Components)
            {
                MassProperties _massPropertiesComp = GetMassPropertyOfComponent(_comp);

                if (_isFirstTime)
                {
                    _massPropertiesItem = _massPropertiesComp;
                    _isFirstTime = false;
                }
                else
                {
                    _massPropertiesItem = _massPropertiesItem + _massPropertiesComp;
                }
            }

            return _massPropertiesItem;
        }

        /// <summary>
        /// Works only on the direct bodies of the instance, using each master's mass properties,
        /// and builds the frame from transMatrixf alone, without the instance placement. With no
        /// bodies the sum stays null, so reading Mass throws; the catch turns that into zero mass
        /// and null outputs.
        /// </summary>
        internal void GetMassProperties0(out double _mass, out ARMVector _cgVector, out ARMInertiaTensor _inertiaTensor)
        {
            try
            {
                _mass = 0;
                _inertiaTensor = new ARMInertiaTensor(0.01, 0.01, 0.01, 0, 0, 0);
                double _density;

                MassProperties _massProperties, _massPropertiesItem = null;

                double[,] _tensor;

                bool _isFirstTime = true;
                if (this.parentCADPart.CADInstance.Content.Bodies.Count > 0)
                {
                    foreach (IDesignBody iDesignBody in this.parentCADPart.CADInstance.Content.Bodies)
                    {
                        _density = GetDensity(iDesignBody);

                        if (_isFirstTime)
                        {
                            _massPropertiesItem = iDesignBody.Master.MassProperties * _density;
                            _isFirstTime = false;
                        }
                        else
                        {
                            _massProperties = iDesignBody.Master.MassProperties * _density;
                            _massPropertiesItem = _massPropertiesItem + _massProperties;
                        }
                    }
                }

                _mass = _massPropertiesItem.Mass;
                Point _COG = _massPropertiesItem.PrincipleAxes.Origin;
                _cgVector = new ARMVector(Math.Round(_COG.X, 6), Math.Round(_COG.Y, 6), Math.Round(_COG.Z, 6));
                this.transMatrixf = Matrix.CreateTranslation(_COG.Vector);
                Frame _frame = TELSAFENGlobal.GetFrameFromMatrix(transMatrixf);
                _tensor = _massPropertiesItem.GetInertiaTensor(_frame);
                double _Ixx = _tensor[0, 0], _Iyy = _tensor[1, 1], _Izz = _tensor[2, 2], _Ixy = _tensor[0, 1], _Ixz = _tensor[0, 2], _Iyz = _tensor[1, 2];
                _inertiaTensor = new ARMInertiaTensor(_Ixx, _Iyy, _Izz, _Ixy, _Ixz, _Iyz);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                _mass = 0;
                _cgVector = null;
                _inertiaTensor = null;
            }
        }

        

        /// <summary>
        /// Looks up density from the body's material, then its parent part's material, and
        /// otherwise returns 1. An exception while reading either material also ends at 1.
        /// </summary>
        private double GetDensity(IDesignBody _iDesignBody)
        {
            DocumentMaterial _material = null;
            try
            {
                _material = _iDesignBody.Master.Material;

                if (_material == null)
                {
                    _material = _iDesignBody.Master.Parent.Material;
                }
            }
            catch(Exception ex )
            {

            }

            if (_material == null)
            {
                return 1;
            }
            else
            {
                return _material.Density;
            }
        }

        /// <summary>
        /// Same lookup as the IDesignBody overload, but it reads the material straight from the
        /// DesignBody.
        /// </summary>
        private double GetDensity(DesignBody _designBody)
        {
            DocumentMaterial _material = null;
            try
            {
                _material = _designBody.Material;

                if (_material == null)
                {
                    _material = _designBody.Parent.Material;
                }
            }
            catch (Exception ex)
            {

            }
            if (_material == null)
            {
                return 1;
            }
            else
            {

                return _material.Density;
            }
        }
    }
}
