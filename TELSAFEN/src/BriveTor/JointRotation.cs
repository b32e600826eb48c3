/*
 * Builds the solver-side rotation driver for a revolute or cylindrical joint, and later reads its
 * results back for plotting. ConvertToARM must run first. It creates the rotation object on the
 * joint's wrapper, names the rotation and its two markers, and attaches the markers. It then sets
 * a motion expression in radians built from GetEquation, which picks one of four input modes.
 * Graph-driven input becomes either a spline call or a sum of smoothed straight segments.
 * GetPlotData steps through the simulation frames and pairs each frame's time with a force or
 * torque value read through wrapObj.
 */
namespace BriveTor {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using ARMWrapper;
    using ZedGraph;
    using TELSAFEN;

    public class JointRotation : JointMotion {

        /// <summary>
        /// Solver-side rotation object. It is null until ConvertToARM runs, so
        /// GetForceTorqueArrayFromWrapObject and GetPlotData depend on that call having happened
        /// first.
        /// </summary>
        private RotationalMotion wrapObj;
        /// <summary>
        /// Holds either joint type; the cylindrical constructor stores into this field, so a
        /// cylindrical joint is assignable to CADRevoluteJoint.
        /// </summary>
        private CADRevoluteJoint parentCADJoint;

        public JointRotation(CADRevoluteJoint _joint) {

            parentCADJoint = _joint;
            label = "Rotation";
        }

        public JointRotation(CADCylindricalJoint _joint) {
            parentCADJoint = _joint;
            label = "Rotation";
        }

        /// <summary>
        /// Returns the motion expression without the current-angle term that PopulateWrapObject may
        /// append. Degree inputs are converted to radians here. An input type outside these four
        /// cases yields an empty string.
        /// </summary>
        public override string GetEquation() {
            string equation = "";
            double value_Radian, amplitude_Radian, offset_Radian;

            switch (jointInputValueType) {
                case JointInputValueType.Constant:
                    // The constant is multiplied by time, so the angle grows steadily; for example
                    // 90 degrees becomes about 1.5708 times time.
                    value_Radian = CADSession.ConvertDegreeToRadians(m_value);
                    equation = CADSession.GetValidString(value_Radian) + "*time";
                    break;

                case JointInputValueType.Periodic:
                    amplitude_Radian = CADSession.ConvertDegreeToRadians(amplitude);
                    offset_Radian = CADSession.ConvertDegreeToRadians(offset);
                    // The offset is subtracted inside the sine as a phase. The frequency is passed
                    // without conversion, as cycles per time unit, because it is multiplied by
                    // 2*pi.
                    equation = CADSession.GetValidString(amplitude_Radian) + "*sin(2*pi*" + CADSession.GetValidString(frequency) + "*time-" + CADSession.GetValidString(offset_Radian) + ")";
                    break;

                case JointInputValueType.Equation:
                    // A user equation is passed through as written, with no unit conversion.
                    equation = this.equation;
                    break;

                case JointInputValueType.InputGrapher:
                    equation = GetInputGraphEquation();
                    break;

            }
            return equation;
        }

        private void PopulateCADItem() {
            PopulateCADMarker1();
            PopulateCADMarker2();
        }

        /// <summary>
        /// Builds a fresh marker on the joint's first part, gives it the joint's first marker
        /// transform, then lets it populate itself; PopulateCADMarker2 does the same for the second
        /// part.
        /// </summary>
        private void PopulateCADMarker1() {
            cadMarker1 = new CADMarker();
            cadMarker1.ParentCADAnyPart = parentCADJoint.CADAnyPart1;
            cadMarker1.TransMatrixf = parentCADJoint.CADMarker1.TransMatrixf;
            cadMarker1.PopulateCADItem();
        }

        private void PopulateCADMarker2() {
            cadMarker2 = new CADMarker();
            cadMarker2.ParentCADAnyPart = parentCADJoint.CADAnyPart2;
            cadMarker2.TransMatrixf = parentCADJoint.CADMarker2.TransMatrixf;
            cadMarker2.PopulateCADItem();
        }

        public override void ConvertToARM() {
            PopulateCADItem();
            // The cylindrical test must come first because a cylindrical joint is also a
            // CADRevoluteJoint; the cast reaches WrapObj as declared on the cylindrical type.
            if (parentCADJoint is CADCylindricalJoint) {
                wrapObj = ((CADCylindricalJoint)parentCADJoint).WrapObj.AddRotation();
            }
            else if (parentCADJoint != null) {
                wrapObj = parentCADJoint.WrapObj.AddRotation();
            }

            PopulateWrapObject();
        }

        private void PopulateWrapObject() {
            name = parentCADJoint.Name + ":Rotation";
            wrapObj.SetName(name);
            Trace.WriteLine("JointRotation_PopulateWrapObject :" + name);
            //no of cadmarkers should be equal to the no of cadmarkers of the joint (usually 1 or 2)
            cadMarker1 = parentCADJoint.CADMarker1;
            cadMarker2 = parentCADJoint.CADMarker2;

            cadMarker1.Name = name + ":I";
            cadMarker2.Name = name + ":J";

            // Markers are converted before their WrapObj values are handed to the rotation object
            // on the next lines.
            cadMarker1.ConvertToARM();
            cadMarker2.ConvertToARM();
            
            wrapObj.SetMarkerI(cadMarker1.WrapObj);
            wrapObj.SetMarkerJ(cadMarker2.WrapObj);

            // The current X angle between the joint's markers is the starting angle that offset
            // expressions are built on.
            double relative_angle = parentCADJoint.GetAngleXBetweenMarkers();
            string valid_string = CADSession.GetValidString(relative_angle);

            string equation="";
            // Graph and equation input add the current angle only when their relative flag is set.
            // Constant and periodic input always add it, so for example periodic motion oscillates
            // about the present angle.
            if (jointInputValueType == JointInputValueType.InputGrapher) {
                if (inputGraph.IsEquationRelativeToCurrentValue) {
                    equation = GetEquation() + "+" + valid_string;
                } else {
                    equation = GetEquation();
                }
            } else if (jointInputValueType == JointInputValueType.Equation) {
                if (isEquationRelativeToCurrentValue) {
                    equation = GetEquation() + "+" + valid_string;
                }
                else {
                    equation = GetEquation();
                }
            }
            else {
                equation = GetEquation() + "+" + valid_string;
            }
            wrapObj.SetRotation(equation);
        }

        /// <summary>
        /// Returns a Dictionary of time and the corresponding plot value
        /// </summary>
        internal override Dictionary<double, double> GetPlotData(JointGraphType _jointGraphType, string _valueGraphTypeString) {

            //Creating the Data Set 
            Dictionary<double, double> dataSet = new Dictionary<double, double>();

            // Results come from the assembly-wide simulation. Resuming it here is paired with the
            // suspend in finally, so it is suspended again even if reading a frame throws.
            CADSession cadSession = parentCADJoint.ParentCADAssembly.CADSession;
            Simulation simulation = cadSession.CADAssembly.Simulation;
            SimulationSettings simulationSettings = cadSession.CADAssembly.SimulationSettings;

            simulation.ResumeSimulation();
            try
            {
                int numberOfPoints = simulationSettings.No_Of_Frames;
                double timeStart = simulationSettings.Time_Start, timeEnd = simulationSettings.Time_End;
                double totalTime = timeEnd - timeStart;
                // Frames are evenly spaced and include both ends. For example, start 0, end 2 and 5
                // frames give a step of 0.5 and times 0, 0.5, 1, 1.5, 2. A single frame is at the start.
                double timeDelta = numberOfPoints > 1 ? totalTime / ((double)numberOfPoints - 1.0) : 0.0;
                double time = 0;
                // This simulation is just to get the forces and JointForceTorques
                short iFrame = 1;
                double jointForceTorquePlotValue = 0;
                if (numberOfPoints > 0) {
                    // Frames count from 1. The iFrame > 0 test ends the loop if the short counter
                    // wraps past 32767 before reaching numberOfPoints.
                    for (; iFrame > 0 && iFrame <= numberOfPoints; iFrame++) {
                        // Frames that fail CheckFrame are skipped, so the result can have fewer
                        // entries than there are frames.
                        if (simulation.CheckFrame(iFrame)) {
                            time = timeStart + (timeDelta * (double)(iFrame - 1));
                            Array arrForceTorque = GetForceTorqueArrayFromWrapObject(iFrame);
                            jointForceTorquePlotValue = GetJointForceTorquePlotValue(arrForceTorque, _jointGraphType, _valueGraphTypeString);
                            // Dictionary.Add throws on a repeated key, so with several frames the
                            // start and end times must differ.
                            dataSet.Add(time, jointForceTorquePlotValue);
                        }
                    }
                }
            }
            finally
            {
                simulation.SuspendSimulation();
            }

            return dataSet;
        }

        protected override Array GetForceTorqueArrayFromWrapObject(short _iFrame) {
            return wrapObj.GetForceTorqueData(_iFrame);
        }

        /// <summary>
        /// A custom trajectory is interpolated by a spline through the points; otherwise the points
        /// are joined by straight segments.
        /// </summary>
        protected override string GetInputGraphEquation() {
            if (inputGraph.IsCustomTrajectory) {
                return GetInputGraphEquationCustomTrajectorySpline();
            }else {
                return GetInputGraphEquationCombinedLinearRamp();
            }
               }

        /// <summary>
        /// combining linear ramp into one equation.
        /// </summary>
        private string GetInputGraphEquationCombinedLinearRamp() {
            // Each segment is gated by (1/pi)(arctan(k(t-x1)) - arctan(k(t-x2))), with k the
            // steepness. The gate is close to 1 between the segment's two times and close to 0
            // outside, and it multiplies the straight line through the segment's end points. With
            // fewer than two points the loop never runs and an empty string is returned.
            double steepness = 1000;
            string equation = "";
            string x1, x2;
            int size = inputGraph.PlotPoints.Count;
            for (int i = 1; i < size; i++) {
                string t;
                double t1 = inputGraph.PlotPoints[i - 1].X;
                x1 = CADSession.GetValidString(t1);
                double t2 = inputGraph.PlotPoints[i].X;
                x2 = CADSession.GetValidString(t2);

                double y1 = inputGraph.PlotPoints[i - 1].Y;
                string valid_string1 = CADSession.GetValidString(y1);
                double y2 = inputGraph.PlotPoints[i].Y;
                string valid_string2 = CADSession.GetValidString(y2);

                
                if (i == 1) {
                    // The opening brackets are added once, before the first segment; the matching
                    // closing brackets come with the degree-to-radian factor after the hold term.
                    equation = "((";
                }
                // Inside the loop i is always below size, so every segment is appended and
                // followed by a plus that the next term completes.
                if (i < size ) {
                    // For points (0,0) and (1,90), the line is 90*time inside 0..1. At time 1 this
                    // gate gives one half and the hold gate gives one half, so the sum is 45+45 =
                    // 90 degrees, or about 1.5708 after conversion.
                    equation = equation + "(((1/pi)*(arctan(" + steepness + "*(time - " + x1 + 
                        ")) - arctan(" + steepness + "*(time - " + x2 +"))))*(((" +valid_string2 +" - " + valid_string1 + ")/(" + x2 +" - " + x1 + "))*(time - " + x1 + ") + " + valid_string1 + "))";
                    equation += "+";
                }

                if(i == size - 1){ 
                    // After the last segment a flat term is appended. x1 and the first value are
                    // set to the last point, so the slope is zero and the last value is held from
                    // the last time to 1000 time units later. The whole sum is then converted from
                    // degrees to radians.
                    t = CADSession.GetValidString(inputGraph.PlotPoints[i].X + 1000);
                    x1 = x2;
                    valid_string1 = valid_string2;
                    equation = equation + "(((1/pi)*(arctan(" + steepness + "*(time - " + x1 + ")) - arctan(" + steepness + "*(time - " + t + "))))*(((" + valid_string2 + " - " + valid_string1 + ")/(" + t + " - " + x1 + "))*(time - " + x1 + ") + " + valid_string1 + "))";
                    equation += ")*pi/180.0d)";
                }
            }
            return equation;
        }

        private string GetInputGraphEquationCustomTrajectorySpline() {
            // Arguments after time and 5 are alternating time and value pairs, each value
            // converted from degrees separately. For example, points (0,0) and (1,90) give 0,0 and
            // 1 with about 1.5708.
            string equation = "spline(time,5";
            int size = inputGraph.PlotPoints.Count;
            for (int i = 0; i < size; i++) {
                double time = inputGraph.PlotPoints[i].X;
                double y = inputGraph.PlotPoints[i].Y;

                equation = equation + "," + CADSession.GetValidString(time) + "," + CADSession.GetValidString(CADSession.ConvertDegreeToRadians(y));
            }
            equation += ")";
            return equation;
        }
    }
}
