/*
 * Adds an extension method that copies an OVR 4×4 matrix into Unity's Matrix4x4 one element at a
 * time. Each element keeps the same row and column index, so no transpose or other conversion is
 * applied.
 */
using UnityEngine;

public static class OVRExtensions {

	public static Matrix4x4 ToMatrix4x4(this OVR.ovrMatrix4f ovrMat)
	{
		Matrix4x4 m = new Matrix4x4();

		m[0, 0] = ovrMat.m[0, 0];
		m[0, 1] = ovrMat.m[0, 1];
		m[0, 2] = ovrMat.m[0, 2];
		m[0, 3] = ovrMat.m[0, 3];

		m[1, 0] = ovrMat.m[1, 0];
		m[1, 1] = ovrMat.m[1, 1];
		m[1, 2] = ovrMat.m[1, 2];
		m[1, 3] = ovrMat.m[1, 3];

		m[2, 0] = ovrMat.m[2, 0];
		m[2, 1] = ovrMat.m[2, 1];
		m[2, 2] = ovrMat.m[2, 2];
		m[2, 3] = ovrMat.m[2, 3];

		m[3, 0] = ovrMat.m[3, 0];
		m[3, 1] = ovrMat.m[3, 1];
		m[3, 2] = ovrMat.m[3, 2];
		m[3, 3] = ovrMat.m[3, 3];


		return m;
	}
}
