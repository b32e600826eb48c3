/*
 * Holds the time range, frame count and error tolerance of a run, tagged with Category and
 * Description attributes for property display. The defaults are 0 to 1 s, 50 frames and a
 * tolerance of 1e-6.
 */
using System;
using System.ComponentModel;


namespace BriveTor
{
    public class SimulationSettings
    {
        private Double timeStart = 0.0;
        [Category("Simulation Settings"), Description("Start time of simulation (seconds)")]
        public Double Time_Start
        {
            get { return timeStart; }
            set { timeStart = value; }
        }


        private Double timeEnd = 1.0;
        [Category("Simulation Settings"), Description("End time of simulation (seconds)")]
        public Double Time_End
        {
            get { return timeEnd; }
            set { timeEnd = value; }
        }


        private int noOfFrames = 50;
        [Category("Simulation Settings"), Description("No of Frames in simulation")]
        public int No_Of_Frames
        {
            get { return noOfFrames; }
            set { noOfFrames = value; }
        }


        private Double errorTolerance = 1.0E-06;
        /// <summary>
        /// The setter stores any value; the range in the description is not checked here.
        /// </summary>
        [Category("Simulation Settings"), Description("Error Tolerance in range of 10^ -6 to 10^ -9")]
        public double Error_Tolerance
        {
            get { return errorTolerance; }
            set { errorTolerance = value; }
        }

        /// <summary>
        /// Gives the spacing when both start and end are frames, so the defaults give 1/49 s. With
        /// one frame the divisor is zero, and the double division yields infinity or NaN instead of
        /// throwing.
        /// </summary>
        internal Double GetFrameInterval()
        {
            Double timeLen = this.timeEnd - this.timeStart;
            return timeLen / (this.noOfFrames - 1);

        }
    }
}
