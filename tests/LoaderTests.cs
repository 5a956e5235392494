/*
 * Checks the OBJ loader scenes, the blur control and the headset helpers. Each scene test builds a
 * scene through the static Scene helpers, advances it with Do commands, and then reads the objects
 * it made. Objects are found by name with GameObject.Find, so these tests depend on the scenes
 * naming them Body, Windscreen, LoadingText and BlurPlane. The URL test serves the build's sample
 * files over a loopback HttpListener. It loads once while that server runs and once after it
 * stops. The last three tests call OVR and OVRUtils members directly and inspect the vertex and
 * texture lists that GL records.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>The OBJ sample loaders, the blur plane and the headset helpers.</summary>
public class LoaderTests
{
    static Material MaterialOf(string name) { return GameObject.Find(name).renderer.material; }
    static int Vertices(string name) { return GameObject.Find(name).GetComponent<MeshFilter>().mesh.vertices.Length; }

    /// <summary>Starts the objurl scene, which first shows "Loading... N%", and returns its text
    /// once it stops loading.</summary>
    static string LoadFromUrl(string url)
    {
        Build("-scene", "objurl", url);
        Do("wait 0");
        GUIText text = GameObject.Find("LoadingText").GetComponent<GUIText>();
        // This is checked on the first frame, before loading ends, so a scene that finished at
        // once would fail here.
        Assert.StartsWith("Loading... ", text.text);
        // Polls with at most 1000 waits of 0.1. If loading never ends, the loading text itself
        // comes back and the caller's assertion fails.
        for (int i = 0; i < 1000 && text.text.StartsWith("Loading"); i++) Do("wait 0.1");
        return text.text;
    }

    [Fact]
    public void ObjSampleLoaderMakesTheCarWithAnOpaqueAndATransparentMaterial()
    {
        Build("-scene", "objsample");
        Do("wait 0");
        Assert.Equal(8, Vertices("Body"));
        // Each triangle takes three indices, so 12 triangles are 36 entries in the index array.
        Assert.Equal(12, GameObject.Find("Body").GetComponent<MeshFilter>().mesh.triangles.Length / 3);
        Assert.Equal(new Color(0.8f, 0.1f, 0.1f, 1), MaterialOf("Body").color);
        Assert.Equal(4, Vertices("Windscreen"));
        Assert.Equal(0.4f, MaterialOf("Windscreen").color.a);
    }

    [Fact]
    public void ObjTextAssetLoaderShowsLoadingThenMakesTheObjects()
    {
        Build("-scene", "objtext");
        Do("wait 0");
        GUIText text = GameObject.Find("LoadingText").GetComponent<GUIText>();
        Assert.True(text.enabled);
        Assert.Equal("Loading...", text.text);
        // After the first frame the loading text is up and no object exists yet; the next frame
        // makes the objects and hides the text.
        Assert.Null(GameObject.Find("Body"));
        Do("wait 0");
        Assert.False(text.enabled);
        Assert.Equal(4, Vertices("Windscreen"));
    }

    [Fact]
    public void ObjUrlLoaderShowsProgressAndCountsWhatItMadeOrNothingWhenTheUrlFails()
    {
        // Port 0 lets the system choose a free port. The probe is stopped at once so that
        // HttpListener can bind that port number.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = server.GetContext();
                    // AbsolutePath starts with a slash, so a request for /Car_obj.txt reads that
                    // name straight from the build's sample folder.
                    byte[] body = File.ReadAllBytes(Bin + "/Player_Data/ObjReader/Sample Files" + context.Request.Url.AbsolutePath);
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (HttpListenerException)
            {
                // The server stopped.
            }
        }) { IsBackground = true }.Start();
        try
        {
            Assert.Equal("Generated 2 GameObjects", LoadFromUrl("http://127.0.0.1:" + port + "/Car_obj.txt"));
            Assert.Equal(0.4f, MaterialOf("Windscreen").color.a);
        }
        finally
        {
            server.Stop();
        }
        // The server is stopped by now, so the same URL fails and the scene reports no objects;
        // the expected text has no plural s for zero.
        Assert.Equal("Generated 0 GameObject", LoadFromUrl("http://127.0.0.1:" + port + "/Car_obj.txt"));
    }

    [Fact]
    public void BlurControlStepsWithTheHeldButtonsWithinZeroToTwenty()
    {
        Build("-scene", "blur");
        Do("button Up 3");
        Assert.Equal(3f, MaterialOf("BlurPlane").GetFloat("_blurSizeXY"), 2);
        // The regex accepts 3 or 2.99 because a value built up in steps can print just under 3.
        Assert.Matches(@"Current value: (3\b|2\.99)", Do("screen"));
        // Holding far longer than needed checks the clamps: the value stops at 20 going up and at
        // 0 going down.
        Do("button Up 25");
        Assert.Equal(20f, MaterialOf("BlurPlane").GetFloat("_blurSizeXY"));
        Do("button Down 30");
        Assert.Equal(0f, MaterialOf("BlurPlane").GetFloat("_blurSizeXY"));
    }

    [Fact]
    public void ToMatrix4x4CopiesEachElementInPlace()
    {
        OVR.ovrMatrix4f ovr = new OVR.ovrMatrix4f { m = new float[4, 4] };
        ovr.m[0, 1] = 5;
        ovr.m[3, 2] = 7;
        Matrix4x4 m = ovr.ToMatrix4x4();
        Assert.Equal(5f, m[0, 1]);
        // [1,0] must stay 0 while [0,1] is 5, which a conversion that swapped rows and columns
        // would fail.
        Assert.Equal(0f, m[1, 0]);
        Assert.Equal(7f, m[3, 2]);
    }

    [Fact]
    public void DrawQuadFlipsOnlyTheVCoordinates()
    {
        // The checks below read entries 0 to 3 as the first quad and 4 to 7 as the second, so GL's
        // lists must be empty before the two calls.
        FrameLoop.Reset();
        new OVRUtils().DrawQuad(false);
        new OVRUtils().DrawQuad(true);
        Assert.Equal(GL.vertices.GetRange(0, 4), GL.vertices.GetRange(4, 4));
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(GL.texCoords[i].x, GL.texCoords[i + 4].x);
            Assert.Equal(1 - GL.texCoords[i].y, GL.texCoords[i + 4].y);
        }
    }

    [Fact]
    public void SetLocalTransformTakesWorldPositionAndRotationButLocalScale()
    {
        GameObject parent = new GameObject("parent"), child = new GameObject("child"), target = new GameObject("target");
        parent.transform.localPosition = new Vector3(1, 2, 3);
        parent.transform.localScale = new Vector3(2, 2, 2);
        child.transform.parent = parent.transform;
        child.transform.localPosition = new Vector3(1, 0, 0);
        child.transform.localScale = new Vector3(3, 3, 3);
        Transform xfrm = child.transform;
        // The child's world position is the parent's (1, 2, 3) plus the child's (1, 0, 0) scaled
        // by the parent's 2, giving (3, 2, 3). The scale taken is the child's local 3, not the
        // world 6.
        OVRUtils.SetLocalTransform(ref target, ref xfrm);
        Assert.Equal(new Vector3(3, 2, 3), target.transform.localPosition);
        Assert.Equal(new Vector3(3, 3, 3), target.transform.localScale);
        OVRUtils.SetLocalTransformIdentity(ref target);
        Assert.Equal(Vector3.zero, target.transform.localPosition);
    }
}
