// Stand-in of the COMCADSM11 motion engine (a COM server): the assembly, its factories and a
// plain run that stores every object's given placement as frames 1..N. No dynamics are solved.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;

namespace COMCADSM11
{
    /// <summary>
    /// Stand-in of the engine assembly. Runs happen on a worker thread; every member that reads or
    /// changes run state takes the same lock, since the program calls from two threads.
    /// </summary>
    public class CSMAssembly
    {
        internal readonly object Gate = new object();
        private readonly List<CSMItem> items = new List<CSMItem>();
        private readonly StringBuilder messages = new StringBuilder();
        private bool simulating;
        private bool suspended;
        private int framesDone;

        public Array Gravity { get; set; }
        public double TimeStart { get; set; } = 0.0;
        public double TimeEnd { get; set; } = 1.0;
        public int NumberOfFrames { get; set; } = 50;
        public double ErrorTolerance { get; set; } = 1.0E-06;

        internal void Register(CSMItem _item)
        {
            lock (Gate) { items.Add(_item); }
        }

        public object AddPart() { return new CSMPart(this); }
        public object AddMarker() { return new CSMMarker(this, null); }
        public object AddFixedJoint() { return new CSMFixedJoint(this); }
        public object AddRevoluteJoint() { return new CSMRevoluteJoint(this); }
        public object AddCylindricalJoint() { return new CSMCylindricalJoint(this); }
        public object AddPlanarJoint() { return new CSMPlanarJoint(this); }
        public object AddPointInLineJoint() { return new CSMPointInLineJoint(this); }
        public object AddPointInPlaneJoint() { return new CSMPointInPlaneJoint(this); }
        public object AddRackPinJoint() { return new CSMRackPinJoint(this); }
        public object AddGearJoint() { return new CSMGearJoint(this); }
        public object AddSphSphJoint() { return new CSMSphSphJoint(this); }
        public object AddSphericalJoint() { return new CSMSphericalJoint(this); }
        public object AddRevCylJoint() { return new CSMRevCylJoint(this); }
        public object AddAngleJoint() { return new CSMAngleJoint(this); }
        public object AddForceTorqueGeneral() { return new CSMForceTorqueGeneral(this); }

        public void StartDynamic() { Start("Dynamic"); }

        public void StartKinematic() { Start("Kinematic"); }

        private void Start(string _kind)
        {
            int frames;
            lock (Gate)
            {
                if (simulating)
                    throw new InvalidOperationException("A run is already in progress.");
                simulating = true;
                suspended = false;
                framesDone = 0;
                frames = NumberOfFrames;
                foreach (CSMItem item in items)
                    item.ClearFrames();
                messages.Append(string.Format(CultureInfo.InvariantCulture, "{4}{0} run: {1} frames, time {2} to {3} s",
                    _kind, frames, TimeStart, TimeEnd, Environment.NewLine));
            }
            Thread worker = new Thread(() => Run(frames));
            worker.IsBackground = true;
            worker.Start();
        }

        private void Run(int _frames)
        {
            Stopwatch watch = Stopwatch.StartNew();
            for (int i = 1; i <= _frames; i++)
            {
                lock (Gate)
                {
                    while (suspended)
                        Monitor.Wait(Gate);
                    foreach (CSMItem item in items)
                        item.StoreFrame();
                    framesDone = i;
                }
            }
            lock (Gate)
            {
                messages.Append(string.Format(CultureInfo.InvariantCulture, "{1}{0} frames stored{1}Elapsed time: {2:0.000} s",
                    _frames, Environment.NewLine, watch.Elapsed.TotalSeconds));
                simulating = false;
            }
        }

        public bool CheckFrame(short _iFrame)
        {
            lock (Gate) { return _iFrame >= 1 && _iFrame <= framesDone; }
        }

        /// <summary>Returns the text queued since the last call; empty, never null.</summary>
        public string Messages()
        {
            lock (Gate)
            {
                string text = messages.ToString();
                messages.Clear();
                return text;
            }
        }

        public bool IsSimulating()
        {
            lock (Gate) { return simulating; }
        }

        public void SuspendSimulation()
        {
            lock (Gate) { suspended = true; }
        }

        public void ResumeSimulation()
        {
            lock (Gate)
            {
                suspended = false;
                Monitor.PulseAll(Gate);
            }
        }

        public void DebugASM()
        {
            lock (Gate)
            {
                foreach (CSMItem item in items)
                    Trace.WriteLine(item.GetType().Name + " " + item.Name);
            }
        }

        internal void CheckReadable(short _iFrame)
        {
            if (_iFrame < 1 || _iFrame > framesDone)
                throw new ArgumentOutOfRangeException("_iFrame", _iFrame, "Frame not computed.");
        }
    }

    /// <summary>Stand-in base of every engine object: a name, its assembly, and its frames.</summary>
    public abstract class CSMItem
    {
        internal readonly CSMAssembly assembly;

        public string Name { get; set; }

        internal CSMItem(CSMAssembly _assembly)
        {
            assembly = _assembly;
            assembly.Register(this);
        }

        internal virtual void ClearFrames() { }

        internal virtual void StoreFrame() { }
    }
}
