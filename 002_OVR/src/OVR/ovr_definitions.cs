using UnityEngine;
using System;
using System.Runtime.InteropServices;

// Warning disable
#pragma warning disable 1591




namespace OVR
{

    public enum ovrTrackingCaps
    {
        /// <summary>
        /// Single-bit flags, combined with |.
        /// </summary>
        ovrTrackingCap_Orientation      = 0x0010,
        ovrTrackingCap_MagYawCorrection = 0x0020,
        ovrTrackingCap_Position         = 0x0040,
        ovrTrackingCap_Idle             = 0x0100
    }

 
    // HMD and Sensor status flags
    // Used with ovrTrackingState::StatusFlags.
    public enum ovrStatusBits
    {
       
        /// <summary>
        /// Single bits; 0x0008, 0x0010 and 0x0040 have no name here.
        /// </summary>
        ovrStatus_OrientationTracked    = 0x0001,  
        ovrStatus_PositionTracked       = 0x0002,  
        ovrStatus_CameraPoseTracked     = 0x0004, 
        ovrStatus_PositionConnected     = 0x0020,  	
        ovrStatus_HmdConnected          = 0x0080   
    };
    

	//  Distortion capability bits
	//  Support query bits for ovrHmdCaps::ovrHmdCap_DistortionCaps if not set by user.
    public enum ovrDistortionCaps
    {
        /// <summary>
        /// Single bits. 0x04 is unused, and ProfileNoTimewarpSpinWaits sits far above the rest at
        /// 0x10000.
        /// </summary>
        ovrDistortionCap_Chromatic        = 0x01,   // Supports chromatic aberration correction. 
        ovrDistortionCap_TimeWarp		  = 0x02,	// Supports timewarp.
		ovrDistortionCap_Vignette		  = 0x08,	// Supports vignetting around the edges of the view.
        ovrDistortionCap_NoRestore        = 0x10,   // Do not save and restore the graphics and compute state when rendering distortion.
        ovrDistortionCap_FlipInput        = 0x20,   // Flip the vertical texture coordinate of input images.
        ovrDistortionCap_SRGB             = 0x40,   // Assume input images are in SRGB gamma-corrected color space.
        ovrDistortionCap_Overdrive        = 0x80,   // Overdrive brightness transitions to reduce artifacts on DK2+ displays.
        ovrDistortionCap_ProfileNoTimewarpSpinWaits =  0x10000 // Turn off TimeWarp to reduce GPU workload for profiling.
    };


    // HMD states/capabilities passed to ovrHmd_Create, or OVR_BOOTSTRAP.
    public enum ovrHmdCaps
    {
        // Read-only flags

		// These HmdCaps values are reported in ovrHmdDesc::HmdCaps.
        ovrHmdCap_Present               = 0x0001,  // The HMD is plugged in.
        /// <summary>
        /// Present, Available, Captured and ExtendDesktop take the low bits 0x000F, which neither
        /// mask below includes.
        /// </summary>
        ovrHmdCap_Available             = 0x0002,  // The HMD is plugged in and not in use by another app.
        ovrHmdCap_Captured              = 0x0004,  // HMD is plugged in and owned by this rendering instance.
        ovrHmdCap_ExtendDesktop         = 0x0008,  // When set, HMD is in Extended Desktop mode.
        ovrHmdCap_NoMirrorToWindow      = 0x2000,  // Disables mirroring of HMD output to the window.
        ovrHmdCap_DisplayOff            = 0x0040,  // Turns off HMD screen and output (only if 'ovrHmdCap_NoMirrorToWindow' is set).
        ovrHmdCap_LowPersistence        = 0x0080,  // HMD supports low persistence mode.
        ovrHmdCap_DynamicPrediction     = 0x0200,  // Adjust prediction dynamically based on internally measured latency.
        /// <summary>
        /// Writable_Mask 0x33F0 covers NoMirrorToWindow, NoVSync, DynamicPrediction, LowPersistence
        /// and DisplayOff. Service_Mask 0x23F0 is the same less NoVSync (0x1000).
        /// </summary>
        ovrHmdCap_NoVSync               = 0x1000,  // Support rendering without VSync for debugging.
  
        // These flags can be passed into ovrHmd_SetEnabledCaps.
        ovrHmdCap_Writable_Mask         = 0x33F0,
		// These flags are currently passed into ovrHmd_ConfigureTracking.
        ovrHmdCap_Service_Mask          = 0x23F0
    };



	//  Types of Hmd hardware
	//  See ovrHmdDesc.Type.
    public enum ovrHmdType
    {
        /// <summary>
        /// Explicit values with gaps; renumbering would change which value each member maps to.
        /// </summary>
        ovrHmd_None        = 0,
        ovrHmd_DK1         = 3,
        ovrHmd_DKHD        = 4,
        ovrHmd_DK2         = 6,
        ovrHmd_Other       = 7
    };

    //  HMD render-target types.
    //  See ovrTextureHeader::API field.
    public enum ovrRenderAPIType
    {
        /// <summary>
        /// Implicit values 0 to 6 in declared order, so inserting or reordering members shifts
        /// every later value. Count (6) marks the end and is not an API.
        /// </summary>
        ovrRenderAPI_None,
        ovrRenderAPI_OpenGL,
        ovrRenderAPI_Android_GLES,
        ovrRenderAPI_D3D9,
        ovrRenderAPI_D3D10,
        ovrRenderAPI_D3D11,
        ovrRenderAPI_Count
    };


    //  Rendering API-independent part of configuration structure.
    public struct ovrRenderAPIConfigHeader
    {
        public ovrRenderAPIType API;
        public ovrSizei RTSize;
        public Int32 Multisample;
	};

    // Integer rectangle: position and size.
    public struct ovrRecti
    {
        public ovrVector2i Pos;
        public ovrSizei Size;
    };

    // ovrMatrix4f is used to store result matrices of the ovrMatrix4f_ tools.
    [StructLayout(LayoutKind.Sequential)]
    public struct ovrMatrix4f_Raw
    {
        /// <summary>
        /// m00 to m33 in declared order: 16 floats, 64 bytes.
        /// </summary>
        public float m00, m01, m02, m03;
        public float m10, m11, m12, m13;
        public float m20, m21, m22, m23;
        public float m30, m31, m32, m33;
    }


	//-------------------------------------------------------------
	// TrackingState

    public struct ovrPoseStatef
    {
		public ovrPosef  ThePose;                    // Position and orientation
		public ovrVector3f  AngularVelocity;         // Angular velocity in radians per second
		public ovrVector3f  LinearVelocity;          // Velocity in meters per second
		public ovrVector3f  AngularAcceleration;     // Angular acceleration in radians per second per second
		public ovrVector3f  LinearAcceleration;      // Acceleration in meters per second per second
		public double    TimeInSeconds;      // Absolute time that this pose refers to. See ovr_GetTimeInSeconds()

	}


	// Tracking state at a given absolute time (describes predicted HMD pose, etc.).
	// Returned by ovrHmd_GetTrackingState. 
    public struct ovrTrackingState
    {
		// Predicted head pose (and derivatives) at the requested absolute time.
		// The look-ahead interval is equal to (HeadPose.TimeInSeconds - RawSensorData.TimeInSeconds).
		public ovrPoseStatef	HeadPose;

		// Current pose of the external camera (if present).
		// This pose includes camera tilt (roll and pitch). For a leveled coordinate
		// system use LeveledCameraPose.)
		public ovrPosef		CameraPose;

		// Camera frame aligned with gravity.
		// This value includes position and yaw of the camera, but not roll and pitch.
		// It can be used as a reference point to render real-world objects in the correct location.
		public ovrPosef		LeveledCameraPose;

		// The most recent sensor data received from the HMD.
		public ovrSensorData		RawSensorData;

		// Tracking status described by ovrStatusBits.
        public UInt32 StatusFlags;
	};


	//-----------------------------------------------------------------------------------
	// Frame timing and vsync management
	//

    // Internal C# shim struct for calling ovr_GetFrameTiming
    [StructLayout(LayoutKind.Sequential)]
    internal struct ovrFrameTiming_Raw
    {
		/// <summary>
		/// Default sequential packing aligns the following doubles on 8 bytes, which leaves a
		/// 4-byte gap after this float.
		/// </summary>
		public float DeltaSeconds;

        // All of these values are absolute times in seconds and can be compared against ovr_GetTimeInSeconds()
		public double ThisFrameSeconds;
        public double TimewarpPointSeconds;
        public double NextFrameSeconds;
        public double ScanoutMidpointSeconds;
        public double EyeScanoutSeconds_0;
	    public double EyeScanoutSeconds_1;
    }


    //-----------------------------------------------------------------------------------
    // ***** Health and Safety Warning Display interface.

    public struct ovrHSWDisplayState
    {
        // If true then the warning should currently be visible. 
        // Set by the API based on whether the warning was being 
        // displayed during the most recent rendered frame and
        // the user's interaction with it.
        public bool Displayed;


        // Absolute time when the warning was first displayed (in seconds). See ovr_GetTimeInSeconds().
        // If the warning has never been displayed this will be 0.0.
        public double StartTime;

        // Earliest absolute time when the warning can be dismissed (in seconds). See ovr_GetTimeInSeconds().
        // If the warning has never been displayed this will be 0.0.
        public double DismissibleTime;

    }


	//-----------------------------------------------------------------------------------
	// Graphics Setup

	// Platform-independent part of rendering API-configuration data.
	// It is a part of ovrRenderAPIConfig.
    [StructLayout(LayoutKind.Sequential)]
    public struct ovrRenderAPIConfig_Raw
    {
		public ovrRenderAPIConfigHeader Header;
		/// <summary>
		/// Eight pointer-sized slots hold API-specific data. The slot count fixes the struct size,
		/// and each slot is 4 or 8 bytes with the process bitness.
		/// </summary>
		public System.IntPtr PlatformData_0;
		public System.IntPtr PlatformData_1;
		public System.IntPtr PlatformData_2;
		public System.IntPtr PlatformData_3;
		public System.IntPtr PlatformData_4;
		public System.IntPtr PlatformData_5;
		public System.IntPtr PlatformData_6;
		public System.IntPtr PlatformData_7;
	};


	// Platform-independent part of attached rendering buffers.
	// It is a part of ovrTexture.
    [StructLayout(LayoutKind.Sequential)]
    public struct ovrTextureHeader
    {
		public ovrRenderAPIType API;
		public ovrSizei TextureSize;
		public ovrRecti RenderViewport; // Pixel viewport in texture that holds eyeTexture.
	};

    /// <summary>
    /// Same shape as ovrRenderAPIConfig_Raw: a header followed by eight pointer-sized slots of
    /// API-specific data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ovrTexture_Raw
    {
        public ovrTextureHeader Header;
        public IntPtr PlatformData_0;
        public IntPtr PlatformData_1;
        public IntPtr PlatformData_2;
        public IntPtr PlatformData_3;
        public IntPtr PlatformData_4;
        public IntPtr PlatformData_5;
        public IntPtr PlatformData_6;
        public IntPtr PlatformData_7;
    };

    //-----------------------------------------------------------------------------------
	// Distortion rendering

    // Describes a vertex used by the distortion mesh rendering.
    // This is intended to be converted into the engine-specific format
    [StructLayout(LayoutKind.Sequential)]
    public struct ovrDistortionVertex
    {
        public ovrVector2f ScreenPosNDC; // [-1,+1],[-1,+1] over the entire framebuffer.
        public float TimeWarpFactor;     // Lerp factor between time-warp matrices.
        public float VignetteFactor;     // Vignette fade factor.
        /// <summary>
        /// One tangent-angle pair per color channel.
        /// </summary>
        public ovrVector2f TanEyeAnglesR;
        public ovrVector2f TanEyeAnglesG;
        public ovrVector2f TanEyeAnglesB;
    };

    internal struct ovrDistortionMesh_Raw
    {
        /// <summary>
        /// The counts give how many elements each pointer addresses.
        /// </summary>
        public IntPtr pVertexData;
        public IntPtr pIndexData;
        public UInt32 VertexCount;
        public UInt32 IndexCount;
    };



    // Used to specify which eye (left or right) is specified as a field.
    public enum ovrEyeType
    {
        ovrEye_Left  = 0,
        ovrEye_Right = 1,
        /// <summary>
        /// Count is the number of eyes, for sizing arrays; it is not an eye.
        /// </summary>
        ovrEye_Count = 2
    };

	// Field of view of a direction represented as negative & positive tangent 
	// angles for top/bottom and left/right edges of a viewing frustum.
    public struct ovrFovPort
    {
        /// <summary>
        /// Values are tangents, not angles: a symmetric 90-degree view gives 1 on each side, since
        /// tan 45° = 1.
        /// </summary>
        public float UpTan;     // The +up side angle.
        public float DownTan;   // The -down side angle.
        public float LeftTan;   // The -left side angle.
        public float RightTan;  // The +right side angle.
    };

    public struct ovrEyeRenderDesc {
        ovrEyeType Eye;
        ovrFovPort Fov;
        ovrRecti DistortedViewport;
        ovrVector2f PixelsPerTanAngleAtCenter;
        ovrVector3f ViewAdjust;
    };


	//-------------------------------------------------------------
	// Sensor

    [StructLayout(LayoutKind.Sequential)]
    public struct ovrSensorData
    {
        public ovrVector3f Accelerometer;  // Acceleration reading in m/s^2.
        public ovrVector3f Gyro;           // Rotation rate in rad/s.
        public ovrVector3f Magnetometer;   // Magnetic field in Gauss.
        public float Temperature;          // Temperature of the sensor in degrees Celsius.
        public float TimeInSeconds;        // Time when the reported IMU reading took place, in seconds.
    };
}
