/*
 * Wraps the solver calls for one assembly's simulation through the session's ARMWrapperClass and
 * collects per-frame results into the assembly's parts. Start, check, suspend and resume calls
 * pass straight through. PopulateSimData copies each part's data for a frame and records that
 * frame number in FrameNoMax.
 */
using System;
using TELSAFEN;

namespace BriveTor
{
    public class Simulation : CoreItem 
    {
        private CADSession cadSession;
        private CADAssembly cadAssembly;
        private bool hasSimulationData;
        /// <summary>
        /// Holds the frame last passed to PopulateSimData, which is the highest frame only when
        /// frames are filled in increasing order.
        /// </summary>
        private int frameNoMax;
        
        //This is a var to determine if SettingsSimulation UIValues are inputted
        private bool isInitialized;

        public bool HasSimulationData
        {
            get { return hasSimulationData; }
            set { hasSimulationData = value; }
        }

        public bool IsInitialized
        {
            get { return isInitialized; }
            set { isInitialized = value; }
        }

        public int FrameNoMax
        {
            get { return frameNoMax; }
            set { frameNoMax = value; }
        }

        //this should be called only when valid CADSession and CADAssembly exists
        public Simulation(CADAssembly _cadAssembly)
        {
            cadAssembly = _cadAssembly;
            cadSession = _cadAssembly.CADSession;
        }

        internal void StartDynamic()
        {
            cadSession.ARMWrapperClass.StartDynamic();
        }

        internal void StartKinematic()
        {
            cadSession.ARMWrapperClass.StartKinematic();
        }

        internal bool CheckFrame(short _frame)
        {
            return cadSession.ARMWrapperClass.CheckFrame(_frame);
        }

        internal string Messages()
        {
            return cadSession.ARMWrapperClass.Messages();
        }

        internal void PopulateSimData(short _frame)
        {
            foreach (CADPart part in cadAssembly.PartsList)
            {
                //Only first 16 items are of interest
                double[] array16 = new double[16];  
                // Array.Copy throws if the solver returns fewer than 16 values, and any extra
                // values are dropped.
                double[] array = part.WrapObj.Pos4by4VelAccData(_frame);
                Array.Copy(array, 0, array16, 0, 16);
                // A fresh 16-element array is made for each part, so no two parts get the same
                // buffer.
                part.AddSimData(array16);
            }
            frameNoMax = _frame;
        }

        internal bool IsSimulating()
        {
            return cadSession.ARMWrapperClass.IsSimulating();
        }

        internal void DebugASM()
        {
            cadAssembly.WrapObj.DebugASM();
        }

        internal void SuspendSimulation()
        {
            cadSession.ARMWrapperClass.SuspendSimulation();
        }

        internal void ResumeSimulation()
        {
            cadSession.ARMWrapperClass.ResumeSimulation();
        }
    }
}
