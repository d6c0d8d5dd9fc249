/*
 * Wraps a native spline entity. Points are added relative to the spline in the current add point
 * style, and the spline is updated, terminated or reset through native calls. ManagedToRaw
 * translates the managed AddPointStyle enum into the native style one value at a time before each
 * SetAddPointStyle call, so no native call happens with an unmapped value.
 */
using Dratavex.Maths;
using System;
using static Dratavex.Engine.NativeMethods;

namespace Dratavex.Engine
{
    public class SplineEntity : RenderableEntity
    {
        /// <summary>
        /// The managed mirror of the native add point styles. A value added here also needs a case
        /// in ManagedToRaw, or setting it throws.
        /// </summary>
        public enum AddPointStyle
        {
            LineStyle,
            CurveStyle,
            Terminated
        }

        unsafe public SplineEntity(dratavex.SplineEntity* rawSplineEntity) :
            base((dratavex.RenderableEntity*)rawSplineEntity)
        {
            _rawSplineEntity = rawSplineEntity;
        }

        unsafe public void SetAddPointStyle(AddPointStyle addPointStyle)
        {
            SplineEntity_SetAddPointStyle(_rawSplineEntity, ManagedToRaw(addPointStyle));
        }

        /// <summary>
        /// Adds a point, relative to the spline's translation, in the current add point style.
        /// </summary>
        unsafe public void AddPoint(Vector3 point)
        {
            SplineEntity_AddPoint(_rawSplineEntity, point.X, point.Y, point.Z);
        }

        /// <summary>
        /// Rebuilds the spline's curve from its points.
        /// </summary>
        unsafe public void Update()
        {
            SplineEntity_Update(_rawSplineEntity);
        }

        unsafe public void Terminate()
        {
            SplineEntity_TerminateSpline(_rawSplineEntity);
        }

        unsafe public void Reset()
        {
            SplineEntity_ResetSplinePoints(_rawSplineEntity);
        }

        /// <summary>
        /// Each of the three managed values has one native counterpart. Any other value, such as an
        /// integer cast to the enum, throws ApplicationException before the native call is made.
        /// </summary>
        private dratavex.SplineEntity.add_point_style ManagedToRaw(AddPointStyle managed)
        {
            switch(managed)
            {
                case AddPointStyle.LineStyle:
                    return dratavex.SplineEntity.add_point_style.AddPointStyle_LineSegment;

                case AddPointStyle.CurveStyle:
                    return dratavex.SplineEntity.add_point_style.AddPointStyle_Curve;

                case AddPointStyle.Terminated:
                    return dratavex.SplineEntity.add_point_style.AddPointStyle_Terminate;

                default:
                    throw new ApplicationException("Unknown add point style");
            }
        }

        unsafe private dratavex.SplineEntity* _rawSplineEntity;
    }
}
