using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

// The scenes share the engine's static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds scenes with the start's own code and drives them with its input commands.</summary>
static class Scene
{
    public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');

    public static string Temp()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static string Conf(bool loop = true, int interval = 15)
    {
        return "<root><Volume value='50'/><AutoStart value='true'/><Loop value='" + loop + "'/><ResetZ value='11'/>"
            + "<SlideShow interval='" + interval + "'/><UsePulfrich3D value='true'/></root>";
    }

    /// <summary>The movie player with dir as the program's folder: conf.xml (none when null) and
    /// playlist.txt beside it; one frame runs.</summary>
    public static void Player(string dir, string conf, params string[] playlist)
    {
        Application.dataPath = dir + "/Player_Data";
        if (conf != null) File.WriteAllText(dir + "/conf.xml", conf);
        File.WriteAllLines(dir + "/playlist.txt", playlist);
        SBSstate.set2D();
        SBSstate.isLR = true;
        SBSstate.isHalf = true;
        Program.Build(new string[0]);
        Do("wait 0");
    }

    /// <summary>Any other scene, with the program's own data folder.</summary>
    public static void Build(params string[] args)
    {
        Application.dataPath = Bin + "/Player_Data";
        Program.Build(args);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public static string Do(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string command in commands) FrameLoop.Command(command);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    /// <summary>Runs Player.exe under Mono with the arguments and the commands as standard input.</summary>
    public static string Start(string input, params string[] args)
    {
        ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Bin + "/Player.exe\" \"" + string.Join("\" \"", args) + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            StandardOutputEncoding = Encoding.UTF8,
            UseShellExecute = false
        };
        start.EnvironmentVariables["LANG"] = "C.UTF-8";
        using (Process process = Process.Start(start))
        {
            process.StandardInput.Write(input);
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    public static T Get<T>(string name) where T : class
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    /// <summary>An MP4 file with only the boxes the video plug-in reads: ftyp, mdat and moov/mvhd.</summary>
    public static string Movie(string dir, string name, int seconds)
    {
        MemoryStream mp4 = new MemoryStream();
        Box(mp4, "ftyp", Encoding.ASCII.GetBytes("isom\0\0\0\0"));
        Box(mp4, "mdat", new byte[64]);
        byte[] mvhd = new byte[100];
        Array.Copy(BigEndian(1000), 0, mvhd, 12, 4);
        Array.Copy(BigEndian(seconds * 1000), 0, mvhd, 16, 4);
        MemoryStream moov = new MemoryStream();
        Box(moov, "mvhd", mvhd);
        Box(mp4, "moov", moov.ToArray());
        File.WriteAllBytes(dir + "/" + name, mp4.ToArray());
        return dir + "/" + name;
    }

    public static string Picture(string dir, string name)
    {
        File.WriteAllBytes(dir + "/" + name, new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
        return dir + "/" + name;
    }

    static void Box(Stream stream, string type, byte[] body)
    {
        stream.Write(BigEndian(body.Length + 8), 0, 4);
        stream.Write(Encoding.ASCII.GetBytes(type), 0, 4);
        stream.Write(body, 0, body.Length);
    }

    static byte[] BigEndian(int value)
    {
        return new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
    }
}
