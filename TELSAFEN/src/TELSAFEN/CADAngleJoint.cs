/*
 * Builds the ARM counterpart of an angle joint: ConvertToARM creates it on the parent assembly,
 * sets its angle from Offset, then names it and links both markers.
 */
using ARMWrapper;
using System;
using System.Diagnostics;

namespace TELSAFEN
{
  public class CADAngleJoint : CADJoint
  {
    protected AngleJoint wrapObj;
    private double offset;

    public AngleJoint WrapObj
    {
      get
      {
        return this.wrapObj;
      }
      set
      {
        this.wrapObj = value;
      }
    }

    public double Offset
    {
      get
      {
        return this.offset;
      }
      set
      {
        this.offset = value;
      }
    }

    public override void PopulateCADItem()
    {
      base.PopulateCADItem();
    }

    public override void ConvertToARM()
    {
      // The parent assembly's WrapObj must already exist, since it creates the joint.
      this.wrapObj = this.parentCADAssembly.WrapObj.AddAngleJoint();
            wrapObj.SetAngle(offset);
      this.PopulateWrapObject();
    }

    private void PopulateWrapObject()
    {
      this.wrapObj.SetName(this.name);
      Trace.WriteLine("CADAngleJoint_PopulateWrapObject :" + this.name);
      // Markers are converted before SetMarkerI/J so their WrapObj values exist when linked.
      this.cadMarker1.ConvertToARM();
      this.cadMarker2.ConvertToARM();
      this.wrapObj.SetMarkerI(this.cadMarker1.WrapObj);
      this.wrapObj.SetMarkerJ(this.cadMarker2.WrapObj);
    }

    /// <summary>
    /// Reads from the wrapped joint, so ConvertToARM must have run first.
    /// </summary>
    protected override Array GetForceTorqueArrayFromWrapObject(short _iFrame)
    {
      return this.wrapObj.GetForceTorqueData(_iFrame);
    }
  }
}
