/*
 * Builds the motion model of a copied pendulum design without the panel and checks what it derives
 * from the design's mating conditions. Open repeats the session setup, so each test gets a
 * populated CADAssembly on its own copy of the file. The tests check three things: the joints
 * recognised and their markers, that exiting restores placements and only the conditions it
 * disabled, and that saved joint inputs are read again when the same file is opened a second time.
 */
using System;
using System.Linq;
using BriveTor;
using SpaceClaim.Api.V9;
using SpaceClaim.Api.V9.Geometry;
using TELSAFEN;
using Xunit;

// Issue 4: the motion model of the design (CADAssembly), built behind the licence check the way
// CADSession.StartCADSession builds it, on a copy of the sample design stubs/designs/pendulum.xml:
// Bracket fixed to the ground (Anchor, frame/frame align) and Arm on the bracket's pin (Pivot,
// cylinder/cylinder align about world Z through 0 0.45 0).
public class CADAssemblyTests
{
    /// <summary>
    /// The three joint tables are populated before any assembly is read. The session holds the
    /// document before the assembly is made from it, and session and assembly refer to each other
    /// before PopulateCADItem reads the main part.
    /// </summary>
    static CADAssembly Open(string designPath)
    {
        CADJoint.PopulateAlignConditionJoints();
        CADJoint.PopulateGearConditionJoints();
        CADJoint.PopulateTangentConditionJoints();
        CADSession session = new CADSession();
        session.CADInstance = Document.Open(designPath);
        CADAssembly assembly = new CADAssembly(session);
        session.CADAssembly = assembly;
        assembly.CADInstance = session.CADInstance.MainPart;
        assembly.PopulateCADItem();
        return assembly;
    }

    static CADPart Arm(CADAssembly assembly)
    {
        // Single fails the test if no part or more than one part is named Arm.
        return assembly.PartsList.Single(p => p.Name == "Arm");
    }

    static void AssertSamePlace(Matrix expected, Matrix actual)
    {
        // Compares only the top three rows to 9 decimal places; the bottom row of the placement is
        // not checked.
        for (int row = 0; row < 3; row++)
            for (int column = 0; column < 4; column++)
                Assert.Equal(expected[row, column], actual[row, column], 9);
    }

    [Fact]
    public void AlignedCylindersBecomeACylindricalJointOnTheirAxis()
    {
        CADAssembly assembly = Open(Behind.Copy("pendulum.xml"));

        Assert.Equal(new[] { "Bracket", "Arm" }, assembly.PartsList.Select(p => p.Name));
        CADCylindricalJoint pivot = Assert.IsType<CADCylindricalJoint>(assembly.JointsList.Single(j => j.Name == "Pivot"));
        Assert.Equal(2, pivot.IconIndex);
        Assert.Equal(new CADAnyPart[] { assembly.PartsList[0], Arm(assembly) }, new[] { pivot.CADAnyPart1, pivot.CADAnyPart2 });
        // Both markers must sit on the pin axis at x 0 and y 0.45, with their z axis along world
        // Z; Abs accepts either direction, so m[2,2] may be 1 or -1.
        foreach (CADMarker marker in new[] { pivot.CADMarker1, pivot.CADMarker2 })
        {
            Matrix m = marker.TransMatrixF;
            Assert.Equal(0.0, m[0, 3], 9);
            Assert.Equal(0.45, m[1, 3], 9);
            Assert.Equal(1.0, Math.Abs(m[2, 2]), 9);
        }
        // Each end of the joint needs a marker of its own, so the two names must differ.
        Assert.NotEqual(pivot.CADMarker1.Name, pivot.CADMarker2.Name);

        // The frame of the main part makes the assembly itself the ground side of the rigid joint.
        CADJoint anchor = assembly.JointsList.Single(j => j.Name == "Anchor");
        Assert.IsType<CADFixedJoint>(anchor);
        Assert.Equal(5, anchor.IconIndex);
        Assert.Same(assembly, anchor.CADAnyPart1);
    }

    [Fact]
    public void ExitPutsPlacementsAndOnlyTheConditionsItSwitchedOffBack()
    {
        CADAssembly assembly = Open(Behind.Copy("pendulum.xml"));
        MatingCondition anchor = assembly.CADInstance.MatingConditions.Single(c => c.Name == "Anchor");
        MatingCondition pivot = assembly.CADInstance.MatingConditions.Single(c => c.Name == "Pivot");
        // Anchor is switched off before the run, so a correct exit must leave it off while
        // switching Pivot back on.
        anchor.IsEnabled = false;
        Matrix start = Arm(assembly).CADInstance.Placement;
        foreach (CADPart part in assembly.PartsList)
            part.SimDataListMatrix.Add(Matrix.CreateTranslation(Vector.Create(0, 1, 0)));

        // With false, Pivot is switched off, as the next check shows; Anchor was already off.
        assembly.CheckAndEnableConstraints(false);
        Assert.False(pivot.IsEnabled);
        assembly.ShowFrame();
        assembly.ExitMotionPanel();

        AssertSamePlace(start, Arm(assembly).CADInstance.Placement);
        Assert.True(pivot.IsEnabled);
        Assert.False(anchor.IsEnabled);
    }

    [Fact]
    public void SavedJointInputsAreReadBackBySessionOnTheDesign()
    {
        string design = Behind.Copy("pendulum.xml");
        CADAssembly assembly = Open(design);
        CADCylindricalJoint pivot = (CADCylindricalJoint)assembly.JointsList.Single(j => j.Name == "Pivot");
        pivot.JointRotation.IsEnabled = true;
        pivot.JointRotation.JointInputValueType = JointInputValueType.InputGrapher;
        pivot.JointRotation.InputGraph = new InputGraphClass();
        pivot.JointRotation.InputGraph.IsCustomTrajectory = true;
        // Three graph points, (0,0), (1,10) and (2,20), so point 2 reads back with Y of 20.
        for (int t = 0; t < 3; t++)
            pivot.JointRotation.InputGraph.PlotPoints.Add(new PlotPoint(t, 10 * t));
        // The spring value is set without enabling the spring, so the reread shows a value kept
        // for an input that stays disabled.
        pivot.JointLinearSpring.Value = 250;

        assembly.SaveMotionData();
        // Opening the same path again reads back the motion data written beside the design file.
        CADCylindricalJoint reread = (CADCylindricalJoint)Open(design).JointsList.Single(j => j.Name == "Pivot");

        Assert.True(reread.JointRotation.IsEnabled);
        Assert.Equal(JointInputValueType.InputGrapher, reread.JointRotation.JointInputValueType);
        Assert.True(reread.JointRotation.InputGraph.IsCustomTrajectory);
        Assert.Equal(20, reread.JointRotation.InputGraph.PlotPoints[2].Y);
        Assert.False(reread.JointLinearSpring.IsEnabled);
        Assert.Equal(250, reread.JointLinearSpring.Value);
    }
}
