// The start: builds the scene that Unity's scene file held, sets what the Inspector held, and runs
// the frame loop on the commands of standard input (see README).
using System;
using System.IO;
using UnityEngine;

public class Program
{
    public static void Main(string[] args)
    {
        Build(args);
        FrameLoop.Run(Console.In);
    }

    /// <summary>
    /// "-scene objsample", "-scene objtext [OBJ MTL]", "-scene objurl URL" or "-scene blur";
    /// anything else is the movie player, which reads the command line itself.
    /// </summary>
    public static void Build(string[] args)
    {
        FrameLoop.Reset();
        int at = Array.IndexOf(args, "-scene");
        string scene = at >= 0 && at + 1 < args.Length ? args[at + 1] : "player";
        if (scene == "blur")
        {
            GameObject plane = new GameObject("BlurPlane");
            plane.AddComponent<Renderer>();
            plane.AddComponent<BlurControl>();
            return;
        }
        new GameObject("ObjReader").AddComponent<ObjReader>();
        if (scene == "objsample")
        {
            ObjSampleLoader loader = new GameObject("ObjSampleLoader").AddComponent<ObjSampleLoader>();
            loader.standardMaterial = new Material { name = "standard" };
            loader.transparentMaterial = new Material { name = "transparent" };
        }
        else if (scene == "objtext")
        {
            new GameObject("LoadingText").AddComponent<GUIText>();
            ObjTextAssetLoader loader = new GameObject("ObjTextAssetLoader").AddComponent<ObjTextAssetLoader>();
            bool given = at + 3 < args.Length;
            string sample = Application.dataPath + "/ObjReader/Sample Files/";
            loader.objFile = new TextAsset(File.ReadAllText(given ? args[at + 2] : sample + "Car_obj.txt"));
            loader.mtlFile = new TextAsset(File.ReadAllText(given ? args[at + 3] : sample + "Car_mtl.txt"));
        }
        else if (scene == "objurl")
        {
            new GameObject("LoadingText").AddComponent<GUIText>();
            ObjUrlLoader loader = new GameObject("ObjUrlLoader").AddComponent<ObjUrlLoader>();
            if (at + 2 < args.Length) loader.objFileName = args[at + 2];
            loader.standardMaterial = new Material { name = "standard" };
        }
        else
        {
            BuildPlayer();
        }
    }

    static void BuildPlayer()
    {
        GameObject manager = new GameObject("MovieManager");
        manager.AddComponent<CustomPoleMediaPlayer>();
        manager.AddComponent<AVProWindowsMediaMovie>();

        MoviePlayerHUD hud = new GameObject("HUD").AddComponent<MoviePlayerHUD>();
        hud.skin = new GUISkin();
        hud.msgskin = new GUISkin();
        hud.Tabskin = new GUISkin();
        hud.VolUpskin = new GUISkin();
        hud.VolUpskin.button.name = "VolUp";
        hud.VolDnskin = new GUISkin();
        hud.VolDnskin.button.name = "VolDn";
        hud.font = new Font();
        // Blank placeholders for the help pictures.
        hud.HelpImage1 = new Texture2D(1, 1) { name = "HelpImage1" };
        hud.HelpImage2 = new Texture2D(1, 1) { name = "HelpImage2" };
        new GameObject("MessageHUD").AddComponent<MoviePlayerMessageHUD>().skin = new GUISkin();

        Part("NDPlane", 8);
        Part("NDPlaneY", 9);
        new GameObject("OVRCameraController").AddComponent<OVRCameraController>();

        GameObject screen = new GameObject("Screen");
        screen.transform.localScale = new Vector3(16, 9, 1);
        Mesh flat = new Mesh
        {
            vertices = new[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(0.5f, 0.5f, 0), new Vector3(-0.5f, 0.5f, 0) },
            uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) },
            triangles = new[] { 0, 2, 1, 0, 3, 2 }
        };
        foreach (GameObject eye in new[] { Part("ScreenL", 8), Part("ScreenR", 9) })
        {
            eye.transform.parent = screen.transform;
            eye.AddComponent<MeshFilter>().mesh = flat;
        }
    }

    /// <summary>An object with a renderer, on a layer that one eye's camera sees (8 left, 9 right).</summary>
    static GameObject Part(string name, int layer)
    {
        GameObject part = new GameObject(name);
        part.layer = layer;
        part.AddComponent<Renderer>();
        return part;
    }
}
