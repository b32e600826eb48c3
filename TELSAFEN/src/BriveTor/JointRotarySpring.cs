/*
 * Models a rotary spring on a revolute or cylindrical joint. It builds two markers that copy the
 * joint's marker placements and creates a general force-torque item through the joint's wrapper.
 * It then gives that item a z torque equation built from the spring value and an offset given in
 * degrees. ConvertToARM must run before GetPlotData, because the plot reads per-frame data back
 * from that item. GetPlotData maps the time of each available frame to one value chosen by graph
 * type.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace BriveTor
{
    /// <summary>
    /// Everything better to be written using private instance variables and can be manipulated using property structure.
    /// This convention helps in serializing/deserializing of the propely by public structure
    /// </summary>
    public class JointRotarySpring : JointSpring
    {

        /// <summary>
        /// Both constructors only store the joint and the label; the markers and the torque item
        /// are made later by ConvertToARM.
        /// </summary>
        public JointRotarySpring(TELSAFEN.CADRevoluteJoint _joint) : base()
        {
            this.cadJoint = _joint;
            this.label = "RotarySpring";
        }
        public JointRotarySpring(TELSAFEN.CADCylindricalJoint _joint) : base()
        {
            this.cadJoint = _joint;
            this.label = "RotarySpring";
        }

        /// <summary>
        /// Torque is the spring value times the joint angle less the offset, with the offset
        /// converted from degrees to radians first. For example, value 2 and offset 90 give
        /// 2*(angleIJz(self) - about 1.5708), written in whatever number form GetValidString
        /// produces.
        /// </summary>
        public override string GetEquation()
        {
            double offset_Radian = TELSAFEN.CADSession.ConvertDegreeToRadians(offset);
            return TELSAFEN.CADSession.GetValidString(m_value) + "*(angleIJz(self) - " + TELSAFEN.CADSession.GetValidString(offset_Radian) + ")";
        }

        public void PopulateCADItem()
        {
            this.PopulateCADMarker1();
            this.PopulateCADMarker2();
        }

        /// <summary>
        /// Each marker is a new object on the joint's part, with its transform taken from the
        /// joint's own marker, so the names set below go on these new markers and not on the
        /// joint's.
        /// </summary>
        private void PopulateCADMarker1()
        {
            this.cadMarker1 = new TELSAFEN.CADMarker();
            cadMarker1.ParentCADAnyPart = cadJoint.CADAnyPart1;
            cadMarker1.TransMatrixf = cadJoint.CADMarker1.TransMatrixf;
            cadMarker1.PopulateCADItem();
        }
        private void PopulateCADMarker2()
        {
            this.cadMarker2 = new TELSAFEN.CADMarker();
            cadMarker2.ParentCADAnyPart = cadJoint.CADAnyPart2;
            cadMarker2.TransMatrixf = cadJoint.CADMarker2.TransMatrixf;
            cadMarker2.PopulateCADItem();
        }

        public override void ConvertToARM()
        {
            // The markers must exist before PopulateWrapObject, which names and converts them.
            this.PopulateCADItem();
            // Only cylindrical and revolute joints create the torque item; for any other joint
            // forceTorqueGeneral stays unset.
            if (this.cadJoint is TELSAFEN.CADCylindricalJoint)
            {
                forceTorqueGeneral = ((TELSAFEN.CADCylindricalJoint)this.cadJoint).WrapObj.AddForceTorqueGeneral(this.cadJoint.ParentCADAssembly.WrapObj);
            }
            else if (this.cadJoint is TELSAFEN.CADRevoluteJoint)
            {
                forceTorqueGeneral = ((TELSAFEN.CADRevoluteJoint)this.cadJoint).WrapObj.AddForceTorqueGeneral(this.cadJoint.ParentCADAssembly.WrapObj);
            }

            this.PopulateWrapObject();
        }

        private void PopulateWrapObject()
        {
            name = cadJoint.Name + ":RotarySpring";
            forceTorqueGeneral.SetName(name);

            System.Diagnostics.Trace.WriteLine("JointRotarySpring_PopulateWrapObject :" + name);

            // Names are set before each marker's ConvertToARM so they are in place when it runs,
            // and WrapObj is read only after that call.
            cadMarker1.Name = name + ":I";
            cadMarker2.Name = name + ":J";

            cadMarker1.ConvertToARM();
            cadMarker2.ConvertToARM();

            forceTorqueGeneral.SetMarkerI(cadMarker1.WrapObj);
            forceTorqueGeneral.SetMarkerJ(cadMarker2.WrapObj);

            string equation = GetEquation();
            forceTorqueGeneral.SetTorquezOnI(equation);

        }

        internal override Dictionary<double, double> GetPlotData(JointGraphType _jointGraphType, string _valueGraphTypeString)
        {
            Dictionary<double, double> graphdata = new Dictionary<double, double>();

            TELSAFEN.CADSession cadSession = cadJoint.ParentCADAssembly.CADSession;
            Simulation sim = cadSession.CADAssembly.Simulation;
            SimulationSettings simSettings = cadSession.CADAssembly.SimulationSettings;
            // The simulation is resumed before any frame is read, and the finally block suspends
            // it again even if reading a frame throws.
            sim.ResumeSimulation();

            try
            {
                int noOfFrames = simSettings.No_Of_Frames;
                double timeStart = simSettings.Time_Start;
                double timeEnd = simSettings.Time_End;
                double totalTime = (timeEnd - timeStart);

                // Frame times include both ends evenly, e.g. 0 to 1 s over 3 frames gives 0, 0.5, 1; a
                // single frame is at the start time.
                double dt = noOfFrames > 1 ? totalTime / (noOfFrames - 1) : 0.0;

                double actual_sweptTime = 0.0;

                // The counter is a short because frames are passed as short, and the i > 0 test
                // ends the loop at 32767 instead of letting it wrap to a negative index.
                short i = 1;
                double joint_SpringTorque = 0.0;
                if (noOfFrames > 0)
                {
                    for (; i > 0 && i <= noOfFrames; i++)
                    {
                        // Frames that fail CheckFrame are skipped, so the result can have fewer
                        // points than frames, and it has none when the frame count is zero or
                        // less. If the start and end times are equal with more than one frame,
                        // every time is the same and the second Add throws.
                        if (sim.CheckFrame(i))
                        {
                            actual_sweptTime = (timeStart) + dt * (i - 1);

                            System.Array forceTorqueArray = GetForceTorqueArrayFromWrapObject(i);

                            joint_SpringTorque = GetJointForceTorquePlotValue(forceTorqueArray, _jointGraphType, _valueGraphTypeString);

                            graphdata.Add(actual_sweptTime, joint_SpringTorque);

                        }

                    }
                }
            }
            finally
            {
                sim.SuspendSimulation();
            }
            return graphdata;
        }


        /// <summary>
        /// The wrapper's result for the frame.
        /// </summary>
        protected override Array GetForceTorqueArrayFromWrapObject(short _iFrame)
        {
            return this.forceTorqueGeneral.GetForceTorqueData(_iFrame);
        }
    }
}
