using System.Linq;
using System.Windows.Forms;
using BriveTor;
using TELSAFEN;
using TelviTro;
using Xunit;

// Issue 7: the designer code reads its images from the embedded TelviTro.<Class>.resources
// (blank placeholders), so the panel and the dialogs construct under Mono with them in place.
public class FormsResourcesTests
{
    static int ToolStripImages(Control control)
    {
        return control.Controls.Find("toolStrip1", true).Concat(control.Controls.Find("toolStrip2", true))
            .SelectMany(strip => ((ToolStrip)strip).Items.Cast<ToolStripItem>()).Count(item => item.Image != null);
    }

    static TreeView Tree(Control control, string name)
    {
        return (TreeView)control.Controls.Find(name, true)[0];
    }

    [Fact]
    public void MotionPanelHasItsToolbarAndBrowserImages()
    {
        // Built as the load command builds it, before any session is attached.
        using (ARMotionPanel panel = new ARMotionPanel())
        {
            Assert.Equal(18, ToolStripImages(panel));
            Assert.Equal(8, Tree(panel, "browserTree").ImageList.Images.Count);
        }
    }

    [Fact]
    public void PlotDialogHasItsTwelveTreeImages()
    {
        using (PlotCmdDlg dialog = new PlotCmdDlg(new CADAssembly(new CADSession())))
        {
            // The check/uncheck toggle swaps image indices 3 and 4, the input nodes use up to 11.
            Assert.Equal(12, Tree(dialog, "treeView1").ImageList.Images.Count);
        }
    }

    [Fact]
    public void JointInputDialogHasItsButtonAndHelpImages()
    {
        CADCylindricalJoint joint = new CADCylindricalJoint();
        joint.JointRotation = new JointRotation(joint);
        joint.JointTorque = new JointTorque(joint);
        joint.JointRotarySpring = new JointRotarySpring(joint);
        joint.JointRotaryDamper = new JointRotaryDamper(joint);
        joint.JointTranslation = new JointTranslation(joint);
        joint.JointForce = new JointForce(joint);
        joint.JointLinearSpring = new JointLinearSpring(joint);
        joint.JointLinearDamper = new JointLinearDamper(joint);
        using (SetJointInputCmdDlg dialog = new SetJointInputCmdDlg(joint))
        using (SetForceTorqueControl torque = new SetForceTorqueControl(joint.JointTorque, dialog))
        {
            Assert.Equal(8, ToolStripImages(dialog));
            // The dialog opens on the rotation input, a SetMotionControl.
            Assert.NotNull(((Button)dialog.Controls.Find("cmdEquationHelp", true)[0]).BackgroundImage);
            Assert.NotNull(((Button)torque.Controls.Find("cmdEquationHelp", true)[0]).BackgroundImage);
        }
    }
}
