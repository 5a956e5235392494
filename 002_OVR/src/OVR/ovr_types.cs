using System;

namespace OVR
{
    // The value types that ovr_definitions.cs and OVRExtensions.cs use: fields only.
    public struct ovrVector2i { public Int32 x, y; }

    public struct ovrSizei { public Int32 w, h; }

    public struct ovrVector2f { public float x, y; }

    public struct ovrVector3f { public float x, y, z; }

    public struct ovrQuatf { public float x, y, z, w; }

    public struct ovrPosef
    {
        public ovrQuatf Orientation;
        public ovrVector3f Position;
    }

    public struct ovrMatrix4f
    {
        public float[,] m;
    }
}
