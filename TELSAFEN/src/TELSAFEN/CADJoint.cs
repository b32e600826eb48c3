/*
 * Represents a joint between two parts in a SpaceClaim assembly and turns its simulated force and
 * torque into plot data. PopulateCADItem creates the two markers from the two connected parts, and
 * Highlight later needs those markers to draw them and to select the joint's two geometric
 * objects. GetPlotData walks the simulation frames, asks the wrap object for a six-value
 * force/torque array per frame and reduces each array to one rounded number through the Force or
 * Torque and X, Y, Z or Magnitude choice. Static lookup tables map a pair of geometry kinds to a
 * joint, gear or tangent type; all instances share them, and each stays null until its Populate
 * method runs or a value is set. GetMatrixFFromGeometry classifies a picked edge, face or
 * coordinate system and gives its frame as a matrix, which ConvertAssemblyFrameToPartFrame can
 * move into a part's own coordinates.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Web.Services;
using System.Web.Services.Protocols;
using SpaceClaim.Api.V9;
using ARMWrapper;
using SpaceClaim.Api.V9.Geometry;
using ZedGraph;

using System.Collections.Generic;

using Geometry = SpaceClaim.Api.V9.Geometry.Geometry;

using BriveTor;
using Point = SpaceClaim.Api.V9.Geometry.Point;
using Line = SpaceClaim.Api.V9.Geometry.Line;

namespace TELSAFEN
{
    /// <summary>
    /// Fields are protected so derived joint classes can set them directly; the properties expose
    /// the same fields to other code without any checks.
    /// </summary>
    public class CADJoint : CADItem
    {

        protected Joint jointWrapObj; //Object of the corresponding wrapper class

        protected CADAssembly parentCADAssembly; //Parent CADAssembly in the tree hierarchy-

        protected CADAnyPart cadAnyPart1; //Points to one of the two CADParts the CADJoint connects

        protected CADAnyPart cadAnyPart2; //Points to the other

        protected CADMarker cadMarker1; //Is the first CADMarker associated with the CADJoint

        protected CADMarker cadMarker2; //Is the second CADMarker associated with the CADJoint

        protected int iconIndex; //Icon or image index

        /// <summary>
        /// Held as the base MatingCondition; Highlight only selects geometry when this is in fact a
        /// GeometricCondition.
        /// </summary>
        private MatingCondition cadInstance; // the actual joint instance in SC

        //TELSAFEN Joint Matrix Useful Dictionaries

        private static Dictionary<GeometryType, Dictionary<GeometryType, JointType>> jointMatrix;

        /// <summary>
        /// Keyed first by one geometry kind and then by the other, like the align table above it;
        /// filled by PopulateGearConditionJoints.
        /// </summary>
        private static Dictionary<GeometryType, Dictionary<GeometryType, GearType>> gearJointMatrix;

        /// <summary>
        /// Same two-level layout, filled by PopulateTangentConditionJoints.
        /// </summary>
        private static Dictionary<GeometryType, Dictionary<GeometryType, TangentType>> tangentJointMatrix;
        #region "Properties"

        public Joint WrapObj
        {
            get { return jointWrapObj; }
            set { jointWrapObj = value; }
        }

        public CADAssembly ParentCADAssembly
        {
            get { return parentCADAssembly; }
            set { parentCADAssembly = value; }
        }

        public CADAnyPart CADAnyPart1
        {
            get { return cadAnyPart1; }
            set { cadAnyPart1 = value; }
        }

        public CADAnyPart CADAnyPart2
        {
            get { return cadAnyPart2; }
            set { cadAnyPart2 = value; }
        }

        public CADMarker CADMarker1
        {
            get { return cadMarker1; }
            set { cadMarker1 = value; }
        }

        public CADMarker CADMarker2
        {
            get { return cadMarker2; }
            set { cadMarker2 = value; }
        }

        public int IconIndex
        {
            get { return iconIndex; }
            set { iconIndex = value; }
        }

        public MatingCondition CADInstance
        {
            get { return cadInstance; }
            set { cadInstance = value; }
        }

        #endregion

        /// <summary>
        /// Sets up the joint's markers, so cadAnyPart1 and cadAnyPart2 should be assigned first
        /// because each marker takes its parent part when it is created. Each call replaces both
        /// markers with new objects, so references to earlier markers no longer match cadMarker1
        /// and cadMarker2.
        /// </summary>
        public override void PopulateCADItem()
        {


            Trace.WriteLine("CADJointName: " + name);

            PopulateCADMarker1();
            PopulateCADMarker2();

        }

        /// <summary>
        /// Returns the fixed text "Name", not the name field that PopulateCADItem traces.
        /// </summary>
        public override string GetName()
        {

            return "Name";
        }

        /// <summary>
        /// The new marker is linked to whatever cadAnyPart1 holds at this moment, null included.
        /// </summary>
        private void PopulateCADMarker1()
        {

            cadMarker1 = new CADMarker();
            cadMarker1.ParentCADAnyPart = cadAnyPart1;
        }

        private void PopulateCADMarker2()
        {

            cadMarker2 = new CADMarker();
            cadMarker2.ParentCADAnyPart = cadAnyPart2;

        }

        private Matrix GetCADMarker1TransMatrixf()
        {

            return Matrix.Identity;

        }

        private Matrix GetCADMarker2TransMatrixf()
        {
            return Matrix.Identity;
        }

        public virtual void ShowMarker1()
        {

            
            
        }

        public virtual void ShowMarker2()
        {

            
        }

        public virtual void HighlightMarker1()
        {


        }

        public virtual void HighlightMarker2()
        {


        }


        #region Wrapper methods

        public override void ConvertToARM()
        {

        }        

        #endregion

        #region "Helper Methods"


        /// <summary>
        /// Must run after PopulateCADItem, since it calls Update on both markers and reads their
        /// TransMatrixF. It makes ShowMarkerTool the active tool of the active window, draws both
        /// markers at the assembly's marker size, then replaces the window selection.
        /// </summary>
        internal void Highlight()
        {

            //Highlight markers in Space Claim
            Window window = Window.ActiveWindow;
            ShowMarkerTool tool = new ShowMarkerTool();
            window.SetTool(tool);
            // Markers are refreshed first so they are shown where the parts are now.
            cadMarker1.Update();
            cadMarker2.Update();
            tool.ShowMarkers(cadMarker1.TransMatrixF, cadMarker2.TransMatrixF, TELSAFENGlobal.ActiveCADSession.CADAssembly.MarkerSize);

            // The selection is always replaced: when cadInstance is not a GeometricCondition, or
            // is null, the list stays empty and the previous selection is cleared.
            List<IDocObject> selection = new List<IDocObject>();

            // The as cast gives null for other condition types instead of throwing.
            GeometricCondition gc = cadInstance as GeometricCondition;
            if (gc != null)
            {
                selection.Add(gc.GeometricA);
                selection.Add(gc.GeometricB);

            }

            Window.ActiveWindow.ActiveContext.Selection = selection;

        }

        /// <summary>
        /// Returns a map from frame time to one plotted value, with one entry per frame that
        /// CheckFrame accepts; rejected frames leave gaps, not zeros. Keys must differ, so
        /// Dictionary.Add throws on a repeated time, for example when Time_Start equals Time_End
        /// with more than one frame; the finally block still suspends the simulation then.
        /// </summary>
        internal Dictionary<double, double> GetPlotData(JointGraphType _jointGraphType, string _valueGraphTypeString)
        {

            Dictionary<double, double> plotData = new Dictionary<double, double>();

            // Simulation and settings are read from the assembly reached through the parent's
            // session.
            CADSession cadSession = parentCADAssembly.CADSession;

            Simulation simulation = cadSession.CADAssembly.Simulation;

            SimulationSettings simulationSettings = cadSession.CADAssembly.SimulationSettings;

            // The simulation is resumed for the frame queries and suspended again after the loop,
            // also when the loop throws.
            simulation.ResumeSimulation();

            
            // Only the frame reading is inside try; ResumeSimulation runs before it, so an
            // exception from ResumeSimulation itself skips the SuspendSimulation call in finally.
            try
            {
                //Number of frames in time
                int noOfFrames = simulationSettings.No_Of_Frames;

                //Start time
                double timeStart = simulationSettings.Time_Start;

                //End time
                double timeEnd = simulationSettings.Time_End;

                //double Time difference
                double timeDiff = timeEnd - timeStart;

                //Time step size
                double timeStep = noOfFrames > 1 ? timeDiff / (noOfFrames - 1) : 0.0;

                // Frames are evenly spaced from Time_Start to Time_End inclusive: with start 0,
                // end 2 and 5 frames, timeStep is 0.5 and frame 3 lands at 0 + 0.5 * 2 = 1.0. A
                // single frame gives timeStep 0 and one point at Time_Start.
                double frameTime = 0.0;

                // The counter is Int16 because it is passed straight to
                // GetForceTorqueArrayFromWrapObject; the loop stops at Int16.MaxValue (32767) before it
                // would wrap round.
                Int16 frame = 1;

                double jointValue = 0.0;


                //Check if simulation has been carried out for frames
                if (noOfFrames > 0)
                {

                    //foreach frame
                    for (; frame > 0 && frame <= noOfFrames; frame += 1)
                    {

                        // frame starts at 1, so frame - 1 puts the first frame exactly on
                        // Time_Start. Because += on an Int16 is unchecked by default, with more
                        // than 32767 frames the counter wraps to -32768, and it is the frame > 0
                        // test that ends the loop then.
                        if (simulation.CheckFrame(frame))
                        {

                            //Get Frame time
                            frameTime = timeStart + (timeStep) * (frame - 1);

                            //Get Frame joint force
                            Array forceTorqueArray = GetForceTorqueArrayFromWrapObject(frame);

                            //Get the correct force torque value
                            jointValue = GetJointForceTorquePlotValue(forceTorqueArray, _jointGraphType, _valueGraphTypeString);

                            //Save data to PlotData
                            plotData.Add(frameTime, jointValue);

                        }

                    }
                }
            }
            finally
            {
                // This runs whether or not any frame was read, so the simulation always ends
                // suspended.
                simulation.SuspendSimulation();
            }

            return plotData;

        }

        /// <summary>
        /// The array the wrap object returns is read as three force components at indices
        /// 0 to 2 followed by three torque components at indices 3 to 5.
        /// </summary>
        protected virtual Array GetForceTorqueArrayFromWrapObject(Int16 _iFrame)
        {

            // Needs jointWrapObj to be set; GetPlotData calls this once per accepted frame, and an
            // override must keep the same six-value layout.
            return jointWrapObj.GetForceTorqueData(_iFrame);

        }

        /// <summary>
        /// Sends the force half (indices 0 to 2) or the torque half (3 to 5) of the array to the
        /// matching method; any other JointGraphType leaves 0.0. The result is rounded to six
        /// decimals, so 12.3456789 comes back as 12.345679, with exact midpoints going to even by
        /// Math.Round's default.
        /// </summary>
        internal double GetJointForceTorquePlotValue(Array _forceTorqueArray, JointGraphType _jointGraphType, string _valueGraphTypeString)
        {

            double plotValue = 0.0;

            switch (_jointGraphType)
            {

                case JointGraphType.Force:

                    plotValue = GetJointForcePlotValue(_forceTorqueArray, _valueGraphTypeString);

                    break;

                case JointGraphType.Torque:

                    plotValue = GetJointTorquePlotValue(_forceTorqueArray, _valueGraphTypeString);

                    break;

            }

            //Round to 6 digits
            plotValue = Math.Round(plotValue, 6);

            return plotValue;

        }

        /// <summary>
        /// The string match is exact and case-sensitive, so "x" or "magnitude" fall through and
        /// give 0.0. Each element is unboxed with a (Double) cast, so an array holding another
        /// numeric type such as float throws InvalidCastException.
        /// </summary>
        private double GetJointForcePlotValue(Array _forceTorqueArray, string _valueGraphTypeString)
        {

            double plotValue = 0.0;

            switch (_valueGraphTypeString)
            {

                case "X":

                    plotValue = (Double)_forceTorqueArray.GetValue(0);

                    break;


                case "Y":

                    plotValue = (Double)_forceTorqueArray.GetValue(1);

                    break;


                case "Z":

                    plotValue = (Double)_forceTorqueArray.GetValue(2);

                    break;


                case "Magnitude":

                    plotValue = GetMagnitudeFromXYZ((Double)_forceTorqueArray.GetValue(0),
                                                    (Double)_forceTorqueArray.GetValue(1),
                                                     (Double)_forceTorqueArray.GetValue(2));

                    break;

            }

            return plotValue;

        }

        /// <summary>
        /// Same mapping as the force method, shifted by three: X, Y and Z read indices 3, 4 and 5,
        /// Magnitude combines all three, and unmatched strings give 0.0.
        /// </summary>
        private double GetJointTorquePlotValue(Array _forceTorqueArray, string _valueGraphTypeString)
        {

            double plotValue = 0.0;

            switch (_valueGraphTypeString)
            {

                case "X":

                    plotValue = (Double)_forceTorqueArray.GetValue(3);

                    break;


                case "Y":

                    plotValue = (Double)_forceTorqueArray.GetValue(4);

                    break;


                case "Z":

                    plotValue = (Double)_forceTorqueArray.GetValue(5);

                    break;


                case "Magnitude":

                    plotValue = GetMagnitudeFromXYZ((Double)_forceTorqueArray.GetValue(3),
                                                    (Double)_forceTorqueArray.GetValue(4),
                                                     (Double)_forceTorqueArray.GetValue(5));

                    break;

            }

            return plotValue;

        }

        /// <summary>
        /// Euclidean length of the vector, never negative: for (1, 2, 2) it is sqrt(1 + 4 + 4) = 3.
        /// </summary>
        private double GetMagnitudeFromXYZ(double _x, double _y, double _z)
        {

            return ((Math.Sqrt(Math.Pow(_x, 2.0) + Math.Pow(_y, 2.0) + Math.Pow(_z, 2.0))));

        }

        #endregion



        #region "Joint Matrix"

        /// <summary>
        /// Setting replaces the table for every CADJoint at once; reading it before
        /// PopulateAlignConditionJoints or a set gives null.
        /// </summary>
        public static Dictionary<GeometryType, Dictionary<GeometryType, JointType>> JointMatrix
        {
            get { return CADJoint.jointMatrix; }
            set { CADJoint.jointMatrix = value; }
        }

        public static Dictionary<GeometryType, Dictionary<GeometryType, GearType>> GearJointMatrix
        {
            get { return CADJoint.gearJointMatrix; }
            set { CADJoint.gearJointMatrix = value; }
        }

        public static Dictionary<GeometryType, Dictionary<GeometryType, TangentType>> TangentJointMatrix
        {
            get { return CADJoint.tangentJointMatrix; }
            set { CADJoint.tangentJointMatrix = value; }
        }

        /// <summary>
        /// Builds a new table on each call, so repeated calls do not hit duplicate keys in Add.
        /// Among Line, Circle, Point, Cylinder, Plane and Sphere the table is symmetric, so the
        /// order of the two picks does not change the result: Line with Plane and Plane with Line
        /// both give LineInPlane. Cone has no entry and Frame pairs only with Frame, so any other
        /// lookup through the indexer throws KeyNotFoundException.
        /// </summary>
        public static void PopulateAlignConditionJoints()
        {

            jointMatrix = new Dictionary<GeometryType, Dictionary<GeometryType, JointType>>();

            //Create a dictionary add to jointMatrix
            jointMatrix.Add(GeometryType.Line, new Dictionary<GeometryType, JointType>());

            //Add values to GeometryTypeDict D1
            jointMatrix[GeometryType.Line].Add(GeometryType.Line, JointType.Cylindrical);
            jointMatrix[GeometryType.Line].Add(GeometryType.Circle, JointType.Cylindrical);
            jointMatrix[GeometryType.Line].Add(GeometryType.Point, JointType.PointInLine);
            jointMatrix[GeometryType.Line].Add(GeometryType.Cylinder, JointType.Cylindrical);
            jointMatrix[GeometryType.Line].Add(GeometryType.Plane, JointType.LineInPlane);
            // In every row a Sphere gets the same joint as a Point, and Circle and Cylinder rows
            // match the Line row entry for entry.
            jointMatrix[GeometryType.Line].Add(GeometryType.Sphere, JointType.PointInLine);

            //Create a dictionary add to jointMatrix
            jointMatrix.Add(GeometryType.Circle, new Dictionary<GeometryType, JointType>());

            //Add values to GeometryTypeDict D2           
            jointMatrix[GeometryType.Circle].Add(GeometryType.Line, JointType.Cylindrical);
            jointMatrix[GeometryType.Circle].Add(GeometryType.Circle, JointType.Cylindrical);
            jointMatrix[GeometryType.Circle].Add(GeometryType.Point, JointType.PointInLine);
            jointMatrix[GeometryType.Circle].Add(GeometryType.Cylinder, JointType.Cylindrical);
            jointMatrix[GeometryType.Circle].Add(GeometryType.Plane, JointType.LineInPlane);
            jointMatrix[GeometryType.Circle].Add(GeometryType.Sphere, JointType.PointInLine);

            //Create a dictionary add to jointMatrix
            jointMatrix.Add(GeometryType.Point, new Dictionary<GeometryType, JointType>());

            //Add values to GeometryTypeDict D3                   
            jointMatrix[GeometryType.Point].Add(GeometryType.Line, JointType.PointInLine);
            jointMatrix[GeometryType.Point].Add(GeometryType.Circle, JointType.PointInLine);
            jointMatrix[GeometryType.Point].Add(GeometryType.Point, JointType.Spherical);
            jointMatrix[GeometryType.Point].Add(GeometryType.Cylinder, JointType.PointInLine);
            jointMatrix[GeometryType.Point].Add(GeometryType.Plane, JointType.PointInPlane);
            jointMatrix[GeometryType.Point].Add(GeometryType.Sphere, JointType.Spherical);

            //Create a dictionary add to jointMatrix
            jointMatrix.Add(GeometryType.Cylinder, new Dictionary<GeometryType, JointType>());

            //Add values to GeometryTypeDict D4                
            jointMatrix[GeometryType.Cylinder].Add(GeometryType.Line, JointType.Cylindrical);
            jointMatrix[GeometryType.Cylinder].Add(GeometryType.Circle, JointType.Cylindrical);
            jointMatrix[GeometryType.Cylinder].Add(GeometryType.Point, JointType.PointInLine);
            jointMatrix[GeometryType.Cylinder].Add(GeometryType.Cylinder, JointType.Cylindrical);
            jointMatrix[GeometryType.Cylinder].Add(GeometryType.Plane, JointType.LineInPlane);
            jointMatrix[GeometryType.Cylinder].Add(GeometryType.Sphere, JointType.PointInLine);

            //Create a dictionary add to jointMatrix
            jointMatrix.Add(GeometryType.Plane, new Dictionary<GeometryType, JointType>());

            //Add values to GeometryTypeDict D5                 
            jointMatrix[GeometryType.Plane].Add(GeometryType.Line, JointType.LineInPlane);
            jointMatrix[GeometryType.Plane].Add(GeometryType.Circle, JointType.LineInPlane);
            jointMatrix[GeometryType.Plane].Add(GeometryType.Point, JointType.PointInPlane);
            jointMatrix[GeometryType.Plane].Add(GeometryType.Cylinder, JointType.LineInPlane);
            jointMatrix[GeometryType.Plane].Add(GeometryType.Plane, JointType.Planar);
            jointMatrix[GeometryType.Plane].Add(GeometryType.Sphere, JointType.PointInPlane);

            //Create a dictionary add to jointMatrix
            jointMatrix.Add(GeometryType.Sphere, new Dictionary<GeometryType, JointType>());

            //Add values to GeometryTypeDict D6   
            jointMatrix[GeometryType.Sphere].Add(GeometryType.Line, JointType.PointInLine);
            jointMatrix[GeometryType.Sphere].Add(GeometryType.Circle, JointType.PointInLine);
            jointMatrix[GeometryType.Sphere].Add(GeometryType.Point, JointType.Spherical);
            jointMatrix[GeometryType.Sphere].Add(GeometryType.Cylinder, JointType.PointInLine);
            jointMatrix[GeometryType.Sphere].Add(GeometryType.Plane, JointType.PointInPlane);
            jointMatrix[GeometryType.Sphere].Add(GeometryType.Sphere, JointType.Spherical);

            //Create a dictionary and add to jointMatrix
            jointMatrix.Add(GeometryType.Frame, new Dictionary<GeometryType, JointType>());

            //Add values to GeometryTypeDict D7   
            jointMatrix[GeometryType.Frame].Add(GeometryType.Frame, JointType.Rigid);

        }


        /// <summary>
        /// Covers only Plane, Cylinder and Cone, symmetric in the two picks. Pairs that exist but
        /// cannot mesh, such as Plane with Plane or Cylinder with Cone, are stored as GearType.None
        /// rather than left out, so those lookups succeed and give None, while Sphere, Line or
        /// Frame throw KeyNotFoundException.
        /// </summary>
        public static void PopulateGearConditionJoints()
        {

            gearJointMatrix = new Dictionary<GeometryType, Dictionary<GeometryType, GearType>>();

            //Create a dictionary add to jointMatrix
            gearJointMatrix.Add(GeometryType.Plane, new Dictionary<GeometryType, GearType>());

            //Add values to GeometryTypeDict D1
            gearJointMatrix[GeometryType.Plane].Add(GeometryType.Plane, GearType.None);
            gearJointMatrix[GeometryType.Plane].Add(GeometryType.Cylinder, GearType.RackPin);
            gearJointMatrix[GeometryType.Plane].Add(GeometryType.Cone, GearType.BevelRackPin);

            //Create a dictionary add to jointMatrix
            gearJointMatrix.Add(GeometryType.Cylinder, new Dictionary<GeometryType, GearType>());

            //Add values to GeometryTypeDict D2           
            gearJointMatrix[GeometryType.Cylinder].Add(GeometryType.Plane, GearType.RackPin);
            gearJointMatrix[GeometryType.Cylinder].Add(GeometryType.Cylinder, GearType.CylindricalGear);
            gearJointMatrix[GeometryType.Cylinder].Add(GeometryType.Cone, GearType.None);


            //Create a dictionary add to jointMatrix
            gearJointMatrix.Add(GeometryType.Cone, new Dictionary<GeometryType, GearType>());

            //Add values to GeometryTypeDict D5                 
            gearJointMatrix[GeometryType.Cone].Add(GeometryType.Plane, GearType.BevelRackPin);
            gearJointMatrix[GeometryType.Cone].Add(GeometryType.Cylinder, GearType.None);
            gearJointMatrix[GeometryType.Cone].Add(GeometryType.Cone, GearType.BevelGear);

        }

        /// <summary>
        /// Symmetric over Plane, Cylinder and Sphere, with Frame matched only to Frame as Rigid.
        /// Cylinder with Sphere is stored as TangentType.None, and unlike the gear table Cone has
        /// no entry.
        /// </summary>
        public static void PopulateTangentConditionJoints()
        {

            
            tangentJointMatrix = new Dictionary<GeometryType, Dictionary<GeometryType, TangentType>>();

            //Create a dictionary add to jointMatrix
            tangentJointMatrix.Add(GeometryType.Plane, new Dictionary<GeometryType, TangentType>());

            //Add values to GeometryTypeDict D1
            tangentJointMatrix[GeometryType.Plane].Add(GeometryType.Plane, TangentType.Planar);
            tangentJointMatrix[GeometryType.Plane].Add(GeometryType.Cylinder, TangentType.LineInPlane);
            tangentJointMatrix[GeometryType.Plane].Add(GeometryType.Sphere, TangentType.PointInPlane);

            //Create a dictionary add to jointMatrix
            tangentJointMatrix.Add(GeometryType.Cylinder, new Dictionary<GeometryType, TangentType>());

            //Add values to GeometryTypeDict D2           
            tangentJointMatrix[GeometryType.Cylinder].Add(GeometryType.Plane, TangentType.LineInPlane);
            tangentJointMatrix[GeometryType.Cylinder].Add(GeometryType.Cylinder, TangentType.RevCyl);
            tangentJointMatrix[GeometryType.Cylinder].Add(GeometryType.Sphere, TangentType.None);


            //Create a dictionary add to jointMatrix
            tangentJointMatrix.Add(GeometryType.Sphere, new Dictionary<GeometryType, TangentType>());

            //Add values to GeometryTypeDict D5                 
            tangentJointMatrix[GeometryType.Sphere].Add(GeometryType.Plane, TangentType.PointInPlane);
            tangentJointMatrix[GeometryType.Sphere].Add(GeometryType.Cylinder, TangentType.None);
            tangentJointMatrix[GeometryType.Sphere].Add(GeometryType.Sphere, TangentType.SphSph);

            //Create a dictionary add to jointMatrix

            tangentJointMatrix.Add(GeometryType.Frame, new Dictionary<GeometryType, TangentType>());

            //Add values to GeometryTypeDict D5                 
            tangentJointMatrix[GeometryType.Frame].Add(GeometryType.Frame, TangentType.Rigid);

        }


        /// <summary>
        /// Classifies the picked object and writes its frame into _transF and its kind into
        /// _entity; those two ref values are the only outputs. Curves give Line, Circle or Point,
        /// surfaces give Cylinder, Plane, Sphere or Cone. Any other shape leaves _entity as the
        /// caller passed it and maps the Frame made at the start. Errors are shown in a message box
        /// and the method returns normally, so _entity may already be set while _transF keeps the
        /// caller's value.
        /// </summary>
        public static void GetMatrixFFromGeometry(IHasShape _iHasShape, ref Matrix _transF, ref GeometryType _entity)
        {

            Geometry geo;
            Frame frame = new Frame();


            try
            {

                // get the shape and the correct transmatrix
                geo = _iHasShape.Shape.Geometry;

                // get the curve transmatrix of the selected edge

                if (geo is Curve)
                {

                    Curve curve = (Curve)geo;

                    if (curve is Line)
                    {

                        Line line = (Line)curve;
                        // A line carries only an origin and a direction, so a full frame is built
                        // around that direction.
                        frame = GetFrameFromLine(line);
                        _entity = GeometryType.Line;

                    }
                    else if (curve is Circle)
                    {

                        Circle circle = (Circle)curve;
                        frame = circle.Frame;
                        _entity = GeometryType.Circle;

                    }   
                    else if (curve is PointCurve)
                    {
                        // A point has no orientation of its own, so the frame uses world axes.
                        frame = GetFrameFromPoint(((PointCurve)curve).Point);
                        _entity = GeometryType.Point;
                    }
                }

                // get the surface transmatrix of the selected face
                else if (geo is Surface)
                {

                    Surface surface = (Surface)geo;

                    if (surface is Cylinder)
                    {
                        Cylinder cylinder = (Cylinder)surface;
                        frame = cylinder.Frame;
                        _entity = GeometryType.Cylinder;

                    }
                    else if (surface is Plane)
                    {

                        Plane plane = (Plane)surface;
                        frame = plane.Frame;
                        _entity = GeometryType.Plane;
                    }
                    else if (surface is Sphere)
                    {
                        Sphere sphere = (Sphere)surface;
                        frame = sphere.Frame;
                        _entity = GeometryType.Sphere;
                    }
                    else if (surface is Cone)
                    {
                        Cone cone = (Cone)surface;
                        frame = cone.Frame;
                        _entity = GeometryType.Cone;
                    }

                }

                // Checked after the geometry, so a coordinate system's own frame and the Frame
                // kind replace whatever its shape matched above.
                if (_iHasShape.Master is CoordinateSystem)
                {
                    CoordinateSystem coordinateSystem = (CoordinateSystem)_iHasShape.Master;
                    frame = coordinateSystem.Frame;
                    _entity = GeometryType.Frame;
                }

                // Reached for every shape, recognised or not, as long as nothing above threw.
                _transF = Matrix.CreateMapping(frame);

            }

            catch (Exception ex)
            {

                // Every exception is caught here, so a failed pick shows the full exception text
                // to the user instead of reaching the caller.
                MessageBox.Show("GetMatrixFFromGeometry:" + ex.ToString());

            }

        }

        /// <summary>
        /// The frame sits at the point with axes parallel to world X and Y, so its orientation says
        /// nothing about the geometry.
        /// </summary>
        private static Frame GetFrameFromPoint(Point _point)
        {

            Direction firstAxis = Direction.Create(1, 0, 0);
            Direction secondAxis = Direction.Create(0, 1, 0);
            return Frame.Create(_point, firstAxis, secondAxis);

        }

        /// <summary>
        /// Builds a frame whose third axis runs along the line. A helper axis, world X, or world Y
        /// when X is parallel to the line, is crossed with the line direction to give a first axis
        /// at right angles to the line, and the line crossed with that gives the second. Example:
        /// for a line along Z, directionTwo = Z x X = Y and directionThree = Z x Y = -X, and Y x -X
        /// = Z, back along the line.
        /// </summary>
        private static Frame GetFrameFromLine(Line _line)
        {

            Direction lineDirection = _line.Direction;

            Direction directionOne = Direction.Create(1, 0, 0);

            // Crossing parallel directions gives a zero vector, which has no direction, hence the
            // switch to world Y.
            if (directionOne.IsParallel(lineDirection))
            {

                directionOne = Direction.Create(0, 1, 0);

            }

            Direction directionTwo = Direction.Cross(lineDirection, directionOne);

            Direction directionThree = Direction.Cross(lineDirection, directionTwo);

            return Frame.Create(_line.Origin, directionTwo, directionThree);

        }

        /// <summary>
        /// Turns a frame matrix given in assembly coordinates into the coordinates of the given
        /// part by applying the inverse of the part's placement. Example: for a part placed with a
        /// pure shift of (10, 0, 0), a frame at assembly point (10, 0, 0) ends up at the part's
        /// origin. A CADAnyPart that is neither a CADAssembly nor a CADPart makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public static Matrix ConvertAssemblyFrameToPartFrame(Matrix _transF, CADAnyPart _cadAnyPart)
        {

            if (_cadAnyPart is CADAssembly)
            {

                // An assembly is taken to be in assembly coordinates already, so the matrix comes
                // back unchanged.
                return _transF;

            }

            else
            {

                CADPart cadPart = (CADPart)_cadAnyPart;

                Matrix cadPartPlacement = (cadPart.CADInstance).Placement;

                Matrix cadPartPlacementInverse = cadPartPlacement.Inverse;

                // Matrix products do not commute, so the inverse placement has to stay on the left
                // of _transF.
                return cadPartPlacementInverse * _transF;

            }
        }
        #endregion

    }
}
