using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace BriveTor
{
    /// <summary>
    /// Everything better to be written using private instance variables and can be manipulated using property structure.
    /// This convention helps in serializing/deserializing of the propely by public structure
    /// </summary>
    public class JointRotaryDamper : JointDamper
    {

        public JointRotaryDamper(TELSAFEN.CADRevoluteJoint _joint)
            : base()
        {
            this.cadJoint = _joint;
            this.label = "RotaryDamper";
        }

        public JointRotaryDamper(TELSAFEN.CADCylindricalJoint _joint)
            : base()
        {
            this.cadJoint = _joint;
            this.label = "RotaryDamper";

        }

        public override string GetEquation()
        {
            return TELSAFEN.CADSession.GetValidString(this.m_value) + "*omeIJKi(self, I, 3)";
        }

        public void PopulateCADItem()
        {
            this.PopulateCADMarker1();
            this.PopulateCADMarker2();
        }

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

        /// <summary>
        /// Markers must be rebuilt before the torque item exists, because PopulateWrapObject
        /// converts them and attaches them to it.
        /// </summary>
        public override void ConvertToARM()
        {
            this.PopulateCADItem();
            // Only cylindrical and revolute joints are handled; any other joint leaves
            // forceTorqueGeneral unset and PopulateWrapObject then dereferences it.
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
            // The ":RotaryDamper" suffix keeps this item's name apart from the joint it sits on,
            // and the marker names below derive from it.
            name = cadJoint.Name + ":RotaryDamper";
            forceTorqueGeneral.SetName(name);

            System.Diagnostics.Trace.WriteLine("JointRotaryDamper_PopulateWrapObject :" + name);

            cadMarker1.Name = name + ":I";
            cadMarker2.Name = name + ":J";

            // Markers are converted before being passed to SetMarkerI/SetMarkerJ so that their
            // WrapObj values exist.
            cadMarker1.ConvertToARM();
            cadMarker2.ConvertToARM();

            forceTorqueGeneral.SetMarkerI(cadMarker1.WrapObj);
            forceTorqueGeneral.SetMarkerJ(cadMarker2.WrapObj);

            string equation = GetEquation();
            forceTorqueGeneral.SetTorquezOnI(equation);
        }

        /// <summary>
        /// Reads the stored result frame by frame and returns time mapped to the selected torque or
        /// force component; frames that CheckFrame rejects are skipped, so gaps are possible.
        /// </summary>
        internal override Dictionary<double, double> GetPlotData(JointGraphType _jointGraphType, string _valueGraphTypeString)
        {
            Dictionary<double, double> graphdata = new Dictionary<double, double>();

            TELSAFEN.CADSession cadSession = cadJoint.ParentCADAssembly.CADSession;
            Simulation sim = cadSession.CADAssembly.Simulation;
            SimulationSettings simSettings = cadSession.CADAssembly.SimulationSettings;
            // The simulation is resumed only for the read and suspended again before returning.
            sim.ResumeSimulation();

            try
            {
                int noOfFrames = simSettings.No_Of_Frames;
                double timeStart = simSettings.Time_Start;
                double timeEnd = simSettings.Time_End;
                double totalTime = (timeEnd - timeStart);

                // Frames are spaced evenly with both ends included, e.g. 0 to 2 s over 5 frames gives
                // dt 0.5 and times 0, 0.5, 1, 1.5, 2. A single frame is at the start time.
                double dt = noOfFrames > 1 ? totalTime / (noOfFrames - 1) : 0.0;

                double actual_sweptTime = 0.0;

                // The loop counter is a short because frame indices are passed to CheckFrame and
                // GetForceTorqueData as short, so the loop stops at 32767 before it would wrap round.
                short i = 1;
                double joint_DamperTorque = 0.0;
                if (noOfFrames > 0)
                {
                    for (; i > 0 && i <= noOfFrames; i++)
                    {
                        if (sim.CheckFrame(i))
                        {
                            actual_sweptTime = (timeStart) + dt * (i - 1);

                            System.Array forceTorqueArray = GetForceTorqueArrayFromWrapObject(i);

                            joint_DamperTorque = GetJointForceTorquePlotValue(forceTorqueArray, _jointGraphType, _valueGraphTypeString);

                            // Add throws if two frames map to the same time key.
                            graphdata.Add(actual_sweptTime, joint_DamperTorque);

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

        protected override Array GetForceTorqueArrayFromWrapObject(short _iFrame)
        {
            return this.forceTorqueGeneral.GetForceTorqueData(_iFrame);
        }
    }

}
