/*
 * Models a torque acting across a revolute or cylindrical joint and passes it to the ARM wrapper.
 * ConvertToARM first builds two new markers that copy the parent joint's marker transforms onto
 * the joint's two parts. It then creates a ForceTorqueGeneral on the parent joint's wrapper, names
 * it, converts and attaches the markers, and sets the torque from the equation text. GetPlotData
 * later reads per-frame force/torque arrays from that wrapper, so ConvertToARM must run first. The
 * simulation is resumed only while those arrays are read.
 */
using System;
using System.Collections.Generic;
using ARMWrapper;


using System.Diagnostics;



namespace BriveTor
{
  public  class JointTorque:JointForceTorque
    {
        
        /// <summary>
        /// Solver-side torque object. It stays null until ConvertToARM creates it, and both
        /// PopulateWrapObject and GetForceTorqueArrayFromWrapObject use it.
        /// </summary>
        private ForceTorqueGeneral wrapObj;
        
        private TELSAFEN.CADRevoluteJoint parentCADJoint;



        /// <summary>
        /// Each constructor only records the joint and the label. Markers and the solver object are
        /// made later by ConvertToARM.
        /// </summary>
        public JointTorque(TELSAFEN.CADRevoluteJoint _joint)
        {
            parentCADJoint = _joint;
            this.label = "Torque";
        }

        public JointTorque(TELSAFEN.CADCylindricalJoint _joint)
        {
            // A CADCylindricalJoint is stored in a field typed CADRevoluteJoint, so it must
            // convert to that type. ConvertToARM tells the two kinds apart again.
            parentCADJoint = _joint;
            this.label = "Torque";
        }



        /// <summary>
        /// Builds the expression text handed to SetTorquezOnI. Value types other than Constant,
        /// Periodic or Equation leave it as the empty string.
        /// </summary>
        public override string GetEquation()
        {
            string equationStr = "";
            Double offsetRad;
             
            switch(this.jointInputValueType)
            {
                case JointInputValueType.Constant:
                    equationStr = TELSAFEN.CADSession.GetValidString(m_value);
                    break;

                // Amplitude (N.m) and frequency are used as given; offset is entered in degrees and
                // converted to radians. For amplitude 90, frequency 2 and offset 0 the text is
                // "90*sin(2*pi*2*time-0)".
                case JointInputValueType.Periodic:
                    {
                         offsetRad = TELSAFEN.CADSession.ConvertDegreeToRadians(this.offset);

                          equationStr = TELSAFEN.CADSession.GetValidString(this.amplitude) + "*sin(2*pi*" 
                              + TELSAFEN.CADSession.GetValidString(this.frequency) + "*time-" + TELSAFEN.CADSession.GetValidString(offsetRad) + ")";
                    }
                    break;

                case JointInputValueType.Equation:
                    // User-entered equation text is passed through unchanged.
                    equationStr = this.equation;
                    break;
            }

            return equationStr;
        }




        /// <summary>
        /// Each call replaces both markers with new ones. ConvertToARM calls it, so markers from an
        /// earlier conversion are not reused.
        /// </summary>
        public void PopulateCADItem()
        {
          
            PopulateCADMarker1();
            PopulateCADMarker2();
        }  



        private void PopulateCADMarker1()
        {
            this.cadMarker1 = new TELSAFEN.CADMarker();
            this.cadMarker1.ParentCADAnyPart = this.parentCADJoint.CADAnyPart1;

            this.cadMarker1.TransMatrixf = this.parentCADJoint.CADMarker1.TransMatrixf;

           
            this.cadMarker1.PopulateCADItem();
        }




        private void PopulateCADMarker2()
        {
            this.cadMarker2 = new TELSAFEN.CADMarker();
            this.cadMarker2.ParentCADAnyPart = this.parentCADJoint.CADAnyPart2;

            this.cadMarker2.TransMatrixf = this.parentCADJoint.CADMarker2.TransMatrixf;

            
            this.cadMarker2.PopulateCADItem();
        }




       
 



        /// <summary>
        /// The order matters. Markers must exist before PopulateWrapObject names and converts them,
        /// and wrapObj must exist before it is populated.
        /// </summary>
        public override void ConvertToARM()
        {
           
            PopulateCADItem();


            if (this.parentCADJoint is TELSAFEN.CADCylindricalJoint)
            {
                // The cast makes the call go through WrapObj as declared on CADCylindricalJoint
                // rather than as seen through the revolute field type.
                this.wrapObj = ((TELSAFEN.CADCylindricalJoint)this.parentCADJoint).WrapObj.AddForceTorqueGeneral(this.parentCADJoint.ParentCADAssembly.WrapObj);
            }

            else if (this.parentCADJoint != null)
            {
                this.wrapObj = this.parentCADJoint.WrapObj.AddForceTorqueGeneral(this.parentCADJoint.ParentCADAssembly.WrapObj);
            }


            PopulateWrapObject();
		

       }
  
       
        
       
       
        private void PopulateWrapObject()
        {
            
            this.name = this.parentCADJoint.Name + ":Torque";
            this.wrapObj.SetName(this.name);
              Trace.WriteLine("JointTorque_PopulateWrapObject :" + this.name);
            

            this.cadMarker1.Name = this.name + ":I";
            this.cadMarker2.Name = this.name + ":J";
            
            this.cadMarker1.ConvertToARM();
            this.cadMarker2.ConvertToARM();


            this.wrapObj.SetMarkerI(this.cadMarker1.WrapObj);
            this.wrapObj.SetMarkerJ(this.cadMarker2.WrapObj);


            // Only the torque about marker I's z axis is set, from the equation text. No other
            // force or torque component is set here.
            String torqueStr = GetEquation();
            this.wrapObj.SetTorquezOnI( torqueStr);
        }
  
        
        
       


        /// <summary>
        /// Returns time-to-value pairs for the requested graph type, one per readable frame. The
        /// settings are read from the session's assembly, not from this torque.
        /// </summary>
        internal override Dictionary<double, double> GetPlotData(JointGraphType _jointGraphType, String _valueGraphTypeString)
        {
            Dictionary<double, double> plotData = new Dictionary<double, double>();
            TELSAFEN.CADSession session = this.parentCADJoint.ParentCADAssembly.CADSession;
            Simulation simulation = session.CADAssembly.Simulation;
            SimulationSettings simulationSettings = session.CADAssembly.SimulationSettings;


            // Results are read with the simulation resumed. The finally block suspends it again
            // even if a read throws.
            simulation.ResumeSimulation();



            try
            {
                Int32 noOfFrames = simulationSettings.No_Of_Frames;
                Double stime = simulationSettings.Time_Start;
                Double etime = simulationSettings.Time_End;
                Double timeLen = etime - stime;
                // Frames span start to end inclusive, so there are noOfFrames - 1 intervals; with the
                // defaults 0 to 1 s and 50 frames the interval is 1/49 s. A single frame is at the start.
                Double timeInterval = noOfFrames > 1 ? timeLen / (noOfFrames - 1) : 0.0;

                Double timeVal = 0;
                // Frame indices are 1-based and held in Int16, so the loop stops at 32767 before the
                // counter would wrap round.
                Int16 iFrame = 1;
                // Holds the one value that GetJointForceTorquePlotValue takes or derives from the
                // six-element force/torque array for the requested graph type.
                Double plotVal = 0;


                // A zero or negative frame count yields an empty dictionary.
                if (noOfFrames > 0)
                {
                    for (; iFrame > 0 && iFrame <= noOfFrames; iFrame++)
                    {
                        // Frames that fail CheckFrame are skipped, so the result can hold fewer
                        // entries than No_Of_Frames.
                        if (simulation.CheckFrame(iFrame))
                        {
                            // With the defaults, frame 3 falls at 0 + (1/49)·2 ≈ 0.0408 s.
                            timeVal = stime + timeInterval * (iFrame - 1);
                            Array forceTorqueArray = GetForceTorqueArrayFromWrapObject(iFrame); ;     // { label = Force i (N), label = Force j (N), label = Force k(N), 
                            //                                                                        //  label = Torque i (Nm), label = Torque j (Nm), label = Torque k (Nm) }


                            plotVal = GetJointForceTorquePlotValue(forceTorqueArray, _jointGraphType, _valueGraphTypeString);

                            plotData.Add(timeVal, plotVal);

                        }
                    }
                } // if (noOfFrames > 0)

            }
            finally
            {
                simulation.SuspendSimulation();
            }

            return plotData;
        }


        /// <summary>
        /// Lets the shared force/torque plotting code read this torque's own wrapper. It needs
        /// ConvertToARM to have set wrapObj.
        /// </summary>
        protected override Array GetForceTorqueArrayFromWrapObject(Int16 _iFrame)
        {
            return this.wrapObj.GetForceTorqueData(_iFrame);    // { label = Force i (N), label = Force j (N), label = Force k(N), 
                                                                                      //       label = Torque i (Nm), label = Torque j (Nm), label = Torque k (Nm) }
        }
    }
}
