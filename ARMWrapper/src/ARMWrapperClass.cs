using System;
using COMCADSM11;

namespace ARMWrapper
{
    /// <summary>
    /// Owns one engine assembly (through its Assembly wrapper) and runs it. Build the model on
    /// Assembly, hand over gravity and the time settings, then start a run and poll it: CheckFrame
    /// for each frame from 1, Messages for the transcript, IsSimulating for the end.
    /// </summary>
    public class ARMWrapperClass
    {
        #region members
        private Assembly assembly;
        #endregion

        #region properties
        public Assembly Assembly
        {
            get { return this.assembly; }
        }
        #endregion

        // constructor
        public ARMWrapperClass()
        {
            assembly = new Assembly();
        }

        /// <summary>
        /// Row-major 4x4 identity, the MFf of an object placed on its parent's frame.
        /// </summary>
        public static Array GetIdentityArray()
        {
            return new double[16] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
        }

        /// <summary>
        /// Gravity as x, y, z in m/s^2, as GravitySettings.GetGravityArray gives it.
        /// </summary>
        public void SetGravity(Array _gravity)
        {
            assembly.ACOM.Gravity = _gravity;
        }

        /// <summary>
        /// Time span of the run and the number of frames stored, read back by a short index from 1.
        /// </summary>
        public void SetTimeSettings(double _timeStart, double _timeEnd, int _noOfFrames, double _errorTolerance)
        {
            CSMAssembly aCOM = assembly.ACOM;
            aCOM.TimeStart = _timeStart;
            aCOM.TimeEnd = _timeEnd;
            aCOM.NumberOfFrames = _noOfFrames;
            aCOM.ErrorTolerance = _errorTolerance;
        }

        public void StartDynamic()
        {
            assembly.ACOM.StartDynamic();
        }

        public void StartKinematic()
        {
            assembly.ACOM.StartKinematic();
        }

        public bool CheckFrame(short _iFrame)
        {
            return assembly.ACOM.CheckFrame(_iFrame);
        }

        /// <summary>
        /// The engine text queued since the last call; the last line of a finished run contains
        /// "Elapsed".
        /// </summary>
        public string Messages()
        {
            return assembly.ACOM.Messages();
        }

        public bool IsSimulating()
        {
            return assembly.ACOM.IsSimulating();
        }

        public void SuspendSimulation()
        {
            assembly.ACOM.SuspendSimulation();
        }

        public void ResumeSimulation()
        {
            assembly.ACOM.ResumeSimulation();
        }
    }
}
