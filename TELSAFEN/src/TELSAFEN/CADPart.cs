/*
 * Represents one placed component of the CAD model as a part for the simulation. PopulateCADItem
 * reads the component's name and placement, then builds an origin marker, a mass marker and one
 * marker for each editable coordinate system. ConvertToARM then creates the wrapper part and
 * converts all of those markers, so PopulateCADItem must come first. After a run, AddSimData
 * stores one placement per frame in two parallel lists. TransformToFrame moves the component to a
 * stored frame, and Highlight selects the component's bodies in the active window.
 */
using System;
using System.Collections.Generic;
using SpaceClaim.Api.V9;
using SpaceClaim.Api.V9.Scripting;
using SpaceClaim.Api.V9.CustomCommands;
using System.Windows.Forms;

namespace TELSAFEN
{
    public class CADPart : CADAnyPart
    {
        #region AttributeDeclaration
        private ARMWrapper.Part wrapObj;
        private CADAssembly parentCADAssembly;
        /// <summary>
        /// Parallel lists: AddSimData appends to both, so entry n of each is the same frame, in the
        /// order the data arrived.
        /// </summary>
        private System.Collections.Generic.List<double[]> simDataListArray;
        private System.Collections.Generic.List<SpaceClaim.Api.V9.Geometry.Matrix> simDataListMatrix; 
        private SpaceClaim.Api.V9.Component cadInstance;
        private ARMVector initialVelocity;
        private ARMVector initialAngularVelocity;
        /// <summary>
        /// Used as the suffix of the wrapper name and in the fallback name built by GetName.
        /// </summary>
        private int index;
        private System.Collections.Generic.List<CADMarker> cadMarkersList;
        #endregion

        #region properties
        public ARMWrapper.Part WrapObj
        {
            get { return wrapObj; }
            set { wrapObj = value; }
        }

        public CADAssembly ParentCADAssembly
        {
            get { return parentCADAssembly; }
            set { parentCADAssembly = value; }
        }

        public System.Collections.Generic.List<double[]> SimDataListArray
        {
            get { return simDataListArray; }
            set { simDataListArray = value; }
        }

        public System.Collections.Generic.List<SpaceClaim.Api.V9.Geometry.Matrix> SimDataListMatrix
        {
            get { return simDataListMatrix; }
            set { simDataListMatrix = value; }
        }

        public SpaceClaim.Api.V9.Component CADInstance
        {
            get { return cadInstance; }
            set { cadInstance = value; }
        }

        public ARMVector InitialVelocity
        {
            get { return initialVelocity; }
            set { initialVelocity = value; }
        }
        public ARMVector InitialAngularVelocity
        {
            get { return initialAngularVelocity; }
            set { initialAngularVelocity = value; }
        }
        public int Index
        {
            get { return index; }
            set { index = value; }
        }
        /// <summary>
        /// Customized Marker object list added by user
        /// </summary>
        public System.Collections.Generic.List<CADMarker> CADMarkersList
        {
            get { return cadMarkersList; }
            set { cadMarkersList = value; }
        }
        #endregion

        #region: ctor()
        public CADPart()
            : base()
        {
            simDataListArray = new System.Collections.Generic.List<double[]>();
            simDataListMatrix = new System.Collections.Generic.List<SpaceClaim.Api.V9.Geometry.Matrix>();
            // Both velocities start at zero, so HasNonZeroInitialVelocity is false until one is
            // set.
            initialVelocity = new ARMVector(0, 0, 0);
            initialAngularVelocity = new ARMVector(0, 0, 0);
        }
        #endregion

        #region PopulateCADItem()
        /// <summary>
        /// The name and placement are read first because the origin marker copies transMatrixF. The
        /// marker list is rebuilt from scratch, so markers from an earlier call are dropped.
        /// </summary>
        public override void PopulateCADItem()
        {
            this.name = this.GetName();
            System.Diagnostics.Trace.WriteLine("CADPartName: " + name);
            this.transMatrixF = this.GetTransMatrixF();
            this.PopulateCADOriginMarker();
            
            this.cadMassMarker = new CADMassMarker();
            this.cadMassMarker.ParentCADAnyPart = this;
            this.CADMassMarker.ParentCADPart = this;
            this.cadMassMarker.PopulateCADItem();
            
            //Populate CADMarker List First
            cadMarkersList = new List<CADMarker>();
            CADMarker customizedMarker;
            SpaceClaim.Api.V9.Geometry.Matrix xform;
            foreach (SpaceClaim.Api.V9.ICoordinateSystem cs in this.cadInstance.Content.CoordinateSystems)
            {
                // Read-only coordinate systems are skipped and get no marker.
                if (!cs.IsReadOnly)
                {
                    customizedMarker = new CADMarker();
                    customizedMarker.ParentCADAnyPart = this;
                    xform = TELSAFENGlobal.GetMatrixFromFrame(cs.Frame);
                    // Multiplying by the inverse placement turns the world frame into one relative
                    // to the part. For example, a part moved by (1,0,0) with a frame at (1,2,0)
                    // gives a marker at (0,2,0).
                    customizedMarker.TransMatrixf = cadInstance.Placement.Inverse * xform;
                    customizedMarker.CADInstance = cs.Master;

                    // An unnamed frame is numbered by the markers already added, named or not, so
                    // an unnamed frame after two kept markers becomes UCS3.
                    if (cs.Master.Name == "")
                    {
                        customizedMarker.Name = "UCS" + (cadMarkersList.Count + 1).ToString();
                    }
                    else customizedMarker.Name = cs.Master.Name;

                    customizedMarker.PopulateCADItem();
                    cadMarkersList.Add(customizedMarker);
                }
            }
        }

        /// <summary>
        /// The marker's part placement comes from transMatrixF and its local placement is the
        /// identity, so it sits exactly at the part origin.
        /// </summary>
        private void PopulateCADOriginMarker()
        {
            cadOriginMarker = new CADMarker();
            cadOriginMarker.Name = "OriginMarker";
            cadOriginMarker.ParentCADAnyPart = this;
            cadOriginMarker.TransMatrixF = transMatrixF;
            cadOriginMarker.TransMatrixf = SpaceClaim.Api.V9.Geometry.Matrix.Identity;
        }
        #endregion

        /// <summary>
        /// The name is replaced by "Component" plus the index when TELSAFENGlobal.IsNonEnglish
        /// flags it, so index 4 gives Component4.
        /// </summary>
        public override string GetName()
        {
            string str = TELSAFENGlobal.GetPartName(cadInstance.Content.Master);
            if (TELSAFENGlobal.IsNonEnglish(str))
            {
                str = "Component" + this.index.ToString();
            }
            return str;
        }

        private SpaceClaim.Api.V9.Geometry.Matrix GetTransMatrixF()
        {
            return this.cadInstance.Placement;
        }

        /// <summary>
        /// The frame is a zero-based index into simDataListMatrix. An index out of range throws
        /// inside the try, so a message box is shown and the placement stays as it was.
        /// </summary>
        public void TransformToFrame(int _frame)
        {
            try
            {
                this.cadInstance.Placement = this.simDataListMatrix[_frame];
            }
            catch (System.Exception e)
            {
                MessageBox.Show("component.placement !" + e.ToString());
            }
        }

        #region ConvertToARM()
        /// <summary>
        /// Converts CADPart obj to ARM obj
        /// </summary>
        public override void ConvertToARM()
        {
            // Requires ParentCADAssembly with its wrapper already created, and a prior
            // PopulateCADItem so that the markers exist.
            wrapObj = parentCADAssembly.WrapObj.AddPart();
            this.PopulateWrapObject();
        }
        #endregion

        #region PopulateWrapObject
        /// <summary>
        /// Populates _wrapObj with properties of this obj.
        /// </summary>
        private void PopulateWrapObject()
        {
            // The index is appended so that parts with equal names stay distinct, as in Bracket
            // plus index 2 giving Bracket2.
            string nameByIndex = name + index.ToString();
            System.Diagnostics.Trace.WriteLine("CADPart_PopulateWrapObject :" + nameByIndex);
            wrapObj.SetName(nameByIndex);
            // The wrapper placement is read from the component now, so a move since
            // PopulateCADItem, such as one made by TransformToFrame, is what gets sent.
            Array arrayMFf = GetPartOriginTransformationF();
            wrapObj.SetMFf(arrayMFf);
            cadOriginMarker.ConvertToARM();
            // The linear velocity (m/s) is passed as given; the angular one is scaled by pi/180,
            // so 90 becomes about 1.5708.
            wrapObj.SetInitialVelocity(new double[3] { initialVelocity.X, initialVelocity.Y, initialVelocity.Z });//initial velocity of DOF
            wrapObj.SetInitialAngularVelocity(new double[3] { initialAngularVelocity.X * Math.PI / 180, initialAngularVelocity.Y * Math.PI / 180, initialAngularVelocity.Z * Math.PI / 180 });//initial velocity of DOF
            this.cadMassMarker.ConvertToARM();

            //customized nondefault REF_MARKERS
            if (cadMarkersList.Count > 0)
            {
                foreach (CADMarker customizedMarker in cadMarkersList)
                {
                    customizedMarker.ConvertToARM();
                }
            }
        }

        private double[] GetPartOriginTransformationF()
        {
            return TELSAFENGlobal.GetArrayFromMatrix(this.cadInstance.Placement);
        }
        #endregion

        #region Highlight()
        /// <summary>
        /// Highlights the underlying _cadPart belonging to this instance.
        /// </summary>
        public void Highlight()
        {
            // The whole current selection is replaced by every body in the component's content.
            System.Collections.Generic.List<SpaceClaim.Api.V9.IDocObject> items = new System.Collections.Generic.List<SpaceClaim.Api.V9.IDocObject>();
            foreach (SpaceClaim.Api.V9.IDesignBody Body in cadInstance.Content.Bodies)
            {
                items.Add(Body);
            }
            Window.ActiveWindow.ActiveContext.Selection = items;
        }
        #endregion

        #region AddSimData()
        /// <summary>
        /// Add simulation data(passed) to this instance
        /// </summary>
        /// <param name="_positionTransformArray">Data obtained after the simulation</param>
        internal void AddSimData(double[] _positionTransformArray)
        {
            // Each call appends one frame, so calls must come in frame order for TransformToFrame
            // indexes to match.
            this.simDataListArray.Add(_positionTransformArray);
            this.AddSimDataMatrix(_positionTransformArray);
        }

        private void AddSimDataMatrix(double[] _positionTransformArray)
        {
            SpaceClaim.Api.V9.Geometry.Matrix m = TELSAFENGlobal.GetMatrixFromArray(_positionTransformArray);
            this.simDataListMatrix.Add(m);
        }
        #endregion

        /// <summary>
        /// Exact comparison with zero: any nonzero linear or angular component, of any size, gives
        /// true.
        /// </summary>
        internal bool HasNonZeroInitialVelocity()
        {
            if (this.initialVelocity.X != 0 || this.initialVelocity.Y != 0 || this.initialVelocity.Z != 0 || this.initialAngularVelocity.X != 0 || this.initialAngularVelocity.Y != 0||this.initialAngularVelocity.Z != 0)
            {
                return true;
            }
            return false;
        }
    }
}
