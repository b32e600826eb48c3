using System;
using System.Diagnostics;
using ARMWrapper;



namespace TELSAFEN
{
   public class CADPlanarJoint:CADJoint
    {

       protected PlanarJoint wrapObj;
		/// <summary>
		/// Passed to SetOffset during conversion. It defaults to zero, and changes after conversion
		/// do not reach the wrapper.
		/// </summary>
		private Double offset = 0.0;


        public PlanarJoint WrapObj
        {
            get { return wrapObj; }
            set { wrapObj = value; }
        }


        public Double Offset
        {
            get { return offset; }
            set { offset = value; }
        }

        public override void PopulateCADItem()
        {
            base.PopulateCADItem();
        }

        public override void ConvertToARM()
		{
			
			
			
             this.wrapObj = this.parentCADAssembly.WrapObj.AddPlanarJoint();

			this.wrapObj.SetOffset(this.offset);

             PopulateWrapObject();
		}


        private void PopulateWrapObject()
        {


			this.wrapObj.SetName(this.name);
			Trace.WriteLine("CADPlanarJoint_PopulateWrapObject :" + this.name);





			
			
			// Markers are converted before their wrapper objects are handed to SetMarkerI and
			// SetMarkerJ.
			this.cadMarker1.ConvertToARM();
			this.cadMarker2.ConvertToARM();


			this.wrapObj.SetMarkerI(this.cadMarker1.WrapObj);
			this.wrapObj.SetMarkerJ(this.cadMarker2.WrapObj);
        }


         /// <summary>
         /// Lets the shared force/torque plotting code read this joint's data. It is valid only
         /// after ConvertToARM has set wrapObj.
         /// </summary>
         protected override Array GetForceTorqueArrayFromWrapObject(Int16 _iFrame)
        {
            return this.wrapObj.GetForceTorqueData(_iFrame);    // { label = Force i (N), label = Force j (N), label = Force k(N), 
                                                                                      //       label = Torque i (Nm), label = Torque j (Nm), label = Torque k (Nm) }
        }

    }
}
