using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using SpaceClaim.Api.V9;
using SpaceClaim.Api.V9.Geometry;
using BriveTor;

namespace TELSAFEN
{
    /// <summary>
    /// The motion model of the active design and its ground body: one CADPart per top-level
    /// component, one CADJoint per supported mating condition, the run settings, the simulated
    /// frames being played back and the assembly states stepped through between runs.
    /// </summary>
    public class CADAssembly : CADAnyPart
    {
        #region AttributeDeclaration
        private ARMWrapper.Assembly wrapObj;
        private CADSession cadSession;
        private SpaceClaim.Api.V9.Part cadInstance;
        private List<CADPart> partsList;
        private List<CADJoint> jointsList;
        private SimulationSettings simulationSettings;
        private GravitySettings gravitySettings;
        private Simulation simulation;
        private int currentFrame;
        private double markerSize = 1.0;
        private List<CADAssemblyState> assemblyStateList;
        private int assemblyStateIndex;
        private bool addToAssemblyState;
        /// <summary>
        /// Placements when ConvertToARM ran, the first assembly state of a run.
        /// </summary>
        private CADAssemblyState stateBeforeRun;
        /// <summary>
        /// Placements before the first ShowFrame of a playback; ExitMotionPanel puts them back.
        /// </summary>
        private CADAssemblyState stateBeforePlayback;
        /// <summary>
        /// Conditions that CheckAndEnableConstraints(false) switched off, so only these are switched
        /// back on.
        /// </summary>
        private List<MatingCondition> disabledConditions;
        private List<CADMarker> tracingMarkers;
        private ShowTraceTool showTraceTool;
        #endregion

        #region properties
        public new ARMWrapper.Assembly WrapObj
        {
            get { return wrapObj; }
            set { wrapObj = value; }
        }

        public CADSession CADSession
        {
            get { return cadSession; }
            set { cadSession = value; }
        }

        public SpaceClaim.Api.V9.Part CADInstance
        {
            get { return cadInstance; }
            set { cadInstance = value; }
        }

        public List<CADPart> PartsList
        {
            get { return partsList; }
            set { partsList = value; }
        }

        public List<CADJoint> JointsList
        {
            get { return jointsList; }
            set { jointsList = value; }
        }

        public SimulationSettings SimulationSettings
        {
            get { return simulationSettings; }
            set { simulationSettings = value; }
        }

        public GravitySettings GravitySettings
        {
            get { return gravitySettings; }
            set { gravitySettings = value; }
        }

        public Simulation Simulation
        {
            get { return simulation; }
            set { simulation = value; }
        }

        /// <summary>
        /// Zero-based index into every part's frame lists.
        /// </summary>
        public int CurrentFrame
        {
            get { return currentFrame; }
            set { currentFrame = value; }
        }

        public double MarkerSize
        {
            get { return markerSize; }
            set { markerSize = value; }
        }

        public List<CADAssemblyState> AssemblyStateList
        {
            get { return assemblyStateList; }
            set { assemblyStateList = value; }
        }

        public int AssemblyStateIndex
        {
            get { return assemblyStateIndex; }
            set { assemblyStateIndex = value; }
        }

        public bool AddToAssemblyState
        {
            get { return addToAssemblyState; }
            set { addToAssemblyState = value; }
        }
        #endregion

        #region: ctor()
        public CADAssembly(CADSession _cadSession)
            : base()
        {
            cadSession = _cadSession;
            partsList = new List<CADPart>();
            jointsList = new List<CADJoint>();
            simulationSettings = new SimulationSettings();
            gravitySettings = new GravitySettings();
            // Simulation reads CADSession, so it is created after the session is stored.
            simulation = new Simulation(this);
            assemblyStateList = new List<CADAssemblyState>();
            disabledConditions = new List<MatingCondition>();
            tracingMarkers = new List<CADMarker>();
        }
        #endregion

        #region PopulateCADItem()
        /// <summary>
        /// CADInstance must be set first. Joint inputs saved beside the design file are read back
        /// at the end.
        /// </summary>
        public override void PopulateCADItem()
        {
            this.name = this.GetName();
            System.Diagnostics.Trace.WriteLine("CADAssemblyName: " + name);
            this.transMatrixF = Matrix.Identity;
            this.PopulateCADOriginMarker();
            this.PopulatePartsList();
            this.PopulateJointsList();

            string motionDataPath = GetMotionDataPath();
            if (motionDataPath != null && File.Exists(motionDataPath))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(motionDataPath);
                this.PopulateMotionDataFromXML(doc);
            }
        }

        private void PopulateCADOriginMarker()
        {
            cadOriginMarker = new CADMarker();
            cadOriginMarker.Name = "OriginMarker";
            cadOriginMarker.ParentCADAnyPart = this;
            cadOriginMarker.TransMatrixF = Matrix.Identity;
            cadOriginMarker.TransMatrixf = Matrix.Identity;
        }

        private void PopulatePartsList()
        {
            partsList = new List<CADPart>();
            CADPart cadPart;
            foreach (Component component in cadInstance.Components)
            {
                cadPart = new CADPart();
                cadPart.ParentCADAssembly = this;
                cadPart.CADInstance = component;
                // One-based, so the third component is "Component3" if its name is replaced.
                cadPart.Index = partsList.Count + 1;
                cadPart.PopulateCADItem();
                partsList.Add(cadPart);
            }
        }

        /// <summary>
        /// Conditions whose kind has no joint class, or whose two geometries belong to the same
        /// part, are left out.
        /// </summary>
        private void PopulateJointsList()
        {
            jointsList = new List<CADJoint>();
            foreach (MatingCondition matingCondition in cadInstance.MatingConditions)
            {
                GeometricCondition condition = matingCondition as GeometricCondition;
                if (condition == null)
                    continue;

                IHasShape geometricA = condition.GeometricA;
                IHasShape geometricB = condition.GeometricB;
                Matrix transF1 = Matrix.Identity, transF2 = Matrix.Identity;
                GeometryType entity1 = GeometryType.None, entity2 = GeometryType.None;
                CADJoint.GetMatrixFFromGeometry(geometricA, ref transF1, ref entity1);
                CADJoint.GetMatrixFFromGeometry(geometricB, ref transF2, ref entity2);

                // The smaller entity goes first: a point or sphere is marker I against the line or
                // plane of marker J, and a pin is marker I against its rack.
                if (GetEntityRank(entity1) > GetEntityRank(entity2))
                {
                    IHasShape geometric = geometricA; geometricA = geometricB; geometricB = geometric;
                    Matrix transF = transF1; transF1 = transF2; transF2 = transF;
                    GeometryType entity = entity1; entity1 = entity2; entity2 = entity;
                }

                CADAnyPart cadAnyPart1 = GetCADAnyPart(geometricA);
                CADAnyPart cadAnyPart2 = GetCADAnyPart(geometricB);
                if (cadAnyPart1 == cadAnyPart2)
                    continue;

                CADJoint cadJoint = CreateCADJoint(condition, entity1, entity2);
                if (cadJoint == null)
                    continue;

                cadJoint.ParentCADAssembly = this;
                cadJoint.CADAnyPart1 = cadAnyPart1;
                cadJoint.CADAnyPart2 = cadAnyPart2;
                cadJoint.CADInstance = condition;
                cadJoint.Name = GetJointName(condition, cadJoint);
                SetJointValues(cadJoint, geometricA, geometricB, transF1, transF2);
                cadJoint.PopulateCADItem();

                // The joint leaves its markers empty; the engine links markers by name, so each
                // gets a unique one.
                cadJoint.CADMarker1.Name = cadJoint.Name + ":I";
                cadJoint.CADMarker1.TransMatrixf = CADJoint.ConvertAssemblyFrameToPartFrame(transF1, cadAnyPart1);
                cadJoint.CADMarker1.PopulateCADItem();
                cadJoint.CADMarker2.Name = cadJoint.Name + ":J";
                cadJoint.CADMarker2.TransMatrixf = CADJoint.ConvertAssemblyFrameToPartFrame(transF2, cadAnyPart2);
                cadJoint.CADMarker2.PopulateCADItem();

                jointsList.Add(cadJoint);
            }
        }

        private static int GetEntityRank(GeometryType _entity)
        {
            switch (_entity)
            {
                case GeometryType.Point:
                case GeometryType.Sphere:
                    return 0;
                case GeometryType.Line:
                    return 2;
                case GeometryType.Plane:
                    return 3;
            }
            return 1;
        }

        /// <summary>
        /// The owner of a geometry is the part of the component that holds it, or the assembly
        /// for geometry of the main part.
        /// </summary>
        private CADAnyPart GetCADAnyPart(IHasShape _iHasShape)
        {
            Component component = _iHasShape.Parent as Component;
            foreach (CADPart cadPart in partsList)
            {
                if (cadPart.CADInstance == component)
                    return cadPart;
            }
            return this;
        }

        /// <summary>
        /// Picks the joint class and icon from the condition kind and its two geometry types;
        /// returns null for kinds that have no joint class.
        /// </summary>
        private static CADJoint CreateCADJoint(GeometricCondition _condition, GeometryType _entity1, GeometryType _entity2)
        {
            CADJoint cadJoint = null;
            int iconIndex = 2;
            if (_condition is AlignCondition)
            {
                JointType jointType = JointType.None;
                Dictionary<GeometryType, JointType> row;
                if (CADJoint.JointMatrix.TryGetValue(_entity1, out row))
                    row.TryGetValue(_entity2, out jointType);
                switch (jointType)
                {
                    case JointType.Cylindrical: cadJoint = new CADCylindricalJoint(); break;
                    case JointType.PointInLine: cadJoint = new CADPointInLineJoint(); break;
                    case JointType.PointInPlane: cadJoint = new CADPointInPlaneJoint(); break;
                    case JointType.Planar: cadJoint = new CADPlanarJoint(); break;
                    case JointType.Spherical: cadJoint = new CADSphericalJoint(); break;
                    case JointType.Rigid: cadJoint = new CADFixedJoint(); iconIndex = 5; break;
                }
            }
            else if (_condition is TangentCondition)
            {
                TangentType tangentType = TangentType.None;
                Dictionary<GeometryType, TangentType> row;
                if (CADJoint.TangentJointMatrix.TryGetValue(_entity1, out row))
                    row.TryGetValue(_entity2, out tangentType);
                iconIndex = 7;
                switch (tangentType)
                {
                    case TangentType.Planar: cadJoint = new CADPlanarJoint(); break;
                    case TangentType.PointInPlane: cadJoint = new CADPointInPlaneJoint(); break;
                    case TangentType.RevCyl: cadJoint = new CADRevCylJoint(); break;
                    case TangentType.SphSph: cadJoint = new CADSphSphJoint(); break;
                    case TangentType.Rigid: cadJoint = new CADFixedJoint(); iconIndex = 5; break;
                }
            }
            else if (_condition is GearCondition)
            {
                GearType gearType = GearType.None;
                Dictionary<GeometryType, GearType> row;
                if (CADJoint.GearJointMatrix.TryGetValue(_entity1, out row))
                    row.TryGetValue(_entity2, out gearType);
                iconIndex = 6;
                switch (gearType)
                {
                    case GearType.CylindricalGear: cadJoint = new CADGearJoint(); break;
                    case GearType.RackPin: cadJoint = new CADRackPinJoint(); break;
                }
            }

            if (cadJoint != null)
                cadJoint.IconIndex = iconIndex;
            return cadJoint;
        }

        /// <summary>
        /// The condition's name, or the joint kind when it has none or fails the English check,
        /// with the joint count appended when another joint already has it.
        /// </summary>
        private string GetJointName(MatingCondition _condition, CADJoint _cadJoint)
        {
            string jointName = _condition.Name;
            if (string.IsNullOrEmpty(jointName) || TELSAFENGlobal.IsNonEnglish(jointName))
                jointName = _cadJoint.GetType().Name.Replace("CAD", "");
            if (jointsList.Exists(joint => joint.Name == jointName))
                jointName += (jointsList.Count + 1).ToString();
            return jointName;
        }

        /// <summary>
        /// Offsets and distances are taken from the design as it stands, so the joint holds the
        /// parts where they are: marker I's origin against marker J's frame (both in assembly
        /// space); radii come from the cylinders.
        /// </summary>
        private static void SetJointValues(CADJoint _cadJoint, IHasShape _geometricA, IHasShape _geometricB, Matrix _transF1, Matrix _transF2)
        {
            Vector delta = _transF1.Translation - _transF2.Translation;
            Vector axisJ = Vector.Create(_transF2[0, 2], _transF2[1, 2], _transF2[2, 2]);
            double alongAxisJ = Vector.Dot(delta, axisJ);

            if (_cadJoint is CADPlanarJoint)
                ((CADPlanarJoint)_cadJoint).Offset = alongAxisJ;
            else if (_cadJoint is CADPointInPlaneJoint)
                ((CADPointInPlaneJoint)_cadJoint).Offset = alongAxisJ;
            else if (_cadJoint is CADSphSphJoint)
                ((CADSphSphJoint)_cadJoint).Distance = delta.Magnitude;
            else if (_cadJoint is CADRevCylJoint)
                ((CADRevCylJoint)_cadJoint).Distance = (delta - axisJ * alongAxisJ).Magnitude;
            else if (_cadJoint is CADGearJoint)
            {
                ((CADGearJoint)_cadJoint).Radius1 = GetRadius(_geometricA);
                ((CADGearJoint)_cadJoint).Radius2 = GetRadius(_geometricB);
            }
            else if (_cadJoint is CADRackPinJoint)
                ((CADRackPinJoint)_cadJoint).PitchRadius = GetRadius(_geometricA);
        }

        private static double GetRadius(IHasShape _iHasShape)
        {
            Cylinder cylinder = _iHasShape.Shape.Geometry as Cylinder;
            return cylinder == null ? 0.0 : cylinder.Radius;
        }
        #endregion

        public override string GetName()
        {
            return TELSAFENGlobal.GetPartName(cadInstance);
        }

        #region UpdateCADAssembly()
        /// <summary>
        /// Re-reads parts and joints after the design changed. A new joint with the name and class
        /// of an old one takes over the inputs the user set on it.
        /// </summary>
        public void UpdateCADAssembly()
        {
            List<CADJoint> oldJointsList = jointsList;
            this.name = this.GetName();
            this.PopulatePartsList();
            this.PopulateJointsList();

            foreach (CADJoint cadJoint in jointsList)
            {
                CADJoint oldJoint = oldJointsList.Find(joint => joint.Name == cadJoint.Name && joint.GetType() == cadJoint.GetType());
                if (oldJoint == null)
                    continue;
                List<JointInput> jointInputs = GetJointInputs(cadJoint);
                List<JointInput> oldJointInputs = GetJointInputs(oldJoint);
                for (int i = 0; i < jointInputs.Count; i++)
                {
                    CopyJointInput(jointInputs[i], oldJointInputs[i]);
                }
            }
        }

        /// <summary>
        /// Rotary inputs of a revolute or cylindrical joint, then the linear ones of a cylindrical
        /// joint; other joints have none.
        /// </summary>
        private static List<JointInput> GetJointInputs(CADJoint _cadJoint)
        {
            List<JointInput> jointInputs = new List<JointInput>();
            CADRevoluteJoint revoluteJoint = _cadJoint as CADRevoluteJoint;
            if (revoluteJoint != null)
                jointInputs.AddRange(new JointInput[] { revoluteJoint.JointRotation, revoluteJoint.JointTorque, revoluteJoint.JointRotarySpring, revoluteJoint.JointRotaryDamper });
            CADCylindricalJoint cylindricalJoint = _cadJoint as CADCylindricalJoint;
            if (cylindricalJoint != null)
                jointInputs.AddRange(new JointInput[] { cylindricalJoint.JointTranslation, cylindricalJoint.JointForce, cylindricalJoint.JointLinearSpring, cylindricalJoint.JointLinearDamper });
            return jointInputs;
        }

        private static void CopyJointInput(JointInput _jointInput, JointInput _source)
        {
            if (_jointInput is JointMotion)
                ((JointMotion)_jointInput).PopulateJointInput((JointMotion)_source);
            else if (_jointInput is JointForceTorque)
                ((JointForceTorque)_jointInput).PopulateJointInput((JointForceTorque)_source);
            else if (_jointInput is JointSpring)
                ((JointSpring)_jointInput).PopulateJointInput((JointSpring)_source);
            else
                ((JointDamper)_jointInput).PopulateJointInput((JointDamper)_source);
        }
        #endregion

        #region ConvertToARM()
        /// <summary>
        /// Builds a fresh engine model on every run: the assembly, its gravity and time settings,
        /// every part, then every joint, whose markers need their part's WrapObj.
        /// </summary>
        public override void ConvertToARM()
        {
            stateBeforeRun = GetCurrentAssemblyState();

            cadSession.ARMWrapperClass = new ARMWrapper.ARMWrapperClass();
            wrapObj = cadSession.ARMWrapperClass.Assembly;
            // The base WrapObj, read through a CADAnyPart, is the same engine assembly.
            anyPartWrapObj = wrapObj;
            cadSession.ARMWrapperClass.SetGravity(gravitySettings.GetGravityArray());
            cadSession.ARMWrapperClass.SetTimeSettings(simulationSettings.Time_Start, simulationSettings.Time_End, simulationSettings.No_Of_Frames, simulationSettings.Error_Tolerance);

            foreach (CADPart cadPart in partsList)
            {
                cadPart.ConvertToARM();
            }
            foreach (CADJoint cadJoint in jointsList)
            {
                cadJoint.ConvertToARM();
            }
        }
        #endregion

        #region Frames
        /// <summary>
        /// Places every part at CurrentFrame, adds a trace point for each tracing marker and
        /// redraws the trace, and adds the view to a running recording.
        /// </summary>
        public void ShowFrame()
        {
            if (stateBeforePlayback == null)
                stateBeforePlayback = GetCurrentAssemblyState();

            foreach (CADPart cadPart in partsList)
            {
                cadPart.TransformToFrame(currentFrame);
            }

            if (showTraceTool != null)
            {
                foreach (CADMarker cadMarker in tracingMarkers)
                {
                    cadMarker.Update();
                    Matrix m = cadMarker.TransMatrixF;
                    cadMarker.TracePoints.Add(Point.Create(m[0, 3], m[1, 3], m[2, 3]));
                }
                showTraceTool.ShowTrace(tracingMarkers);
            }

            if (VideoRecorderGlobalClass.IsRecording)
                VideoRecorderGlobalClass.VideoCapture.CaptureFrame();
        }

        /// <summary>
        /// PopulateSimData only appends, so the frames of the last run are dropped before a new
        /// one.
        /// </summary>
        public void ClearSimulationData()
        {
            foreach (CADPart cadPart in partsList)
            {
                cadPart.SimDataListArray.Clear();
                cadPart.SimDataListMatrix.Clear();
            }
            simulation.FrameNoMax = 0;
            simulation.HasSimulationData = false;
            currentFrame = 0;
        }
        #endregion

        #region Trace
        /// <summary>
        /// Every marker with IsTracing (origin, CG and custom markers of parts, joint markers)
        /// starts a fresh trace, drawn by a ShowTraceTool on the active window.
        /// </summary>
        public void CheckAndEnableTrace()
        {
            tracingMarkers = new List<CADMarker>();
            foreach (CADPart cadPart in partsList)
            {
                AddTracingMarker(cadPart.CADOriginMarker);
                AddTracingMarker(cadPart.CADMassMarker);
                foreach (CADMarker cadMarker in cadPart.CADMarkersList)
                {
                    AddTracingMarker(cadMarker);
                }
            }
            foreach (CADJoint cadJoint in jointsList)
            {
                AddTracingMarker(cadJoint.CADMarker1);
                AddTracingMarker(cadJoint.CADMarker2);
            }

            showTraceTool = null;
            if (tracingMarkers.Count > 0)
            {
                showTraceTool = new ShowTraceTool();
                Window.ActiveWindow.SetTool(showTraceTool);
            }
        }

        private void AddTracingMarker(CADMarker _cadMarker)
        {
            if (_cadMarker.IsTracing)
            {
                _cadMarker.Trace();
                tracingMarkers.Add(_cadMarker);
            }
        }

        /// <summary>
        /// Stops adding trace points; the trace drawn so far stays until the next
        /// CheckAndEnableTrace.
        /// </summary>
        public void DisableTrace()
        {
            showTraceTool = null;
            tracingMarkers = new List<CADMarker>();
        }
        #endregion

        /// <summary>
        /// false switches off the design's enabled mating conditions, so the per-frame placements
        /// stand; true switches back on the ones it switched off.
        /// </summary>
        public void CheckAndEnableConstraints(bool _enable)
        {
            if (_enable)
            {
                foreach (MatingCondition condition in disabledConditions)
                {
                    condition.IsEnabled = true;
                }
                disabledConditions.Clear();
                return;
            }

            foreach (MatingCondition condition in cadInstance.MatingConditions)
            {
                if (condition.IsEnabled)
                {
                    condition.IsEnabled = false;
                    disabledConditions.Add(condition);
                }
            }
        }

        #region Assembly states
        private CADAssemblyState GetCurrentAssemblyState()
        {
            CADAssemblyState state = new CADAssemblyState();
            foreach (CADPart cadPart in partsList)
            {
                state.PartPlacementDictionary.Add(cadPart, cadPart.CADInstance.Placement);
            }
            return state;
        }

        /// <summary>
        /// After a run: the placements before it when the list is empty, then the placements of
        /// its last frame. States after the current one are dropped, as the run started from it.
        /// </summary>
        public void AddAssemblyState()
        {
            if (assemblyStateList.Count == 0)
            {
                assemblyStateList.Add(stateBeforeRun);
            }
            else
            {
                assemblyStateList.RemoveRange(assemblyStateIndex + 1, assemblyStateList.Count - assemblyStateIndex - 1);
            }

            CADAssemblyState endState = new CADAssemblyState();
            foreach (CADPart cadPart in partsList)
            {
                endState.PartPlacementDictionary.Add(cadPart, cadPart.SimDataListMatrix[simulation.FrameNoMax - 1]);
            }
            assemblyStateList.Add(endState);
            assemblyStateIndex = assemblyStateList.Count - 1;
        }

        /// <summary>
        /// Moves the index by _delta (ignored when it would leave the list) and puts that state's
        /// placements back; they become the placements the panel returns to on exit.
        /// </summary>
        public void UpdateAssemblyState(int _delta)
        {
            int index = assemblyStateIndex + _delta;
            if (index < 0 || index >= assemblyStateList.Count)
                return;

            assemblyStateIndex = index;
            PutBackAssemblyState(assemblyStateList[index]);
            stateBeforePlayback = null;
        }

        private static void PutBackAssemblyState(CADAssemblyState _state)
        {
            foreach (KeyValuePair<CADPart, Matrix> placement in _state.PartPlacementDictionary)
            {
                placement.Key.CADInstance.Placement = placement.Value;
            }
        }

        public int GetAssemblyStateListCount()
        {
            return assemblyStateList.Count;
        }
        #endregion

        #region Recording
        /// <summary>
        /// Starts a video file at the path and codec chosen in the recorder dialog, with the
        /// current view as its first frame; ShowFrame adds the others.
        /// </summary>
        public void StartRecording()
        {
            VideoRecorderGlobalClass.VideoCapture = new VideoCapture(VideoRecorderGlobalClass.FilePath, VideoRecorderGlobalClass.VideoCodec);
            VideoRecorderGlobalClass.IsRecording = true;
            VideoRecorderGlobalClass.VideoCapture.CaptureFrame();
        }

        public void StopRecording()
        {
            if (VideoRecorderGlobalClass.IsRecording)
            {
                VideoRecorderGlobalClass.IsRecording = false;
                VideoRecorderGlobalClass.VideoCapture.Stop();
                VideoRecorderGlobalClass.VideoCapture = null;
            }
        }
        #endregion

        /// <summary>
        /// Stops trace and recording, puts the placements from before playback back and switches
        /// the mating conditions on again.
        /// </summary>
        public void ExitMotionPanel()
        {
            DisableTrace();
            StopRecording();
            if (stateBeforePlayback != null)
            {
                PutBackAssemblyState(stateBeforePlayback);
                stateBeforePlayback = null;
            }
            CheckAndEnableConstraints(true);
        }

        #region Motion data
        /// <summary>
        /// The joint inputs are kept in an XML file beside the design file; null for a design that
        /// has no file.
        /// </summary>
        private string GetMotionDataPath()
        {
            string documentPath = cadInstance.Document.Path;
            if (string.IsNullOrEmpty(documentPath))
                return null;
            return Path.ChangeExtension(documentPath, ".solsaren.xml");
        }

        /// <summary>
        /// Writes every joint's inputs, each with its enabled flag, beside the design file.
        /// </summary>
        public void SaveMotionData()
        {
            string motionDataPath = GetMotionDataPath();
            if (motionDataPath == null)
                return;

            XmlDocument doc = new XmlDocument();
            XmlElement documentElement = doc.CreateElement("MotionData");
            doc.AppendChild(documentElement);
            foreach (CADJoint cadJoint in jointsList)
            {
                XmlElement jointElement = doc.CreateElement("Joint");
                jointElement.SetAttribute("Name", cadJoint.Name);
                foreach (JointInput jointInput in GetJointInputs(cadJoint))
                {
                    XmlElement jointInputElement;
                    if (jointInput is JointMotion)
                        jointInputElement = ((JointMotion)jointInput).GetXMLElement(doc, documentElement);
                    else if (jointInput is JointForceTorque)
                        jointInputElement = ((JointForceTorque)jointInput).GetXMLElement(doc, documentElement);
                    else if (jointInput is JointSpring)
                        jointInputElement = ((JointSpring)jointInput).GetXMLElement(doc, documentElement);
                    else
                        jointInputElement = ((JointDamper)jointInput).GetXMLElement(doc, documentElement);
                    jointInputElement.SetAttribute("IsEnabled", jointInput.IsEnabled ? "1" : "0");
                    jointElement.AppendChild(jointInputElement);
                }
                documentElement.AppendChild(jointElement);
            }
            doc.Save(motionDataPath);
        }

        /// <summary>
        /// Joints are matched by name and inputs by their label; anything without a match is left
        /// as it is.
        /// </summary>
        private void PopulateMotionDataFromXML(XmlDocument _doc)
        {
            foreach (XmlElement jointElement in _doc.DocumentElement.ChildNodes)
            {
                CADJoint cadJoint = jointsList.Find(joint => joint.Name == jointElement.GetAttribute("Name"));
                if (cadJoint == null)
                    continue;
                foreach (JointInput jointInput in GetJointInputs(cadJoint))
                {
                    XmlElement jointInputElement = jointElement[jointInput.Label];
                    if (jointInputElement == null)
                        continue;
                    if (jointInput is JointMotion)
                        ((JointMotion)jointInput).PopulateFromXML(jointInputElement);
                    else if (jointInput is JointForceTorque)
                        ((JointForceTorque)jointInput).PopulateFromXML(jointInputElement);
                    else if (jointInput is JointSpring)
                        ((JointSpring)jointInput).PopulateFromXML(jointInputElement);
                    else
                        ((JointDamper)jointInput).PopulateFromXML(jointInputElement);
                    jointInput.IsEnabled = jointInputElement.GetAttribute("IsEnabled") == "1";
                }
            }
        }
        #endregion
    }
}
