using System;


using SpaceClaim.Api.V9;
using SpaceClaim.Api.V9.Extensibility;
using System.Windows.Forms;
using System.Drawing;
using ARMWrapper;

namespace TELSAFEN
{
    /// <summary>
    /// Ribbon command that leaves SolsaRen and swaps its button back for the Start button, keeping
    /// the session for a later restart.
    /// </summary>
    public class ExitSolsaRenCapsule : CommandCapsule
    {
        public ExitSolsaRenCapsule()
            : base(
            "SolsaRen2012.ExitSolsaRen",        // A unique key that identifies this command.
            "Exit",        // The display text
            Properties.Resources.ExitSolsaRen,  // The icon for the command
		    "Exit to SpaceClaim"   // The tooltip string, or null if you do not have one
            )
        {
        }

        // Test whether the button should be enabled. 
        protected override void OnUpdate(SpaceClaim.Api.V9.Command command)
        {
            // Enable the button only if there is an active design window
            command.IsEnabled = SpaceClaim.Api.V9.Window.ActiveWindow != null;
        }

        // This will be called when the command is run.
        // context.Selection will contain any selected objects at the time the command is run.
        // The selection may be unreliable if ribbon tabs were changed after the selection was made in the design window.
        // buttonRect is the location of the command button or toolbar in screen coordinates.
        protected override void OnExecute(SpaceClaim.Api.V9.Command command, SpaceClaim.Api.V9.ExecutionContext context, Rectangle buttonRect)
        {
            try
            {
                // The panel is closed first; if that throws, the button swap and IsAlive below are
                // skipped and the user only sees the error.
                TELSAFENGlobal.ARMotionPanel.ExitMotionPanel();

                // ### To make invisible this Capsule
                this.Command.IsVisible = false;

                // ### To make visible SolsaRen on the Capsule
                TELSAFENGlobal.LoadSolsaRenCapsule.Command.IsVisible = true;

                // The session stays in the dictionary, so a later Start reuses it through
                // LoadSolsaRen.
                TELSAFENGlobal.ActiveCADSession.IsAlive = false;
            }
            catch (Exception ex)
            {
                
                MessageBox.Show("ExitSolsaRen: " + ex.ToString());
            }
        }
    }
}
