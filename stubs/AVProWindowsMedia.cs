// Stand-in for the AVPro Windows Media video plug-in: nothing is decoded or shown. A movie opens
// when its MP4/MOV file holds a 'mvhd' box, which gives the duration; while it plays, its position
// advances with the frame time until the end.
using System;
using System.IO;
using System.Text;
using UnityEngine;

public class AVProWindowsMedia
{
    public float Volume { get; set; }
    public float PositionSeconds { get; set; }
    public float DurationSeconds { get; private set; }
    public bool IsPlaying { get; private set; }
    public bool IsFinishedPlaying { get { return PositionSeconds >= DurationSeconds; } }

    public AVProWindowsMedia(float durationSeconds) { DurationSeconds = durationSeconds; }

    public void Play() { IsPlaying = true; }
    public void Pause() { IsPlaying = false; }

    internal void Advance(float seconds)
    {
        if (!IsPlaying) return;
        PositionSeconds = Math.Min(DurationSeconds, PositionSeconds + seconds);
        if (IsFinishedPlaying) IsPlaying = false;
    }
}

public class AVProWindowsMediaMovie : MonoBehaviour
{
    public string _folder = string.Empty;
    public string _filename = string.Empty;

    public AVProWindowsMedia MovieInstance { get; private set; }
    public Texture OutputTexture { get; private set; }

    /// <summary>Closes the current movie and opens _folder/_filename; false when it can't be opened.</summary>
    public bool LoadMovie(bool autoPlay)
    {
        MovieInstance = null;
        OutputTexture = null;
        string path = Path.Combine(_folder, _filename);
        if (!File.Exists(path)) return false;
        double duration;
        using (FileStream stream = File.OpenRead(path)) duration = Duration(stream, stream.Length);
        if (duration < 0) return false;
        MovieInstance = new AVProWindowsMedia((float)duration);
        OutputTexture = new Texture { name = _filename };
        if (autoPlay) MovieInstance.Play();
        return true;
    }

    void Update()
    {
        if (MovieInstance != null) MovieInstance.Advance(Time.deltaTime);
    }

    /// <summary>Seconds from the 'mvhd' box inside 'moov', among the boxes up to end; -1 without one.</summary>
    static double Duration(Stream stream, long end)
    {
        byte[] head = new byte[32];
        while (stream.Position + 8 <= end)
        {
            long box = stream.Position;
            stream.Read(head, 0, 8);
            long size = BigEndian(head, 0, 4);
            string type = Encoding.ASCII.GetString(head, 4, 4);
            int headerSize = 8;
            if (size == 1)
            {
                stream.Read(head, 8, 8);
                size = BigEndian(head, 8, 8);
                headerSize = 16;
            }
            else if (size == 0) size = end - box;
            if (size < headerSize || box + size > end) return -1;
            if (type == "moov") return Duration(stream, box + size);
            if (type == "mvhd")
            {
                stream.Read(head, 0, 32);
                // version 0 holds 32-bit times, version 1 64-bit ones, before the time scale.
                int at = head[0] == 1 ? 20 : 12;
                long scale = BigEndian(head, at, 4);
                long duration = BigEndian(head, at + 4, head[0] == 1 ? 8 : 4);
                return scale > 0 ? duration / (double)scale : -1;
            }
            stream.Position = box + size;
        }
        return -1;
    }

    static long BigEndian(byte[] bytes, int at, int count)
    {
        long value = 0;
        for (int i = 0; i < count; i++) value = value << 8 | bytes[at + i];
        return value;
    }
}
