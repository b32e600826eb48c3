/*
 * A command, enabled only while a window is active, that builds the motion panel. It creates and
 * initializes a host capsule, creates the panel, registers the panel with SpaceClaim under that
 * capsule's command, then fills it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V9.Extensibility;
using File = System.IO.File;
using SpaceClaim.Api.V9;



namespace TELSAFEN
{
	public class AddSolsaRenPanelCapsule : CommandCapsule
	 {
        public AddSolsaRenPanelCapsule()
            : base("SolsaRen2012.AddSolsaRenPanel", "Exit")
        {
        }
     
		protected override void OnUpdate(SpaceClaim.Api.V9.Command command)
		 { 
            command.IsEnabled = Window.ActiveWindow != null; 
          
     }

		protected override void OnExecute(SpaceClaim.Api.V9.Command command, ExecutionContext context, Rectangle buttonRect)
			{
			
			 
			 try
			 {
            
            // Each execution creates a new capsule and panel and overwrites the global references.
            // The capsule is initialized before its Command is used for registration.
            TELSAFENGlobal.ARMotionPanelCapsule = new LoadSolsaRenPanelCapsule();
            TELSAFENGlobal.ARMotionPanelCapsule.Initialize(); 
            
            

            TELSAFENGlobal.ARMotionPanel = new TelviTro.ARMotionPanel();




            SpaceClaim.Api.V9.Application.AddCustomPanel(TELSAFENGlobal.ARMotionPanelCapsule.Command, TELSAFENGlobal.ARMotionPanel);

            TELSAFENGlobal.ARMotionPanel.PopulateMotionPanel();
			}

			catch (Exception ex)
				{
				// Any failure while creating, registering or filling the panel is shown as the
				// full exception text instead of propagating.
				MessageBox.Show(ex.ToString());
				}
		}
     
	}

     


  
  
 }
