using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V9.Extensibility;
using File = System.IO.File;
using SpaceClaim.Api.V9;



namespace TELSAFEN
{
	/// <summary>
	/// Capsule whose Command serves as the host for the motion panel added by
	/// AddSolsaRenPanelCapsule.
	/// </summary>
	public class LoadSolsaRenPanelCapsule:CommandCapsule
	{
		public LoadSolsaRenPanelCapsule ():base("SolsaRen2012.LoadSolsaRenPanel", "SolsaRen")
		{
		}

		protected override void OnUpdate (SpaceClaim.Api.V9.Command command)
		 {
			 command.IsEnabled = Window.ActiveWindow != null;
			 
		 }

		/// <summary>
		/// Executing only makes the command visible; the panel itself is built elsewhere.
		/// </summary>
		protected override void OnExecute (SpaceClaim.Api.V9.Command command, ExecutionContext context, Rectangle buttonRect)
        {
			command.IsVisible = true;


        }

	}
}
