/*
 * Static helpers reset a GameObject's local transform or copy one into it. Instance methods draw a
 * quad covering the whole target once for each pass of a material, rendering a source texture into
 * a destination render texture.
 */
using UnityEngine;

public class OVRUtils
{

    public static void SetLocalTransformIdentity(ref GameObject gameObject)
    {
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localRotation = Quaternion.identity;
        gameObject.transform.localScale    = Vector3.one;
    }

    public static void SetLocalTransform(ref GameObject gameObject, ref Transform xfrm)
    {
        // This takes xfrm's world position and rotation as local values, but copies its localScale
        // as is.
        gameObject.transform.localPosition = xfrm.position;
        gameObject.transform.localRotation = xfrm.rotation;
        gameObject.transform.localScale    = xfrm.localScale;
    }

    public void Blit(RenderTexture source, RenderTexture dest, Material m, bool flip)
    {
        RenderTexture.active = dest;

        // Binding source as the global _MainTex lets every material pass sample it.
        source.SetGlobalShaderProperty("_MainTex");

        GL.PushMatrix();
        // The orthographic projection maps 0..1 onto the viewport, so the quad from (0,0) to (1,1)
        // fills dest.
        GL.LoadOrtho();

        for (int i = 0; i < m.passCount; ++i)
        {
            m.SetPass(i);
            DrawQuad(flip);
        }
        GL.PopMatrix();
    }

    public void DrawQuad(bool flip)
    {
        GL.Begin(GL.QUADS);
        // Flipping swaps the V coordinates, so the source appears upside down.
        if (flip)
        {
            GL.TexCoord2(0.0f, 1.0f); GL.Vertex3(0.0f, 0.0f, 0.1f);
            GL.TexCoord2(1.0f, 1.0f); GL.Vertex3(1.0f, 0.0f, 0.1f);
            GL.TexCoord2(1.0f, 0.0f); GL.Vertex3(1.0f, 1.0f, 0.1f);
            GL.TexCoord2(0.0f, 0.0f); GL.Vertex3(0.0f, 1.0f, 0.1f);
        }
        else
        {
            GL.TexCoord2(0.0f, 0.0f); GL.Vertex3(0.0f, 0.0f, 0.1f);
            GL.TexCoord2(1.0f, 0.0f); GL.Vertex3(1.0f, 0.0f, 0.1f);
            GL.TexCoord2(1.0f, 1.0f); GL.Vertex3(1.0f, 1.0f, 0.1f);
            GL.TexCoord2(0.0f, 1.0f); GL.Vertex3(0.0f, 1.0f, 0.1f);
        }
        GL.End();
    }
}
