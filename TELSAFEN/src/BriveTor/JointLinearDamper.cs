using TELSAFEN;
using ARMWrapper;
using System;
using System.Collections.Generic;

namespace BriveTor
{
    public class JointLinearDamper : JointDamper
    {
        public JointLinearDamper(CADCylindricalJoint _joint)
        {
            cadJoint = _joint;
            label = "LinearDamper";
        }

        /// <summary>
        /// With a value of 2.5 this gives "2.5*vIJKi(self, I, 3)".
        /// </summary>
        public override string GetEquation()
        {
            return CADSession.GetValidString(m_value) + "*vIJKi(self, I, 3)";
        }

        public void PopulateCADItem()
        {
            PopulateCADMarker1();
            PopulateCADMarker2();
        }

        private void PopulateCADMarker1()
        {
            cadMarker1 = new CADMarker();
            cadMarker1.ParentCADAnyPart = cadJoint.CADAnyPart1;
            cadMarker1.TransMatrixf = cadJoint.CADMarker1.TransMatrixf;
            cadMarker1.PopulateCADItem();
        }

        private void PopulateCADMarker2()
        {
            cadMarker2 = new CADMarker();
            cadMarker2.ParentCADAnyPart = cadJoint.CADAnyPart2;
            cadMarker2.TransMatrixf = cadJoint.CADMarker2.TransMatrixf;
            cadMarker2.PopulateCADItem();
        }

        public override void ConvertToARM()
        {
            PopulateCADItem();
            // The constructor takes only a CADCylindricalJoint, so this cast holds for the joint
            // set there.
            forceTorqueGeneral = ((CADCylindricalJoint)cadJoint).WrapObj.AddForceTorqueGeneral(cadJoint.ParentCADAssembly.WrapObj);
            PopulateWrapObject();
        }

        private void PopulateWrapObject()
        {
            // Derived names such as "<joint>:LinearDamper:I" keep these markers distinct from the
            // joint's own markers and from its Force input in the solver model.
            name = cadJoint.Name + ":LinearDamper";
            forceTorqueGeneral.SetName(name);

            System.Diagnostics.Trace.WriteLine("JointForce_PopulateWrapObject :" + name);
            // The names are set before the markers are converted, so they are in place when each
            // marker's ConvertToARM runs.
            cadMarker1.Name = name + ":I";
            cadMarker2.Name = name + ":J";

            //Add the Markers
            cadMarker1.ConvertToARM();
            cadMarker2.ConvertToARM();

            forceTorqueGeneral.SetMarkerI(cadMarker1.WrapObj);
            forceTorqueGeneral.SetMarkerJ(cadMarker2.WrapObj);

            string equation = GetEquation();
            forceTorqueGeneral.SetForcezOnI(equation);
        }

        internal override Dictionary<double, double> GetPlotData(JointGraphType _jointGraphType, string _valueGraphTypeString)
        {
            Dictionary<double, double> xyValues = new Dictionary<double, double>();
            CADSession cadSession = cadJoint.ParentCADAssembly.CADSession;
            Simulation sim = cadSession.CADAssembly.Simulation;
            SimulationSettings simSettings = cadSession.CADAssembly.SimulationSettings;

            //Resume Simulation to generate Force
            sim.ResumeSimulation();
            try
            {
                int frameCount = simSettings.No_Of_Frames;
                double startTime = simSettings.Time_Start;
                double endTime = simSettings.Time_End;
                double diffTime = endTime - startTime;
                // Frames are evenly spaced, including both end times. For example, 0 to 1 s over 11
                // frames gives a 0.1 s step. A single frame is at the start time.
                double timeStep = frameCount > 1 ? diffTime / (frameCount - 1) : 0.0;
                double Xvalue = 0.0;
                // The index is a short because CheckFrame and the force read take one; past 32767
                // frames it wraps negative, and the frameIndex > 0 test ends the loop.
                short frameIndex = 1;
                double Yvalue = 0.0;

                if (frameCount > 0)
                {
                    for (; frameIndex > 0 && frameIndex <= frameCount; frameIndex++)
                    {
                        // Frames the solver does not report as available are skipped, so the
                        // result can hold fewer points than there are frames.
                        if (sim.CheckFrame(frameIndex))
                        {
                            // For example, frame 4 with a 0 s start and a 0.1 s step plots at x =
                            // 0.3 s.
                            Xvalue = startTime + (timeStep * (frameIndex - 1));

                            Array tmpArray = GetForceTorqueArrayFromWrapObject(frameIndex);
                            Yvalue = GetJointForceTorquePlotValue(tmpArray, _jointGraphType, _valueGraphTypeString);
                            // Add throws on a repeated time, which happens when start and end
                            // times are equal and there is more than one frame; the finally block
                            // still suspends the simulation.
                            xyValues.Add(Xvalue, Yvalue);
                        }
                    }
                }

                //Again Suspend Simulation
            }
            finally
            {
                sim.SuspendSimulation();
            }

            return xyValues;
        }

        protected override Array GetForceTorqueArrayFromWrapObject(short _iFrame)
        {
            return forceTorqueGeneral.GetForceTorqueData(_iFrame);
        }
    }
}
