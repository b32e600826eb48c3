/*
 * Builds a one-link model straight through the engine wrapper, runs a short dynamic simulation and
 * reads the stored frames back. The wrapper's Assembly gets a part with a tip marker, a ground
 * marker on the assembly itself, a revolute joint between the two markers and a spring torque on
 * the same pair. The run is then polled through IsSimulating while every Messages call is appended
 * to one transcript. Frame reads follow once the run has stopped.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using ARMWrapper;
using Xunit;

// Windows Forms under Mono is not thread-safe: the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SolsaRen.Tests
{
    public class ARMWrapperTests
    {
        [Fact]
        public void ModelBuiltThroughWrapperRunsAndReadsBackPlacements()
        {
            ARMWrapperClass arm = new ARMWrapperClass();
            Assembly assembly = arm.Assembly;
            arm.SetGravity(new double[] { 0, -9.81, 0 });
            // The 5 here goes with the checks below that frame 5 exists and frame 6 does not.
            arm.SetTimeSettings(0.0, 1.0, 5, 1.0E-06);

            // Part turned 90 degrees about z and moved; a marker 2 along the part's x axis.
            double[] placement = { 0, -1, 0, 0.5, 1, 0, 0, 0.25, 0, 0, 1, -2, 0, 0, 0, 1 };
            Part part = assembly.AddPart();
            part.SetName("Link1");
            part.SetMFf(placement);
            part.SetPartOriginMarker();
            // AddMarker is reached through the AnyPart cast, the same cast used for the assembly
            // below, so the ground marker belongs to the assembly itself.
            Marker tip = ((AnyPart)part).AddMarker();
            tip.SetName("Tip");
            tip.SetMFf(new double[] { 1, 0, 0, 2, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 });
            Marker ground = ((AnyPart)assembly).AddMarker();
            ground.SetName("Ground");
            ground.SetMFf(ARMWrapperClass.GetIdentityArray());

            RevoluteJoint hinge = assembly.AddRevoluteJoint();
            hinge.SetName("Hinge");
            hinge.SetMarkerI(tip);
            hinge.SetMarkerJ(ground);
            ForceTorqueGeneral spring = hinge.AddForceTorqueGeneral(assembly);
            spring.SetName("Hinge:RotarySpring");
            spring.SetMarkerI(tip);
            spring.SetMarkerJ(ground);
            spring.SetTorquezOnI("-10*(AngleIJ(self, I, 3))");

            arm.StartDynamic();
            string transcript = arm.Messages();
            // The loop allows at most 500 polls of 10 ms, about five seconds, before giving up on
            // the run.
            for (int i = 0; arm.IsSimulating() && i < 500; i++)
            {
                Thread.Sleep(10);
                transcript += arm.Messages();
            }
            // Reads once more so text written after the last poll is still in the transcript.
            transcript += arm.Messages();
            arm.SuspendSimulation();

            Assert.False(arm.IsSimulating());
            // Every poll's text is in one transcript, so "Elapsed" must appear exactly once across
            // the whole run.
            Assert.Single(Regex.Matches(transcript, "Elapsed").Cast<Match>());
            Assert.True(arm.CheckFrame(5));
            Assert.False(arm.CheckFrame(6));
            // Only the first 16 values, the 4x4 placement, are compared.
            Assert.Equal(placement, part.Pos4by4VelAccData(5).Take(16));
            // The rotation is the part's, and the tip translation is R*(2,0,0) plus (0.5,0.25,-2),
            // which is (0,2,0) plus that offset, giving (0.5,2.25,-2).
            double[] tipPose = { 0, -1, 0, 0.5, 1, 0, 0, 2.25, 0, 0, 1, -2, 0, 0, 0, 1 };
            Assert.Equal(tipPose, tip.GetPos4by4VelAccData(3).Cast<double>().Take(16));
            // The hinge and the spring each read back as six zero values at frame 5.
            Assert.Equal(new double[6], hinge.GetForceTorqueData(5).Cast<double>());
            Assert.Equal(new double[6], spring.GetForceTorqueData(5).Cast<double>());
        }
    }
}
