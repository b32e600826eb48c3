/*
 * Represents a marker frame attached either to a part or to the whole assembly. Its pose relative
 * to the parent (transMatrixf) is composed with the parent's placement into transMatrixF, which is
 * used for display. ConvertToARM creates the matching wrapper marker and sends it the name and the
 * relative pose. After a run, GetPlotData resumes that design's simulation and reads each stored
 * frame through the wrapper, turning position, velocity or acceleration components into a
 * time-keyed series. parentCADAnyPart and transMatrixf must be set before PopulateCADItem or
 * Highlight. ConvertToARM must run before GetPlotData or TransformToMarkerFrame, because both read
 * through markerWrapObj.
 */
using System;
using SpaceClaim;
using SpaceClaim.Api.V9;
using SpaceClaim.Api.V9.Drawing;
using SpaceClaim.Api.V9.Extensibility;
using SpaceClaim.Api.V9.Geometry;
using System.Drawing;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Diagnostics;
using ARMWrapper;
using System.Xml;
using System.IO;
using ZedGraph;
using Point = SpaceClaim.Api.V9.Geometry.Point;


namespace TELSAFEN
{
    /// <summary>
    /// Summary description for CADMarker.
    /// </summary>
    public class CADMarker : CADItem
    {
        protected CoordinateSystem cadInstance;
        /// <summary>
        /// Handle to this marker inside the ARM wrapper. It stays null until ConvertToARM assigns
        /// it.
        /// </summary>
        protected Marker markerWrapObj;
        /// <summary>
        /// Holds either a CADPart or a CADAssembly. Each method that uses it tests for one of the
        /// two types and casts to the other, so any other CADAnyPart subtype fails the cast.
        /// </summary>
        protected CADAnyPart parentCADAnyPart;
        
        /// <summary>
        /// Written by name into the trace XML from GetXMLStringForTrace.
        /// </summary>
        protected Color traceColor = Color.Maroon;

        /// <summary>
        /// Array forms kept beside the matrices. Nothing in this class reads or fills them apart
        /// from their accessors.
        /// </summary>
        protected double[] transArrayf;
        protected double[] transArrayF;
        /// <summary>
        /// Pose relative to the parent. It is the right-hand factor when transMatrixF is built and
        /// the value sent to the wrapper as MFf.
        /// </summary>
        protected Matrix transMatrixf;
        /// <summary>
        /// Parent placement composed with transMatrixf. PopulateTransMatrixF and Update recompute
        /// it, so a value assigned through the property lasts only until the next such call.
        /// </summary>
        protected Matrix transMatrixF;

        protected bool isTracing;
        /// <summary>
        /// Trace replaces this with a new empty list, which drops any earlier points.
        /// </summary>
        protected List<Point> tracePoints;

        
        public CoordinateSystem CADInstance
        {
            get
            {
                return this.cadInstance;
            }
            set
            {
                this.cadInstance = value;
            }
        }

        public Marker WrapObj
        {
            get
            {
                return this.markerWrapObj;
            }
            set
            {
                this.markerWrapObj = value;
            }

        }

        public CADAnyPart ParentCADAnyPart
        {
            get
            {
                return this.parentCADAnyPart;
            }
            set
            {
                this.parentCADAnyPart = value;
            }
        }
    
        public double[] TransArrayf
        {
            get
            {
                return this.transArrayf;
            }
            set
            {
                this.transArrayf = value;
            }
        }

        public double[] TransArrayF
        {
            get
            {
                return this.transArrayF;
            }
            set
            {
                this.transArrayF = value;
            }
        }

        public Matrix TransMatrixf
        {
            get
            {
                return this.transMatrixf;
            }
            set
            {
                this.transMatrixf = value;
            }
        }

        public Matrix TransMatrixF
        {
            get
            {
                return this.transMatrixF;
            }
            set
            {
                this.transMatrixF = value;
            }
        }

        public bool IsTracing
        {
            get
            {
                return this.isTracing;
            }
            set
            {
                this.isTracing = value;
            }
        }

        public List<Point> TracePoints
        {
            get
            {
                return this.tracePoints;
            }
            set
            {
                this.tracePoints = value;
            }

        }

        public Color TraceColor
        {
            get
            {
                return this.traceColor;
            }
            set
            {
                this.traceColor = value;
            }
        }

        /// <summary>
        /// Builds the composite transform first. PopulateClientGeometry has no body, so the
        /// composite matrix is the only state this produces.
        /// </summary>
        public override void PopulateCADItem()
        {
            this.PopulateTransMatrixF();
            this.PopulateClientGeometry();

        }

        /// <summary>
        /// For an assembly parent, the left factor is the assembly origin marker's own
        /// transMatrixF, so that marker must already be populated. For a part parent, the left
        /// factor is the instance placement. In the product, transMatrixf is applied to a point
        /// first, taking marker coordinates to parent coordinates, and the parent factor is applied
        /// after that.
        /// </summary>
        public void PopulateTransMatrixF()
        {
            if (this.parentCADAnyPart is CADAssembly)
            {
                this.transMatrixF = this.parentCADAnyPart.CADOriginMarker.transMatrixF * this.transMatrixf;
            }
            else
            {
                this.transMatrixF = ((CADPart)this.parentCADAnyPart).CADInstance.Placement * this.transMatrixf;
            }
        }

        private void PopulateClientGeometry()
        {
        }

        public void Draw()
        {
        }

        /// <summary>
        /// Refreshes the composite only for part-parented markers. A marker on the assembly keeps
        /// whatever transMatrixF was last computed.
        /// </summary>
        public void Update()
        {
            if (this.parentCADAnyPart is CADPart)
            {
                this.transMatrixF = ((CADPart)this.parentCADAnyPart).CADInstance.Placement * this.transMatrixf;
            }
        }

        /// <summary>
        /// Recomputes the composite so the displayed marker follows the current placement. It then
        /// installs a fresh ShowMarkerTool in the active window and draws the marker at the active
        /// session's marker size. For a part parent the part is highlighted as well; for an
        /// assembly only the marker is shown.
        /// </summary>
        public void Highlight()
        {
            this.PopulateTransMatrixF();
            Window _window = Window.ActiveWindow;
            ShowMarkerTool _showMarkerTool = new ShowMarkerTool();
            _window.SetTool(_showMarkerTool);
            
            _showMarkerTool.ShowMarker(transMatrixF, TELSAFENGlobal.ActiveCADSession.CADAssembly.MarkerSize);

            // To show only marker
            if (this.parentCADAnyPart is CADAssembly)
                return;

            ((CADPart)this.parentCADAnyPart).Highlight();
        }

        public void Trace()
        {
            
            // Only the point list is reset here; isTracing is left as it was.
            this.tracePoints = new List<Point>();
        }

        /// <summary>
        /// Builds a document holding a version 1.0 declaration and a single TraceColor element
        /// under Document. Color.Name gives the name of a known color, such as Maroon for the
        /// default, and a hex ARGB string for a color without a name.
        /// </summary>
        public string GetXMLStringForTrace()
        {
            XmlDocument xmlDocument = new System.Xml.XmlDocument();
            System.Xml.XmlDeclaration xmlDeclaration = xmlDocument.CreateXmlDeclaration("1.0", null, null);

            xmlDocument.AppendChild(xmlDeclaration);
            XmlElement documentElement = xmlDocument.CreateElement("Document");

            xmlDocument.AppendChild(documentElement);

            XmlElement traceColorElement = xmlDocument.CreateElement("TraceColor");
            traceColorElement.InnerText = this.traceColor.Name;
            documentElement.AppendChild(traceColorElement);

            return xmlDocument.OuterXml;
        }

        /// <summary>
        /// Adds a wrapper marker under the parent's wrapper part, using the part or the assembly,
        /// and fills it. Exceptions are shown in a message box and swallowed, so if AddMarker
        /// throws, markerWrapObj keeps its previous value.
        /// </summary>
        public override void ConvertToARM()
        {
            try
            {
                Marker _marker;
                if (this.parentCADAnyPart is CADPart)
                {

                    _marker = ((AnyPart)((CADPart)this.parentCADAnyPart).WrapObj).AddMarker();
                }
                else
                    _marker = ((AnyPart)((CADAssembly)this.parentCADAnyPart).WrapObj).AddMarker();
                // Must be assigned before PopulateWrapObject runs, because that method writes
                // through this field.
                this.markerWrapObj = _marker;
                this.PopulateWrapObject();
            }
            catch (Exception ex)
            {
                MessageBox.Show("CADMarker_ConvertToARM :" + ex.ToString());
            }
        }

        /// <summary>
        /// Sends the relative transform rather than the composite, so the wrapper receives the pose
        /// relative to the parent.
        /// </summary>
        private void PopulateWrapObject()
        {
            this.markerWrapObj.SetName(this.name);

            System.Array _arrayMFf = this.GetMarkerTransformationf();
            this.markerWrapObj.SetMFf(_arrayMFf);
        }

        private System.Array GetMarkerTransformationf()
        {
            return TELSAFENGlobal.GetArrayFromMatrix(transMatrixf);
        }

        /// <summary>
        /// Returns one entry for each frame that CheckFrame accepts, keyed by that frame's time;
        /// rejected frames are skipped rather than filled with zero. Example: Time_Start 0,
        /// Time_End 2 and 5 frames give a step of 2 / 4 = 0.5, so frame 3 maps to 0 + 0.5 × 2 =
        /// 1.0.
        /// </summary>
        internal Dictionary<double,double> GetPlotData(BriveTor.MarkerGraphType _markerGraphType , string _valueGraphTypeString)
        {
            //Step1. Generate points
            Dictionary<double, double> resultDict = new Dictionary<double, double>();
            // The run read is the one of this marker's own design, which need not be the active one.
            CADSession cadSession = parentCADAnyPart is CADPart ? ((CADPart)parentCADAnyPart).ParentCADAssembly.CADSession : ((CADAssembly)parentCADAnyPart).CADSession;
            // Both the simulation and its settings come from that session's assembly.
            BriveTor.Simulation simulation = cadSession.CADAssembly.Simulation;
            BriveTor.SimulationSettings simulationSettings = cadSession.CADAssembly.SimulationSettings;

            // The simulation is resumed to read frame data and suspended again before returning,
            // also when an exception is thrown in between.
            simulation.ResumeSimulation();

            try
            {
                int noOfFrames = simulationSettings.No_Of_Frames;
                double timeStart = simulationSettings.Time_Start;
                double timeEnd = simulationSettings.Time_End;
                double timeInterval = timeEnd - timeStart;

                // A single frame has no step and is plotted at the start time; with 0 frames the loop
                // never runs.
                double timeStep = noOfFrames > 1 ? timeInterval / (noOfFrames - 1) : 0.0;
                double time = 0;
                // Frames are numbered from 1. Because i is a short, the i > 0 test ends the loop
                // if the increment wraps past 32767, so frames above that are not read.
                short i = 1;

                double plotValue = 0;

                if (noOfFrames > 0)
                {

                    for (; i > 0 && i <= noOfFrames; i++)
                    {
                        if (simulation.CheckFrame(i))
                        {
                            time = timeStart + (timeStep * (i -1));
                            System.Array _fullTransformationArray = this.GetTransformArrayFromWrapObj(i);
                            // This is transformation matrix in ground frame
                            plotValue = GetGraphPlotValue(_fullTransformationArray, _markerGraphType, _valueGraphTypeString);
                            // Dictionary.Add throws on a repeated time, which happens when
                            // Time_End equals Time_Start and there is more than one frame. In that
                            // case the finally block still suspends the simulation and the
                            // exception propagates.
                            resultDict.Add(time, plotValue); 
                        }
                    }
                }
            }
            finally
            {
                simulation.SuspendSimulation();
            }
            return resultDict;
        }

        /// <summary>
        /// Virtual so that CADMassMarker can read from its own wrapper object instead of
        /// markerWrapObj.
        /// </summary>
        protected virtual System.Array GetTransformArrayFromWrapObj(short _iFrame)
        {
            // Get 28 length array: its first 16 values are the 4x4
            // transform in row order, so the translation is at 3, 7 and 11; velocity is at 16 to
            // 18 and acceleration at 22 to 24.
            return this.markerWrapObj.GetPos4by4VelAccData(_iFrame);
        }

        /// <summary>
        /// Dispatches on the quantity and rounds the result to 6 decimals. An enum value not listed
        /// here leaves 0.
        /// </summary>
        protected double GetGraphPlotValue(System.Array _fullTransformArray, BriveTor.MarkerGraphType _markerGraphType, string _valueGraphTypeString)
    {
            double resultValue = 0;

            switch (_markerGraphType)
            {
                    //Position
                case BriveTor.MarkerGraphType.Position:
                    resultValue = GetPositionPlotValue(_fullTransformArray, _valueGraphTypeString);
                    break;

                case BriveTor.MarkerGraphType.Velocity:
                    //Velocity-LinearVelocity wrt Ground
                    resultValue = GetVelocityPlotValue(_fullTransformArray, _valueGraphTypeString);
                    break;

                case BriveTor.MarkerGraphType.Acceleration:
                    //Acceleration-Inertial
                    resultValue = GetAccelerationPlotValue(_fullTransformArray, _valueGraphTypeString);
                    break;
            }
            
            resultValue = Math.Round(resultValue, 6);

            return resultValue;
        }

        /// <summary>
        /// Reads the translation column of the row-order 4x4 matrix. Matching is case-sensitive,
        /// and a string other than X, Y, Z or Magnitude yields 0.
        /// </summary>
        protected double GetPositionPlotValue(System.Array _fullTransformArray, string _valueGraphTypeString)
        {
            double resultValue = 0;

            switch (_valueGraphTypeString)
            {
                    //X
                case "X":
                    resultValue = (double)_fullTransformArray.GetValue(3);
                    break;
                //Y
                case "Y":
                    resultValue = (double)_fullTransformArray.GetValue(7);
                    break;
                //Z
                case "Z":
                    resultValue = (double)_fullTransformArray.GetValue(11);
                    break;

                //Magnitude
                case "Magnitude":
                    resultValue = GetMagnitudeFromXYZ((double)_fullTransformArray.GetValue(3), (double)_fullTransformArray.GetValue(7), (double)_fullTransformArray.GetValue(11));
                    break;
            }
            return resultValue;
        }

        /// <summary>
        /// Uses the same component selection as position, but reads indices 16 to 18.
        /// </summary>
        protected double GetVelocityPlotValue(System.Array _fullTransformArray, string _valueGraphTypeString)
        {
            double resultValue = 0;

            switch (_valueGraphTypeString)
            {
                    //X
                case "X":
                    resultValue = (double)_fullTransformArray.GetValue(16);
                    break;
                //Y
                case "Y":
                    resultValue = (double)_fullTransformArray.GetValue(17);
                    break;
                //Z
                case "Z":
                    resultValue = (double)_fullTransformArray.GetValue(18);
                    break;

                //Magnitude
                case "Magnitude":
                    resultValue = GetMagnitudeFromXYZ((double)_fullTransformArray.GetValue(16), (double)_fullTransformArray.GetValue(17), (double)_fullTransformArray.GetValue(18));
                    break;
            }
            return resultValue;
        }

        /// <summary>
        /// Uses the same component selection as position, but reads indices 22 to 24.
        /// </summary>
        protected double GetAccelerationPlotValue(System.Array _fullTransformArray, string _valueGraphTypeString)
        {
            double resultValue = 0;

            switch (_valueGraphTypeString)
            {
                    //X
                case "X":
                    resultValue = (double)_fullTransformArray.GetValue(22);
                    break;
                //Y
                case "Y":
                    resultValue = (double)_fullTransformArray.GetValue(23);
                    break;
                //Z
                case "Z":
                    resultValue = (double)_fullTransformArray.GetValue(24);
                    break;

                //Magnitude
                case "Magnitude":
                    resultValue = GetMagnitudeFromXYZ((double)_fullTransformArray.GetValue(22), (double)_fullTransformArray.GetValue(23), (double)_fullTransformArray.GetValue(24));
                    break;
            }
            return resultValue;
        }

        /// <summary>
        /// Euclidean length; for example, 3, 4 and 0 give 5.
        /// </summary>
        protected double GetMagnitudeFromXYZ(double _x, double _y, double _z)
        {
            return Math.Sqrt(Math.Pow(_x, 2) + Math.Pow(_y, 2) + Math.Pow(_z, 2));
        }

        /// <summary>
        /// Expects at least six values, forming two vectors in the ground frame at indices 0 to 2
        /// and 3 to 5. It reads this frame's transform through GetPos4by4VelAccData2 and applies
        /// the inverse to both vectors. The result is returned in the same six-value layout.
        /// </summary>
        internal System.Array TransformToMarkerFrame(System.Array _vectorArrayF , short _iFrame)
        {
            // Transform _vectorArrayF which is in glob frame to marker-j frame
            // Step 1. Get Vectors from the Array
            SpaceClaim.Api.V9.Geometry.Vector _rVector = SpaceClaim.Api.V9.Geometry.Vector.Create((double)_vectorArrayF.GetValue(0), (double)_vectorArrayF.GetValue(1), (double)_vectorArrayF.GetValue(2));
            SpaceClaim.Api.V9.Geometry.Vector _fVector = SpaceClaim.Api.V9.Geometry.Vector.Create((double)_vectorArrayF.GetValue(3), (double)_vectorArrayF.GetValue(4), (double)_vectorArrayF.GetValue(5));

            // Get the transformation matrix and velocity and acceloration
            double[] _4x4TransformArray = new double[16];

            double[] _fullTransformArray = this.markerWrapObj.GetPos4by4VelAccData2(_iFrame);
            // Only the pose is copied; the velocity and acceleration values after index 15 are not
            // used here.
            System.Array.Copy(_fullTransformArray, 0, _4x4TransformArray, 0, 16);

            // Convert _4x4TransformArray to matrix
            SpaceClaim.Api.V9.Geometry.Matrix _transformationMatrix = TELSAFENGlobal.GetMatrixFromArray(_4x4TransformArray);


            SpaceClaim.Api.V9.Geometry.Vector _rVectorM = _transformationMatrix.Inverse * _rVector;
            SpaceClaim.Api.V9.Geometry.Vector _fVectorM = _transformationMatrix.Inverse * _fVector;
           

            return new double[] { _rVectorM.X, _rVectorM.Y, _rVectorM.Z, _fVectorM.X, _fVectorM.Y, _fVectorM.Z };
        }
    }
}
