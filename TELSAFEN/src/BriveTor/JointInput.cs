using System;
using System.Collections.Generic;
using System.Linq;
using TELSAFEN;

namespace BriveTor
{
    /// <summary>
    /// A joint input tied to a parent CADJoint; it owns two markers and reads per-frame force and
    /// torque for plotting.
    /// </summary>
    public class JointInput:CoreItem
    {
        protected string label;       // Name of JointInput
        protected bool isEnabled;     // Flag to indicate if the JointInput is an active constraint
        protected double m_value; // Value of the JointInput
        protected CADJoint parentJoint;      // Parent CADJoint
        protected CADMarker cadMarker1;     // Marker1 for JointInput
        protected CADMarker cadMarker2;     // Marker2 for JointInput

		public string Label
		{
			get
			{
				return label;
			}
			set
			{
                label = value;
			}
		}
        public bool IsEnabled
        {
            get
            {
                return isEnabled;
            }
            set
            {
                isEnabled = value;
            }
        }
        public double Value
		{
			get
			{
				return m_value;
			}
			set
			{
				m_value = value;
			}
		}
        public CADJoint ParentCADJoint
        {
            get
            {
                return parentJoint;
            }
            set
            {
                parentJoint = value;
            }
        }
        public CADMarker CADMarker1
        {
            get
            {
                return cadMarker1;
            }
            set
            {
                cadMarker1 = value;
            }
        }
        public CADMarker CADMarker2
        {
            get
            {
                return cadMarker2;
            }
            set
            {
                cadMarker2 = value;
            }
        }

		/// <summary>
		///     These functions are used to initialize the data members of the JointInput
		/// </summary>
		public void PopulateCADItem()
		{
			PopulateCADMarker1();
			PopulateCADMarker2();
		}
        private string GetJointInputName()
        {
            return "JointInputName";
        }
		/// <summary>
		/// Builds a new marker on the parent's first part and copies the transform of the parent's
		/// first marker into it.
		/// </summary>
		private void PopulateCADMarker1()
		{
            cadMarker1 = new CADMarker();
			cadMarker1.ParentCADAnyPart = parentJoint.CADAnyPart1;        // Assigning Modified Parent to Marker

            cadMarker1.TransMatrixf = parentJoint.CADMarker1.TransMatrixf;
            cadMarker1.PopulateCADItem();
		}
		/// <summary>
		/// Builds a new marker on the parent's second part and copies the transform of the parent's
		/// second marker into it.
		/// </summary>
		private void PopulateCADMarker2()
		{
            cadMarker2 = new CADMarker();
			cadMarker2.ParentCADAnyPart = parentJoint.CADAnyPart2;

            cadMarker2.TransMatrixf = parentJoint.CADMarker2.TransMatrixf;
            cadMarker2.PopulateCADItem();
		}

        public virtual string GetEquation()
        {
            return "Equation";
        }

        public virtual void ConvertToARM()
        {

        }

        #region Plotting Function
        /// <summary>
        /// Returns one plot point per existing frame, keyed by time. The simulation is resumed for
        /// the reads and suspended again afterwards, but it is not suspended if a read throws.
        /// </summary>
        internal virtual Dictionary<double, double> GetPlotData(JointGraphType _jointGraphType, string _valueGraphTypeString)
        {
            Dictionary<double, double> _returnData = new Dictionary<double, double>();
            
            CADSession _cadSession = this.ParentCADJoint.ParentCADAssembly.CADSession;
            Simulation _simulationObj = _cadSession.CADAssembly.Simulation;
            SimulationSettings _simulationSettings = _cadSession.CADAssembly.SimulationSettings;
            
            // 0. Resume the Simulation.
            _simulationObj.ResumeSimulation();

            try
            {
                // 1. Get No_of_Frames to Calcuate, Time_Start, Time_End ========================
                int No_of_Frames = _simulationSettings.No_Of_Frames;
                double Time_Start = _simulationSettings.Time_Start;
                double Time_End = _simulationSettings.Time_End;

                // Find Graph Delta Time-Step
                double _totalDeltaTime = Time_End - Time_Start;
                // With 0 to 2 s over 5 frames the step is 0.5 s, giving points at 0, 0.5, 1, 1.5 and
                // 2. A single frame has no step and is plotted at the start time.
                double _stepTime = No_of_Frames > 1 ? _totalDeltaTime/(double)(No_of_Frames-1) : 0.0;    // 'No_of_Frames-1' because there are 2 Boundary Points AND 'No_of_Frames-1' number of steps.

                double _timeStamp = 0.0;    // Current Time Stamp of the Frame.
                // The frame index is a short, so the loop stops at frame 32767 before it would wrap
                // round.
                short i = 1;
                double _value = 0.0;
                if (No_of_Frames > 0)
                {
                    for (i = 1; i > 0 && i <= No_of_Frames; i++)
                    {
                        // Frames the simulation does not have are skipped, so the result can hold
                        // fewer points than No_of_Frames.
                        if (_simulationObj.CheckFrame(i))   // Check whether the specified Frame exists.
                        {
                            _timeStamp = Time_Start + _stepTime * ((double)i - 1);    // 1 less because loop index starts from '1'
                            System.Array _jointForceTorqueArray = GetForceTorqueArrayFromWrapObject(i);
                          
                            _value = GetJointForceTorquePlotValue(_jointForceTorqueArray, _jointGraphType, _valueGraphTypeString);

                            // 2. Put the values in the Plot Points
                            _returnData.Add(_timeStamp, _value);
                        } // Frame found
                    } // For loop
                }   // If there are some Operations

            }
            finally
            {
                _simulationObj.SuspendSimulation();
            }

            return _returnData;
        }

        /// <summary>
        /// Returns a six-slot array of Fx, Fy, Fz, Tx, Ty and Tz. The base version returns all
        /// zeros; derived joints override it to read real frame data.
        /// </summary>
        protected virtual System.Array GetForceTorqueArrayFromWrapObject(short _iFrame)
        {
            return new double[6];    // Nothing selected
        }

        /// <summary>
        /// Joint graph types other than Force and Torque give 0. The result is rounded to 6 decimal
        /// places.
        /// </summary>
        internal double GetJointForceTorquePlotValue(System.Array _forceTorqueArray, JointGraphType _jointGraphType, string _valueGraphTypeString)
        {
            double _value = 0.0;

            switch (_jointGraphType)
            {
                case JointGraphType.Force:
                    _value = GetJointForcePlotValue(_forceTorqueArray, _valueGraphTypeString);    // Body 1 [Use -Force for Body 2]
                    break;
                case JointGraphType.Torque:
                    _value = GetJointTorquePlotValue(_forceTorqueArray, _valueGraphTypeString);    // Body 1 [Use -Torque for Body 2]
                    break;
            }
            _value = Math.Round(_value, 6);

            return _value;
        }

        /// <summary>
        /// Reads slots 0 to 2. An unknown selector string gives 0, and the cast needs each slot to
        /// hold a boxed double.
        /// </summary>
        private double GetJointForcePlotValue(System.Array _forceTorqueArray, string _valueGraphTypeString)
        {
            double _returnValue = 0.0;  // X Value

            switch (_valueGraphTypeString)
            {
                case "X":
                    _returnValue = (double)(_forceTorqueArray.GetValue(0));     // Fx
                    break;
                case "Y":
                    _returnValue = (double)(_forceTorqueArray.GetValue(1));     // Fy
                    break;
                case "Z":
                    _returnValue = (double)(_forceTorqueArray.GetValue(2));     // Fz
                    break;
                case "Magnitude":
                    _returnValue = GetMagnitudeFromXYZ((double)(_forceTorqueArray.GetValue(0)), (double)(_forceTorqueArray.GetValue(1)), (double)(_forceTorqueArray.GetValue(2)));    // F Magnitude
                    break;
            }

            return _returnValue;
        }

        /// <summary>
        /// Reads slots 3 to 5, with the same rules as the force lookup.
        /// </summary>
        private double GetJointTorquePlotValue(System.Array _forceTorqueArray, string _valueGraphTypeString)
        {
            double _returnValue = 0.0;  // X Value

            switch (_valueGraphTypeString)
            {
                case "X":
                    _returnValue = (double)(_forceTorqueArray.GetValue(3));     // Tx
                    break;
                case "Y":
                    _returnValue = (double)(_forceTorqueArray.GetValue(4));     // Ty
                    break;
                case "Z":
                    _returnValue = (double)(_forceTorqueArray.GetValue(5));     // Tz
                    break;
                case "Magnitude":
                    _returnValue = GetMagnitudeFromXYZ((double)(_forceTorqueArray.GetValue(3)), (double)(_forceTorqueArray.GetValue(4)), (double)(_forceTorqueArray.GetValue(5)));    // T Magnitude
                    break;
            }

            return _returnValue;
        }

        /// <summary>
        /// Euclidean length; for example 3, 4 and 0 give 5.
        /// </summary>
        private double GetMagnitudeFromXYZ(double _x, double _y, double _z)
        {
                return Math.Sqrt(Math.Pow(_x, 2) + Math.Pow(_y, 2) + Math.Pow(_z, 2));
        }
        #endregion
    }
}
