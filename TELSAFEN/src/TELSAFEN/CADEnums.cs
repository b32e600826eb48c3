/*
 * Enumerations for the kinds of geometry, joint, tangent contact and gear that the CAD model code
 * chooses between. Each of the four includes a None member, which can stand for no selection.
 */
using SpaceClaim.Api.V9.Geometry;
using SpaceClaim.Api.V9;
using SpaceClaim;
using SpaceClaim.Api.V9.Extensibility;
using SpaceClaim.Api.V9.Modeler;



using System.Windows.Forms;
using System.Web;
using Microsoft.Win32;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Drawing;


using ZedGraph;
using SpaceClaim.Api.V9.Geometry.SurfaceData;

namespace TELSAFEN
{
    public enum GeometryType
    {
        Line,
        Circle,
        Point,
        Cylinder,
        Plane,
        Sphere,
        Cone,
        Frame,
        None
    }


    public enum JointType
    {
        Revolute,
        Cylindrical,
        PointInLine,
        PointInPlane,
        LineInPlane,
        Planar,
        Spherical,
        Rigid,
        None
    }


    public enum TangentType
    {
        Planar,
        LineInPlane,
        PointInPlane,
        RevCyl,
        SphSph,
        Rigid,
        None
    }

    public enum GearType
    {
        CylindricalGear,
        RackPin,
        BevelGear,
        BevelRackPin,
        None
    }

}
