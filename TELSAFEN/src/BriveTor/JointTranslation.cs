/*
 * Drives translation along a cylindrical joint by building a motion expression in terms of time
 * and handing it to a translational motion object added to the parent joint's wrapper. The input
 * type picks the expression: constant rate, periodic sine, free equation, or an input graph turned
 * into either a sum of smooth ramps or a spline call. ConvertToARM must run before GetPlotData or
 * GetForceTorqueArrayFromWrapObject, because wrapObj is assigned only there. GetPlotData resumes
 * the simulation, reads force and torque for each frame that passes CheckFrame, and suspends the
 * simulation again.
 */
namespace BriveTor
{
	using System;
	using System.Windows.Forms;
	using TELSAFEN;
	using SpaceClaim.Api.V9;
	using ARMWrapper;
	using System.Collections.Generic;

	public class JointTranslation : JointMotion
	{
		/// <summary>
		/// Stays null until ConvertToARM adds the translation to the parent joint's wrapper.
		/// </summary>
		private TranslationalMotion wrapObj;
		private CADCylindricalJoint parentCADJoint;

		public JointTranslation(CADCylindricalJoint _joint)
		{
			this.parentCADJoint = _joint;
			this.label = "Translation";
		}

		/// <summary>
		/// Constant treats m_value as a rate multiplied by time. Periodic passes the offset through
		/// the degree-to-radian conversion and subtracts it as a phase inside the sine. Any other
		/// input type leaves the result empty.
		/// </summary>
		public override string GetEquation()
		{
			string myValue = String.Empty;
			double offsetInRadians;
			switch (jointInputValueType)
			{
				case JointInputValueType.Constant:
					myValue = CADSession.GetValidString(m_value) + "*time";
					break;
				case JointInputValueType.Periodic:
					offsetInRadians = CADSession.ConvertDegreeToRadians(this.offset);
					myValue = CADSession.GetValidString((this.amplitude)) + "*sin(2*pi*" + CADSession.GetValidString(this.frequency) + "*time-" + CADSession.GetValidString(offsetInRadians) + ")";
					break;
				case JointInputValueType.Equation:
					myValue = this.equation;
					break;
				case JointInputValueType.InputGrapher:
					myValue = GetInputGraphEquation();
					break;
			}

			return myValue;
		}

		/// <summary>
		/// Builds fresh markers that copy the transforms of the parent joint's markers, with the
		/// first attached to part 1 and the second to part 2.
		/// </summary>
		public void PopulateCADItem()
		{
			this.PopulateCADMarker1();
			this.PopulateCADMarker2();
		}

		private void PopulateCADMarker1()
		{
			this.cadMarker1 = new CADMarker();
			this.cadMarker1.ParentCADAnyPart = this.parentCADJoint.CADAnyPart1;
			this.cadMarker1.TransMatrixf = this.parentCADJoint.CADMarker1.TransMatrixf;
			this.cadMarker1.PopulateCADItem();
		}

		private void PopulateCADMarker2()
		{
			this.cadMarker2 = new CADMarker();
			this.cadMarker2.ParentCADAnyPart = this.parentCADJoint.CADAnyPart2;
			this.cadMarker2.TransMatrixf = this.parentCADJoint.CADMarker2.TransMatrixf;
			this.cadMarker2.PopulateCADItem();

		}

		/// <summary>
		/// The parent joint's WrapObj must already exist, since the translation is added to it
		/// before the wrapper is filled in.
		/// </summary>
		public override void ConvertToARM()
		{
			this.PopulateCADItem();

			this.wrapObj = this.parentCADJoint.WrapObj.AddTranslation();
			this.PopulateWrapObject();
		}

		private void PopulateWrapObject()
		{
			this.name = this.parentCADJoint.Name + ":Translation";
			this.wrapObj.SetName(this.name);
			System.Diagnostics.Trace.WriteLine("JointTranslation_PopulateWrapObject :" + this.name);
			//***************** populate markerI ***************************
			cadMarker1 = this.parentCADJoint.CADMarker1;
			cadMarker2 = this.parentCADJoint.CADMarker2;
			cadMarker1.Name = this.name + ":I";
			cadMarker2.Name = this.name + ":J";
			cadMarker1.ConvertToARM();
			cadMarker2.ConvertToARM();

			this.wrapObj.SetMarkerI(cadMarker1.WrapObj);
			this.wrapObj.SetMarkerJ(cadMarker2.WrapObj);
			// The Z distance between the markers is appended so the motion starts from the current
			// separation. For example, equation "2*time" with a distance of 0.05 becomes
			// 2*time+0.05. Input-graph and equation inputs append it only when marked relative;
			// constant and periodic inputs always append it.
			double distanceZBetweenMarkers = this.parentCADJoint.GetDistanceZBetweenMarkers();
			string translationOffset = CADSession.GetValidString(distanceZBetweenMarkers);
			string myTranslation = string.Empty;
			if (jointInputValueType == JointInputValueType.InputGrapher)
			{
				if (inputGraph.IsEquationRelativeToCurrentValue)
				{
					myTranslation = GetEquation() + "+" + translationOffset;
				}
				else
				{
					myTranslation = GetEquation();
				}
			}
			else
				if (jointInputValueType == JointInputValueType.Equation)
				{
					if (isEquationRelativeToCurrentValue)
					{
						myTranslation = GetEquation() + "+" + translationOffset;
					}
					else
					{
						myTranslation = GetEquation();
					}
				}
				else
				{
					myTranslation = GetEquation() + "+" + translationOffset;
				}

			this.wrapObj.SetTranslation(myTranslation);
		}
		
		/// <summary>
		/// Frame k is plotted at time_Start + timeStep*(k-1); frames that fail CheckFrame are
		/// skipped. Because the counter is a short, the iFrame &gt; 0 test ends the loop if the
		/// counter wraps past 32767.
		/// </summary>
		internal override Dictionary<double, double> GetPlotData(JointGraphType _jointGraphType, string _valueGraphTypeString)
		{
			Dictionary<double, double> plotData = new Dictionary<double, double>();
			CADSession cadSession = this.parentCADJoint.ParentCADAssembly.CADSession;
			Simulation simulation = cadSession.CADAssembly.Simulation;
			SimulationSettings simulationSettings = cadSession.CADAssembly.SimulationSettings;
			// The simulation is resumed only for these reads, and the finally block suspends it
			// again even when a read throws.
			simulation.ResumeSimulation();

			try
			{
				int no_of_Frames = simulationSettings.No_Of_Frames;
				double time_Start = simulationSettings.Time_Start;
				double time_End = simulationSettings.Time_End;
				double totalTime = time_End - time_Start;
				// Frames span start to end inclusive: 11 frames from 0 to 1 s give a step of 0.1. A
				// single frame is at the start time.
				double timeStep = no_of_Frames > 1 ? totalTime / (no_of_Frames - 1) : 0.0;

				double time = 0;
				short iFrame = 1;
				double forceTorquePlotValue = 0;
				if (no_of_Frames > 0)
				{
					for (; iFrame > 0 && iFrame <= no_of_Frames; iFrame++)
					{
						if (simulation.CheckFrame(iFrame))
						{
							time = time_Start + (timeStep) * (iFrame - 1);
							Array array = (GetForceTorqueArrayFromWrapObject(iFrame));
							forceTorquePlotValue = GetJointForceTorquePlotValue(array, _jointGraphType, _valueGraphTypeString);
							plotData.Add(time, forceTorquePlotValue);
						}
					}
				}
			}
			finally
			{
				simulation.SuspendSimulation();
			}
			return plotData;
		}

		protected override Array GetForceTorqueArrayFromWrapObject(short _iFrame)
		{
			return this.wrapObj.GetForceTorqueData(_iFrame);
		}

		protected override string GetInputGraphEquation()
		{
			if (!inputGraph.IsCustomTrajectory)
			{
				return GetInputGraphEquationCombinedLinearRamp();
			}
			else
			{
				return GetInputGraphEquationCustomTrajectorySpline();
			}
		}

		/// <summary>
		/// Each pair of neighbouring points gives a term: (1/pi)*(arctan(k(t-x1)) -
		/// arctan(k(t-x2))), with k = 1000, is a window near 1 between x1 and x2 and near 0
		/// outside, multiplied by the line through the two points. With points (0,0),(1,2) at time
		/// 0.5, the window is about 1 and the line gives 1. Fewer than two points return an empty
		/// string.
		/// </summary>
		private string GetInputGraphEquationCombinedLinearRamp()
		{
			double steepness = 1000;
			string allRampsString = "";
			{
				string x1, x2, y1, y2, xEnd;
				int len = inputGraph.PlotPoints.Count;
				for (int i = 1; i < len; i++)
				{
					x1 = CADSession.GetValidString(inputGraph.PlotPoints[i - 1].X);
					x2 = CADSession.GetValidString(inputGraph.PlotPoints[i].X);
					y1 = CADSession.GetValidString(inputGraph.PlotPoints[i - 1].Y);
					y2 = CADSession.GetValidString(inputGraph.PlotPoints[i].Y);

					if (i == 1)
					{
						allRampsString = "(";
					}

					if (i < len)
					{
						allRampsString = allRampsString + "(((1/pi)*(arctan(" + steepness + "*(time - " + x1 + ")) - arctan(" + steepness + "*(time - " + x2 + "))))*(((" + y2 + " - " + y1 + ")/(" + x2 + " - " + x1 + "))*(time - " + x1 + ") + " + y1+"))";
						allRampsString = allRampsString + "+";
					}

					// On the last pair, a flat term holds the last Y from the last X to 1000 past
					// it (y1 equals y2, so the slope is zero). The preceding '+' joins this term,
					// and the opening bracket is closed.
					if (i == len - 1)
					{
						xEnd = CADSession.GetValidString(inputGraph.PlotPoints[i].X + 1000);
						x1 = CADSession.GetValidString(inputGraph.PlotPoints[i].X);
						y1 = CADSession.GetValidString(inputGraph.PlotPoints[i].Y);
						y2 = CADSession.GetValidString(inputGraph.PlotPoints[i].Y);
						allRampsString = allRampsString + "(((1/pi)*(arctan(" + steepness + "*(time - " + x1 + ")) - arctan(" + steepness + "*(time - " + xEnd + "))))*(((" + y2 + " - " + y1 + ")/(" + xEnd + " - " + x1 + "))*(time - " + x1 + ") + " + y1 + "))";
						allRampsString = allRampsString + ")";
					}
				}
			}
			return allRampsString;
		}

		/// <summary>
		/// Writes the points as x,y pairs after the leading arguments, in list order. An empty
		/// point list gives "spline(time,5)".
		/// </summary>
		private string GetInputGraphEquationCustomTrajectorySpline()
		{ 
					//spline(time,5,0,0,10e-3,0.2,20e-3,0.8,30e-3,0.8,40e-3,1,50e-3,1,60e-3,0,65e-3,0.5,75e-3,0.5)
					string customTrajSplineEquation = "spline(time,5";

					int len = inputGraph.PlotPoints.Count;
					for (int i = 0; i < len; i++)
					{
						double xVal = inputGraph.PlotPoints[i].X;
						double yVal = inputGraph.PlotPoints[i].Y;
						// Values are written with a decimal point whatever the culture, so they keep
						// the argument list apart.
						customTrajSplineEquation = customTrajSplineEquation + "," + CADSession.GetValidString(xVal) + "," + CADSession.GetValidString(yVal);
					}
					customTrajSplineEquation = customTrajSplineEquation + ")";
					return customTrajSplineEquation;
		}
	}
}
