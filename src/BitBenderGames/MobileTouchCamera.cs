/*
 * Declares option sets for camera zoom mode, snapping angle and the plane the camera moves on.
 */
using UnityEngine;

namespace BitBenderGames
{
    public enum PerspectiveZoomMode { FIELD_OF_VIEW, TRANSLATION };
    public enum SnapAngle { Straight_0_Degrees, Diagonal_45_Degrees };
    public enum CameraPlaneAxes { XY_2D_SIDESCROLL, XZ_TOP_DOWN };
}
