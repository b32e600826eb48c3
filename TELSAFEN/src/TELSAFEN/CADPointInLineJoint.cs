using System;
using System.Diagnostics;
using ARMWrapper;



namespace TELSAFEN
{
   public class CADPointInLineJoint:CADJoint
    {

       protected PointInLineJoint wrapObj;

       public PointInLineJoint WrapObj
        {
            get { return wrapObj; }
            set { wrapObj = value; }
        }

        

        public override void PopulateCADItem()
        {
            base.PopulateCADItem();
        }

        public override void ConvertToARM()
		{
             // The joint has no extra parameters, so creation is followed directly by naming and
             // marker setup.
             this.wrapObj = this.parentCADAssembly.WrapObj.AddPointInLineJoint();
             PopulateWrapObject();
		}


        private void PopulateWrapObject()
        {
			this.wrapObj.SetName(this.name);
			Trace.WriteLine("CADPointInLineJoint_PopulateWrapObject :" + this.name);




			this.cadMarker1.ConvertToARM();
			this.cadMarker2.ConvertToARM();


			this.wrapObj.SetMarkerI(this.cadMarker1.WrapObj);
			this.wrapObj.SetMarkerJ(this.cadMarker2.WrapObj);
        }




         /// <summary>
         /// Returns this joint's six-element force/torque data for one frame. It needs ConvertToARM
         /// to have run.
         /// </summary>
         protected override Array GetForceTorqueArrayFromWrapObject(Int16 _iFrame)
        {
            return this.wrapObj.GetForceTorqueData(_iFrame);    // { label = Force i (N), label = Force j (N), label = Force k(N), 
                                                                                      //       label = Torque i (Nm), label = Torque j (Nm), label = Torque k (Nm) }
        }
	}
}
