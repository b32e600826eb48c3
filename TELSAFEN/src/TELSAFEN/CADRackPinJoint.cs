using System;
using ARMWrapper;
using System.Diagnostics;



namespace TELSAFEN
{
   public class CADRackPinJoint:CADJoint
    {

        private RackPinJoint wrapObj;
		
      
		/// <summary>
		/// Sent unchanged to SetPitchRadius. Zero or negative values are not checked here.
		/// </summary>
		private Double pitchRadius;


       /// <summary>
       /// Sent unchanged to SetConstant at conversion. Later changes do not reach an existing
       /// wrapper.
       /// </summary>
       private Double constant;


        public RackPinJoint WrapObj
        {
            get { return wrapObj; }
            set { wrapObj = value; }
        }


        public Double PitchRadius
        {
            get { return pitchRadius; }
            set { pitchRadius = value; }
        }

        public Double Constant
        {
            get { return constant; }
            set { constant = value; }
        }
        
        

        
        public override void PopulateCADItem()
        {
            base.PopulateCADItem();

            
        }
        
        
        public override void ConvertToARM()
		{
            this.wrapObj = this.parentCADAssembly.WrapObj.AddRackPinJoint();

            // Both parameters reach the wrapper before the name and markers are set.
            this.wrapObj.SetPitchRadius(this.pitchRadius);

            this.wrapObj.SetConstant(this.constant);

              PopulateWrapObject(); 
		}




        
        private void PopulateWrapObject()
		{

            this.wrapObj.SetName(this.name);
            Trace.WriteLine("CADRackPinJoint_PopulateWrapObject :" + this.name);




            this.cadMarker1.ConvertToARM();
			this.cadMarker2.ConvertToARM();


			this.wrapObj.SetMarkerI(this.cadMarker1.WrapObj);
			this.wrapObj.SetMarkerJ(this.cadMarker2.WrapObj);
		
		}




        /// <summary>
        /// Returns this joint's six-element force/torque data for a frame. It requires wrapObj from
        /// ConvertToARM.
        /// </summary>
        protected override Array GetForceTorqueArrayFromWrapObject(Int16 _iFrame)
        {
            return this.wrapObj.GetForceTorqueData(_iFrame);    // { label = Force i (N), label = Force j (N), label = Force k(N), 
            //       label = Torque i (Nm), label = Torque j (Nm), label = Torque k (Nm) }
        }
    }
}
