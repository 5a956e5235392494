/*
 * Drives the movie player scene as a user would, through Do commands that click, hold, slide,
 * wait, move the mouse, turn the wheel and press keys. Each test then reads the player's fields,
 * the screen objects and the files the player writes. Every test gets its own folder from Temp in
 * the dir field, since xUnit makes a new instance for each test. Movies, pictures, playlists and
 * conf.xml go into that folder. Mp, Hud, Movie and Screen look their objects up again on every
 * use. Text checks read the output of the screen command, where each control appears as its kind
 * followed by its text.
 */
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>The movie player's jobs, each driven through the panel as a user would.</summary>
public class PlayerTests
{
    readonly string dir = Temp();

    CustomPoleMediaPlayer Mp { get { return Get<CustomPoleMediaPlayer>("MovieManager"); } }
    MoviePlayerHUD Hud { get { return Get<MoviePlayerHUD>("HUD"); } }
    /// <summary>
    /// This is null while no movie is open, as after a file that can't be opened.
    /// </summary>
    AVProWindowsMedia Movie { get { return Mp._movie.MovieInstance; } }
    Transform Screen { get { return GameObject.Find("Screen").transform; } }
    Material Eye(string name) { return GameObject.Find(name).renderer.material; }

    [Fact]
    public void StartsWithFoldersFilesAndTheLastPlaylistOnItsCommandLine()
    {
        Directory.CreateDirectory(dir + "/folder");
        Scene.Movie(dir + "/folder", "a.mp4", 5);
        string one = Scene.Movie(dir, "one.mp4", 5);
        string japanese = Scene.Movie(dir, "映画.mp4", 5);
        File.WriteAllText(dir + "/skipped.exe", string.Empty);
        File.WriteAllText(dir + "/first.txt", one + "\r\n");
        // The playlist is written in Shift JIS rather than UTF-8, so the name comes back intact
        // only if the player reads it in that encoding.
        File.WriteAllBytes(dir + "/last.txt", Encoding.GetEncoding("shift_jis").GetBytes(japanese + "\r\n"));

        string output = Start("click <<\nclick #1\nclick #2\nscreen\n", dir + "/folder", one, dir + "/first.txt", dir + "/skipped.exe", dir + "/last.txt");

        // The three files are a.mp4 from the folder, one.mp4 named directly and 映画.mp4 from
        // last.txt. skipped.exe is left out, and first.txt, not being the last playlist, adds
        // nothing; otherwise one.mp4 would make a fourth entry.
        Assert.Contains("file count=3", output);
        Assert.Contains("Label " + japanese + "\n", output);
    }

    [Fact]
    public void PlaysPausesStepsAndGoesOnWhenAnItemEnds()
    {
        string a = Scene.Movie(dir, "a.mp4", 1), p = Picture(dir, "p.png"), b = Scene.Movie(dir, "b.mp4", 1);
        Player(dir, Conf(interval: 2), a, p, b);
        Assert.True(Movie.IsPlaying);
        Do("click PAUSE");
        Assert.False(Movie.IsPlaying);
        Do("click PLAY", "click >>");
        Assert.Equal(p, Hud.filename);
        Assert.Equal("p.png", Eye("ScreenR").mainTexture.name);
        // From p, two steps back reach a and then wrap to b, the last item. The 1-second movie b
        // ends and play wraps to a; a ends and moves to p. The picture p stays for the 2-second
        // interval before b follows.
        Do("click <<", "click <<");
        Assert.Equal(b, Hud.filename);
        Do("wait 1.1");
        Assert.Equal(a, Hud.filename);
        Do("wait 1.1");
        Assert.Equal(p, Hud.filename);
        Do("wait 2.1");
        Assert.Equal(b, Hud.filename);
        Assert.Equal("b.mp4", Eye("ScreenL").mainTexture.name);
    }

    [Fact]
    public void AFileThatCantBeOpenedStopsAndWithoutLoopPlayingStopsPastTheEnd()
    {
        string bad = dir + "/bad.mp4", a = Scene.Movie(dir, "a.mp4", 1);
        File.WriteAllText(bad, "no movie here");
        Player(dir, Conf(loop: false), bad, a);
        Assert.Equal("Can't open bad.mp4", Get<MoviePlayerMessageHUD>("MessageHUD").msg);
        Assert.Null(Movie);
        // Without loop, the player moves on from bad.mp4 to a, lets a finish and stays there. A
        // further >> does not wrap back and leaves the movie stopped.
        Do("click >>", "wait 1.1");
        Assert.Equal(a, Hud.filename);
        Assert.True(Movie.IsFinishedPlaying);
        Do("click >>");
        Assert.Equal(a, Hud.filename);
        Assert.False(Movie.IsPlaying);
    }

    [Fact]
    public void HeldVolumeButtonsStepTheVolumeWithinItsRangeAndWriteItToConfXml()
    {
        Player(dir, null, Scene.Movie(dir, "a.mp4", 5));
        // Reaching 0.55 after five counts implies a start of 0.5 and a step of 0.01. Sixty counts
        // down would pass below 0, so the 0 shows the lower clamp. conf.xml holds the volume as a
        // percentage.
        Do("hold VolUp 5");
        Assert.Equal(0.55f, Movie.Volume, 3);
        Assert.Contains("<Volume value=\"55\" />", File.ReadAllText(dir + "/conf.xml"));
        Do("hold VolDn 60");
        Assert.Equal(0f, Movie.Volume);
        Assert.Contains("<Volume value=\"0\" />", File.ReadAllText(dir + "/conf.xml"));
    }

    [Fact]
    public void PageOneSavesDeletesShufflesLocksAndMovesTheScreen()
    {
        string a = Scene.Movie(dir, "a.mp4", 5), b = Scene.Movie(dir, "b.mp4", 5);
        Player(dir, Conf(), a, b, a);
        // From the screen's start at (0, 0, 11), ten counts each of ↑ and ⇧ add 0.05 per count on
        // y and z. Four counts of ↷ add half a degree each about y. Values are compared as text
        // rounded to two or four decimals so float error does not matter.
        Do("click #1", "hold ↑ 10", "hold ⇧ 10", "hold ↷ 4");
        Assert.Equal(new Vector3(0, 0.5f, 11.5f).ToString(), Screen.localPosition.ToString());
        Assert.Equal(Quaternion.Euler(0, 2, 0).ToString(), Screen.localRotation.ToString());
        // With ScrLock on, neither ← nor RESET moves the screen; after unlocking, RESET brings
        // back the start position and rotation.
        Do("click ScrLock", "hold ← 10", "click RESET");
        Assert.Equal(new Vector3(0, 0.5f, 11.5f).ToString(), Screen.localPosition.ToString());
        Do("click ScrLock", "click RESET");
        Assert.Equal(new Vector3(0, 0, 11).ToString(), Screen.localPosition.ToString());
        Assert.Equal(Quaternion.identity, Screen.localRotation);
        // ViewRESET clears the rotation but keeps the -0.1 that two counts of ↓ gave.
        Do("hold ↶ 2", "hold ↓ 2", "click <<<", "click ViewRESET");
        Assert.Equal(Quaternion.identity, Screen.localRotation);
        Assert.Equal(new Vector3(0, -0.1f, 11).ToString(), Screen.localPosition.ToString());

        // Del takes the current first a off the list but not off the disk, leaving b and then the
        // second a, and moves play to b.
        Do("click #1", "click Del");
        Assert.Equal(new object[] { b, a }, Mp.al.ToArray());
        Assert.Equal(b, Hud.filename);
        Assert.True(File.Exists(a));
        Do("click Save");
        Assert.Equal(new[] { b, a }, File.ReadAllLines(dir + "/playlist.txt"));
        // The list is empty after the last Del, and the file name shown becomes empty.
        Do("click Shuffle", "click Del", "click Del");
        Assert.Empty(Mp.al);
        Assert.Equal(string.Empty, Hud.filename);
    }

    [Fact]
    public void PageTwoShowsTheFileAndTimeAndSeeks()
    {
        string a = Scene.Movie(dir, "a.mp4", 100);
        Player(dir, Conf(), a);
        Do("wait 4.9", "click #1", "click #2");
        // A precision of 0 compares after rounding, so 4.9 seconds of play counts as 5.
        Assert.Equal(5f, Hud.slider, 0);
        string screen = Do("screen");
        Assert.Contains("Label " + a + "\n", screen);
        // The 100-second movie shows its length as 01:40.
        Assert.Contains("Label 00:05 / 01:40\n", screen);
        // The slider value is in seconds, and the seek shows after one more frame.
        Do("slide 50", "wait 0");
        Assert.Equal(50f, Movie.PositionSeconds, 0);
    }

    [Fact]
    public void PageThreeSetsThePulfrichFilterPlanes()
    {
        Player(dir, Conf());
        Do("click 2D/3D", "click プルフリッヒ効果", "click ON/OFF");
        GameObject nd = GameObject.Find("NDPlane"), ndY = GameObject.Find("NDPlaneY");
        Assert.True(nd.activeSelf && ndY.activeSelf);
        Assert.Equal(new Color(0, 0, 1, 0.2f), nd.renderer.material.color);
        Assert.Equal(new Color(1, 1, 0, 0.2f), ndY.renderer.material.color);
        // L/R swaps the two planes' layers. Yellow/Blue with a 0.6 slide leaves NDPlane black at
        // 0.6 alpha and NDPlaneY fully clear.
        Do("click L/R", "click Yellow/Blue", "slide 0.6");
        Assert.Equal(9, nd.layer);
        Assert.Equal(8, ndY.layer);
        Assert.Equal(new Color(0, 0, 0, 0.6f), nd.renderer.material.color);
        Assert.Equal(0f, ndY.renderer.material.color.a);
        Do("click ON/OFF");
        Assert.False(nd.activeSelf || ndY.activeSelf);
    }

    [Fact]
    public void ThePulfrichEyesSwapEveryFiveMinutesOnlyWhileTheEffectIsOn()
    {
        Player(dir, Conf());
        Do("click 2D/3D", "click プルフリッヒ効果", "click ON/OFF");
        GameObject nd = GameObject.Find("NDPlane");
        // Only time with the effect on counts: 200 seconds, then 400 off, then 99 more make 299,
        // still short of five minutes (300 seconds); 2 more pass it and the layers swap. Each
        // mouse command comes before a click because the panel stops taking the mouse after 10
        // idle seconds.
        Do("wait 200", "mouse", "click ON/OFF", "wait 400", "mouse", "click ON/OFF", "wait 99");
        Assert.Equal(8, nd.layer);
        Do("wait 2");
        Assert.Equal(9, nd.layer);
        // Auto L⇔R turns the automatic swap off, so 301 more seconds change nothing.
        Do("mouse", "click Auto L⇔R", "wait 301");
        Assert.Equal(9, nd.layer);
    }

    [Fact]
    public void PagesFourAndFiveSetSynopterAndTheThreeDModes()
    {
        Player(dir, Conf());
        Do("click 2D/3D", "click SideBySide");
        Assert.Equal(new Vector2(0.5f, 1), Eye("ScreenL").mainTextureScale);
        Assert.Equal(new Vector2(0, 0), Eye("ScreenL").mainTextureOffset);
        Assert.Equal(new Vector2(0.5f, 0), Eye("ScreenR").mainTextureOffset);
        Do("click Left-Right", "click Full/Half");
        Assert.Equal(new Vector2(0.5f, 0), Eye("ScreenL").mainTextureOffset);
        // Full/Half halves the screen along the packed direction: the width goes from 16 to 8 for
        // side by side, and the height from 9 to 4.5 for top and bottom.
        Assert.Equal(new Vector3(8, 9, 1), Screen.localScale);
        Do("click TopAndBottom");
        Assert.Equal(new Vector2(1, 0.5f), Eye("ScreenR").mainTextureScale);
        Assert.Equal(new Vector2(0, 0), Eye("ScreenL").mainTextureOffset);
        Assert.Equal(new Vector2(0, 0.5f), Eye("ScreenR").mainTextureOffset);
        Assert.Equal(new Vector3(16, 4.5f, 1), Screen.localScale);
        Do("click Synopter", "click ++", "click -", "wait 0");
        Assert.Equal(-0.41f, Mp.LeftScreenDiff, 4);
        Assert.Equal(-0.41f, GameObject.Find("ScreenL").transform.localPosition.x, 4);
        Assert.Equal(new Vector2(1, 1), Eye("ScreenL").mainTextureScale);
        Assert.Equal(new Vector3(16, 9, 1), Screen.localScale);
        Do("click RESET");
        Assert.Equal(0f, Mp.LeftScreenDiff);
    }

    [Fact]
    public void TheScreenPageChangesTheScreenModel()
    {
        Directory.CreateDirectory(dir + "/Screens");
        foreach (string model in Directory.GetFiles(Bin + "/Screens")) File.Copy(model, dir + "/Screens/" + Path.GetFileName(model));
        Player(dir, Conf());
        Do("click Screen", "click Curved");
        Assert.Equal(1, Mp.ScreenState);
        Assert.Equal(18, GameObject.Find("ScreenL").GetComponent<MeshFilter>().mesh.vertices.Length);
        // Both eye screens share one mesh. The object the model came in is not left in the scene,
        // though its button stays on the page.
        Assert.Same(GameObject.Find("ScreenL").GetComponent<MeshFilter>().mesh, GameObject.Find("ScreenR").GetComponent<MeshFilter>().mesh);
        Assert.Null(GameObject.Find("Curved"));
        Assert.Contains("Button Curved\n", Do("screen"));
    }

    [Fact]
    public void PageEightTurnsCameraTrackingAndSaysSo()
    {
        Player(dir, Conf());
        Do("click 2D/3D", "click #7", "click CameraTracking");
        Assert.False(Get<OVRCameraController>("OVRCameraController").EnablePosition);
        Assert.Contains("Label CameraTracking OFF\n", Do("screen"));
    }

    [Fact]
    public void PagingHelpCountdownMouseClockAndInfoViews()
    {
        Player(dir, Conf());
        Do("click ?");
        Assert.Equal(1, Hud.mode);
        Do("click HelpImage1", "click HelpImage2");
        // Each help image click pages on, and after the second one the view returns to mode 0.
        Assert.Equal(0, Hud.mode);
        Do("key T");
        Assert.Equal(3, Hud.mode);
        Do("key T", "key F");
        Assert.Equal(4, Hud.mode);
        Do("key F");
        Assert.Equal(-1, Hud.mode);
        Do("key F", "wait 1", "wheel 1");
        Assert.Equal(10, Hud.mode);
        // The panel takes the mouse for 10 seconds after the last input: still on after 9, off
        // after 10.1, and back on with a mouse move.
        Do("wait 9");
        Assert.True(Hud.acceptMouse);
        Do("wait 1.1");
        Assert.False(Hud.acceptMouse);
        Do("mouse");
        Assert.True(Hud.acceptMouse);
        Do("click 10");
        Assert.False(Hud.acceptMouse);
    }

    [Fact]
    public void TabsWrapAndTheWheelWaitsHalfASecond()
    {
        Player(dir, Conf());
        Do("click <<<");
        // The tabs run from 0 to 16 and wrap at both ends.
        Assert.Equal(16, Hud.mode);
        Do("click >>>");
        Assert.Equal(0, Hud.mode);
        Do("click >>>", "click <<<");
        Assert.Equal(0, Hud.mode);
        // The second wheel turn comes within half a second of the first and is ignored, so only
        // one step back is taken. After a 0.5 wait, the next turn counts.
        Do("wait 1", "wheel -1", "wheel -1");
        Assert.Equal(16, Hud.mode);
        Do("wait 0.5", "wheel 1");
        Assert.Equal(0, Hud.mode);
    }

    [Fact]
    public void AMessageShowsForThreeSeconds()
    {
        Player(dir, Conf());
        Do("click #1", "click ScrLock");
        Assert.Contains("Label ScrLock ON\n", Do("screen"));
        // Three seconds later the message text is empty again.
        Do("wait 3");
        Assert.Equal(string.Empty, Get<MoviePlayerMessageHUD>("MessageHUD").msg);
    }
}
