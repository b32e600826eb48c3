/*
 * Builds a general force element between the two parts of a cylindrical joint and reads its force
 * or torque back over the simulated frames. ConvertToARM drives the setup in a fixed order.
 * PopulateCADItem first creates two markers that copy the joint's own marker placements. Then a
 * wrapper element is added through the joint's wrapper, named, and linked to those markers.
 * Finally, the expression from GetEquation is applied as its z force. GetPlotData can only run
 * after ConvertToARM, because it reads per-frame data through the wrapper object that ConvertToARM
 * assigns.
 */
using System;

namespace BriveTor
{
    public class JointForce : JointForceTorque
    {
        #region AttributeDeclaration
        /// <summary>
        /// Assigned only in ConvertToARM; GetForceTorqueArrayFromWrapObject and so GetPlotData read
        /// through it.
        /// </summary>
        private ARMWrapper.ForceTorqueGeneral wrapObj;
        /// <summary>
        /// Source of the two parts, the marker placements, the joint wrapper and, through its
        /// assembly, the session used for plotting.
        /// </summary>
        private TELSAFEN.CADCylindricalJoint parentCADJoint;
        #endregion

        #region: ctor
        public JointForce(TELSAFEN.CADCylindricalJoint _joint)
        {
            this.parentCADJoint = _joint;
            this.label = "Force";
        }
        #endregion

        #region GetEquation()
        /// <summary>
        /// Picks the text by input type: a constant gives its value alone, an equation is passed
        /// through as typed, and any other type gives an empty string. For a periodic input, the
        /// offset is converted from degrees with ConvertDegreeToRadians and inserted as
        /// amplitude*sin(2*pi*frequency*time-offsetRad). For example, amplitude 10, frequency 2 and
        /// offset 90 give 10*sin(2*pi*2*time-offsetRad), with offsetRad near 1.5708.
        /// </summary>
        public override string GetEquation()
        {
            string equationStr = "";
            double offsetRad;
            switch (jointInputValueType)
            {
                case JointInputValueType.Constant:
                    equationStr = TELSAFEN.CADSession.GetValidString(this.m_value);
                    break;
                case JointInputValueType.Periodic:
                    offsetRad = TELSAFEN.CADSession.ConvertDegreeToRadians(offset);
                    equationStr = TELSAFEN.CADSession.GetValidString(amplitude) + "*sin(2*pi*" + TELSAFEN.CADSession.GetValidString(frequency)
                            + "*time-" + TELSAFEN.CADSession.GetValidString(offsetRad) + ")";
                    break;
                case JointInputValueType.Equation:
                    equationStr = equation;
                    break;
                default:
                    break;
            }
            return equationStr;
        }
        #endregion

        /// <summary>
        /// Creates fresh markers on each call, so calling again replaces the earlier ones. It must
        /// run before PopulateWrapObject, which names and converts them.
        /// </summary>
        public void PopulateCADItem()
        {
            this.PopulateCADMarker1();
            this.PopulateCADMarker2();
        }

        private void PopulateCADMarker1()
        {
            cadMarker1 = new TELSAFEN.CADMarker();
            cadMarker1.ParentCADAnyPart = this.parentCADJoint.CADAnyPart1;
            cadMarker1.TransMatrixf = this.parentCADJoint.CADMarker1.TransMatrixf;
            cadMarker1.PopulateCADItem();
        }

        private void PopulateCADMarker2()
        {
            cadMarker2 = new TELSAFEN.CADMarker();
            cadMarker2.ParentCADAnyPart = this.parentCADJoint.CADAnyPart2;
            cadMarker2.TransMatrixf = this.parentCADJoint.CADMarker2.TransMatrixf;
            cadMarker2.PopulateCADItem();
        }

        #region ConvertToARM()
        /// <summary>
        /// Converts CADJointForce to ARM obj
        /// </summary>
        public override void ConvertToARM()
        {
            this.PopulateCADItem();
            // The new element is created through the joint's wrapper, and the assembly wrapper is
            // passed in as an argument.
            wrapObj = parentCADJoint.WrapObj.AddForceTorqueGeneral(parentCADJoint.ParentCADAssembly.WrapObj);
            this.PopulateWrapObject();
        }
        #endregion

        #region PopulateWrapObject
        /// <summary>
        /// Populates _wrapObj with properties of this obj.
        /// </summary>
        private void PopulateWrapObject()
        {
            name = parentCADJoint.Name + ":Force";
            wrapObj.SetName(name);
            System.Diagnostics.Trace.WriteLine("JointForce_PopulateWrapObject :" + name);

            cadMarker1.Name = name + ":I";
            cadMarker2.Name = name + ":J";
            
            // The markers are converted before SetMarkerI and SetMarkerJ because those calls read
            // each marker's WrapObj.
            this.cadMarker1.ConvertToARM();
            this.cadMarker2.ConvertToARM();

            wrapObj.SetMarkerI(this.cadMarker1.WrapObj);
            wrapObj.SetMarkerJ(this.cadMarker2.WrapObj);

            string equation = GetEquation();
            wrapObj.SetForcezOnI(equation);
        }
        #endregion

        /// <summary>
        /// Returns frame time mapped to the plotted value. Frames that CheckFrame rejects are left
        /// out. A frame count of zero or less gives an empty dictionary.
        /// </summary>
        internal override System.Collections.Generic.Dictionary<double, double> GetPlotData(BriveTor.JointGraphType _jointGraphType, string _valueGraphTypeString)
        {
            System.Collections.Generic.Dictionary<double, double> graphDictionary = new System.Collections.Generic.Dictionary<double, double>(); 
            TELSAFEN.CADSession cadSessionObj = parentCADJoint.ParentCADAssembly.CADSession;
            Simulation simObj = cadSessionObj.CADAssembly.Simulation;
            SimulationSettings simSettingsObj = cadSessionObj.CADAssembly.SimulationSettings;
            // The simulation is resumed only while frames are read, and the finally block suspends
            // it again even if reading a frame throws.
            simObj.ResumeSimulation();
            try
            {
                int noOfFrames = simSettingsObj.No_Of_Frames;
                double start = simSettingsObj.Time_Start;
                double end = simSettingsObj.Time_End;
                double range = end - start;
                // For example, start 0, end 2 and 5 frames give a step of 0.5, so the times are 0,
                // 0.5, 1, 1.5 and 2. A single frame is at the start time.
                double step = noOfFrames > 1 ? range / (noOfFrames - 1) : 0.0;
                double time = 0.0;
                // The counter is short because the per-frame reader takes a short frame number. Frames
                // are numbered from 1, and the loop stops at 32767 before the counter would wrap round.
                short i = 1;
                double forceTorquePlotValue = 0.0;

                if (noOfFrames > 0)
                {
                    for (i = 1; i > 0 && i <= noOfFrames; i++)
                    {
                        if(simObj.CheckFrame(i))
                        {
                            time = start + (step * (i - 1)); // time after each frame
                            System.Array arrayData = GetForceTorqueArrayFromWrapObject(i);
                            // Selects one value from the frame's force/torque array according to
                            // the requested graph type and value string.
                            forceTorquePlotValue = GetJointForceTorquePlotValue(arrayData, _jointGraphType, _valueGraphTypeString);
                            graphDictionary.Add(time, forceTorquePlotValue);
                        }
                    }
                }
            }
            finally
            {
                simObj.SuspendSimulation();
            }

            return graphDictionary;
        }

        /// <summary>
        /// Frame numbers start at 1, as passed in by GetPlotData.
        /// </summary>
        protected override System.Array GetForceTorqueArrayFromWrapObject(short _iFrame)
        {
            return wrapObj.GetForceTorqueData(_iFrame);
        }
    }
}
