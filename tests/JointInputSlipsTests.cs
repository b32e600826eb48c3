/*
 * Checks the equation text and engine names built by the joint input classes. Most checks use
 * inputs made with no joint at all; two need a model. GetEquation is read straight from rotation,
 * translation, torque and rotary spring inputs. The damper test runs ConvertToARM on a hand-built
 * assembly whose joint joins the ground to itself. The marker test uses the session from
 * Behind.Start.
 */
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BriveTor;
using Matrix = SpaceClaim.Api.V9.Geometry.Matrix;
using TELSAFEN;
using TelviTro;
using Xunit;

// Issue 8: the equation text and values the joint inputs hand to the engine wrapper.
// The Joint* PopulateWrapObject methods pass GetEquation() to SetRotation/SetTorquezOnI
// unchanged (graph input marked absolute, torque, rotary spring), so these read it there.
public class JointInputSlipsTests
{
    [Fact]
    public void RotationGraphHoldsTheLastPointAfterIt()
    {
        // The cast picks the constructor that takes a revolute joint; building an equation needs
        // no joint here.
        JointRotation rotation = new JointRotation((CADRevoluteJoint)null);
        rotation.JointInputValueType = JointInputValueType.InputGrapher;
        rotation.InputGraph = new InputGraphClass();
        rotation.InputGraph.PlotPoints.Add(new PlotPoint(0, 0));
        // With points at t=0 and t=1, the last segment runs from t=1 to 1001 at the last value.
        // Its slope term is (90 - 90)/(1001 - 1) = 0, so the angle stays 90 before the pi/180
        // conversion.
        rotation.InputGraph.PlotPoints.Add(new PlotPoint(1, 90));

        // The hold segment from t=1 is flat at 90 degrees, not a ramp from the previous 0.
        Assert.EndsWith("*(((90 - 90)/(1001 - 1))*(time - 1) + 90)))*pi/180.0d)", rotation.GetEquation());
    }

    [Fact]
    public void EquationsKeepTheirDecimalPointsUnderACommaCulture()
    {
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // de-DE writes 2.5 as 2,5, so any number formatted with the current culture would show up
        // as a comma below.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            JointTranslation translation = new JointTranslation(null);
            translation.Value = 2.5;
            Assert.Equal("2.5*time", translation.GetEquation());

            JointRotation rotation = new JointRotation((CADRevoluteJoint)null);
            // The comma check reads the plain graph equation; IsCustomTrajectory is set only
            // afterwards, so the spline form is checked after the loop.
            foreach (JointMotion motion in new JointMotion[] { translation, rotation })
            {
                motion.JointInputValueType = JointInputValueType.InputGrapher;
                motion.InputGraph = new InputGraphClass();
                motion.InputGraph.PlotPoints.Add(new PlotPoint(0, 0));
                motion.InputGraph.PlotPoints.Add(new PlotPoint(0.5, 90));
                Assert.DoesNotContain(",", motion.GetEquation());
                motion.InputGraph.IsCustomTrajectory = true;
            }
            Assert.Equal("spline(time,5,0,0,0.5,90)", translation.GetEquation());
            // The rotation's 90 degrees becomes pi/2, written 1.5707963267949, while the
            // translation's 90 is kept as it is.
            Assert.Equal("spline(time,5,0,0,0.5,1.5707963267949)", rotation.GetEquation());
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    [Fact]
    public void AJointInputPutsItsSecondMarkerOnTheJointsSecondPart()
    {
        CADJoint pivot = Behind.Start("pendulum.xml").CADAssembly.JointsList.Single(j => j.Name == "Pivot");
        JointInput input = new JointInput();
        input.ParentCADJoint = pivot;
        input.PopulateCADItem();

        // The input's second marker belongs to the joint's second part and copies that joint
        // marker's matrix.
        Assert.Same(pivot.CADAnyPart2, input.CADMarker2.ParentCADAnyPart);
        Assert.Equal(pivot.CADMarker2.TransMatrixf, input.CADMarker2.TransMatrixf);
    }

    [Fact]
    public void OnlyAnglesAreConvertedToRadians()
    {
        JointTorque torque = new JointTorque((CADRevoluteJoint)null);
        torque.JointInputValueType = JointInputValueType.Periodic;
        torque.Amplitude = 2;
        torque.Frequency = 1;
        // Amplitude 2 and frequency 1 appear unconverted, and the default offset of 0 gives the
        // trailing "-0".
        Assert.Equal("2*sin(2*pi*1*time-0)", torque.GetEquation());

        JointRotarySpring spring = new JointRotarySpring((CADRevoluteJoint)null);
        spring.Value = 10;
        // The stiffness 10 stays unconverted, and the default initial angle gives "- 0".
        Assert.Equal("10*(angleIJz(self) - 0)", spring.GetEquation());
    }

    [Fact]
    public void LinearDamperKeepsItsOwnEngineNamesBesideTheForce()
    {
        CADAssembly ground = new CADAssembly(new CADSession());
        // A fresh wrapper's Assembly gives ConvertToARM an engine object to add to, and the
        // identity origin marker makes the ground frame the world frame.
        ground.WrapObj = new ARMWrapper.ARMWrapperClass().Assembly;
        ground.CADOriginMarker = new CADMarker();
        ground.CADOriginMarker.TransMatrixF = Matrix.Identity;
        CADCylindricalJoint joint = new CADCylindricalJoint();
        joint.Name = "Axle";
        joint.ParentCADAssembly = ground;
        joint.CADAnyPart1 = ground;
        joint.CADAnyPart2 = ground;
        // PopulateCADItem creates the joint's markers and inputs, so the marker matrices and
        // enable flags can only be set after it.
        joint.PopulateCADItem();
        joint.CADMarker1.TransMatrixf = Matrix.Identity;
        joint.CADMarker2.TransMatrixf = Matrix.Identity;
        joint.JointForce.IsEnabled = true;
        // Both inputs are on, so the force and the damper each get engine markers; their names
        // must not collide.
        joint.JointLinearDamper.IsEnabled = true;

        joint.ConvertToARM();

        Assert.Equal("Axle:LinearDamper", joint.JointLinearDamper.Name);
        Assert.Equal("Axle:LinearDamper:I", joint.JointLinearDamper.CADMarker1.WrapObj.ACOM.Name);
        Assert.Equal("Axle:Force:I", joint.JointForce.CADMarker1.WrapObj.ACOM.Name);
    }

    [Fact]
    public void EquationTabRelativeChoiceIsWrittenToTheInput()
    {
        JointRotation rotation = new JointRotation((CADRevoluteJoint)null);
        rotation.IsEnabled = true;
        rotation.JointInputValueType = JointInputValueType.Equation;
        rotation.Equation = "2*time";
        using (Form form = new Form())
        {
            // The second constructor argument is left null here.
            SetMotionControl control = new SetMotionControl(rotation, null);
            form.Controls.Add(control);
            form.Show();
            ((RadioButton)control.Controls.Find("radEquationRelative", true)[0]).Checked = true;
            ((Button)control.Controls.Find("cmdApply", true)[0]).PerformClick();
        }

        // PopulateWrapObject adds the current joint angle to the equation only when this is set.
        Assert.True(rotation.IsEquationRelativeToCurrentValue);
    }

    [Fact]
    public void ColourCycleReachesTheTwentiethColour()
    {
        // The count of 20 assumes PopulateColorList starts the cycle from the first colour,
        // whatever earlier tests drew.
        TELSAFENGlobal.PopulateColorList();
        Color color = Color.Empty;
        for (int i = 0; i < 20; i++)
        {
            color = TELSAFENGlobal.GetNextColor();
        }

        Assert.Equal(Color.Violet, color);
        Assert.Equal(Color.Aqua, TELSAFENGlobal.GetNextColor());
    }
}
