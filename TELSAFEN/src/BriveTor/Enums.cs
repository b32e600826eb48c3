/*
 * Enumerations that select how a joint input is expressed and which quantity a graph shows.
 * JointTorque.GetEquation switches on JointInputValueType, and its GetPlotData takes a
 * JointGraphType.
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
using SpaceClaim.Api.V9.Geometry.SurfaceData;

namespace BriveTor
{
    public enum JointInputValueType
    {
        Constant,
        Periodic,
        Equation,
        /// <summary>
        /// JointTorque.GetEquation has no case for this value, so a torque of this kind gets an
        /// empty equation string.
        /// </summary>
        InputGrapher        
    }

    public enum JointInputEquationType
    {
        Linear,
        Quadratic,
        Harmonic,
        Exponential,
        SmoothStep,
        SmoothSquareImpulse,
        SmoothRampTopImpulse,
        Custom,
        None
    }


    public enum JointGraphType
    {
        RelPosition,
        RelVelocity,
        RelAcceleration,
        RelAngle,
        RelAngVel,
        RelAngAcceleration,
        Force,
        Torque
    }

    public enum MarkerGraphType
    {
        Position,
        Velocity,
        Acceleration
    }

}
