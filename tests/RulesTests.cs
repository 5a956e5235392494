/*
 * Checks the rules under the player's jobs by running its settings reader, playlist opener,
 * encoding detector and small helpers against files written into a new temporary folder. The
 * folder comes from Temp in the field initializer, and xUnit makes a new instance for each test,
 * so no test sees another's files. Conf and List are the shared steps: Conf sets the data path,
 * writes conf.xml if given, sets a new ObjReader and reads; List runs the opener and returns what
 * it leaves.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;
using static Scene;

/// <summary>The rules that the jobs rest on: settings, playlists, encodings and times.</summary>
public class RulesTests
{
    readonly string dir = Temp();

    ConfXML Conf(string xml)
    {
        // conf.xml goes in the folder above this data path, and the tests show the reader finds it
        // there.
        Application.dataPath = dir + "/Player_Data";
        if (xml != null) File.WriteAllText(dir + "/conf.xml", xml);
        // Read fills in ObjReader.use, as the z of 11 in the defaults test shows, so a component
        // must be set before reading.
        ObjReader.use = new GameObject("ObjReader").AddComponent<ObjReader>();
        ConfXML conf = new ConfXML();
        conf.Read();
        return conf;
    }

    static string[] List(string path)
    {
        // No result keeps "old", so the opener replaces the list rather than adding to it.
        ArrayList al = new ArrayList { "old" };
        PlaylistReader.OpenFileFromBrowsing(path, ref al);
        return (string[])al.ToArray(typeof(string));
    }

    [Fact]
    public void ConfXmlWithoutTheFileTakesTheDefaultsInMemory()
    {
        ConfXML conf = Conf(null);
        Assert.Equal(0.5f, conf.volume);
        Assert.True(conf.AutoStart && conf.Loop && conf.UsePulfrich3D);
        Assert.Equal(15f, conf.interval);
        Assert.Equal(11f, ObjReader.use.objPosition.z);
        Assert.False(File.Exists(dir + "/conf.xml"));
    }

    [Fact]
    public void ConfXmlMissingElementGivesDefaultsFromThereOnAndSaveWritesThemBack()
    {
        // Loop is missing, so every value after AutoStart takes its default, even the ResetZ,
        // SlideShow and UsePulfrich3D present in the file; Volume 80 reads as 0.8.
        ConfXML conf = Conf("<root><Volume value='80'/><AutoStart value='false'/><ResetZ value='5'/><SlideShow interval='30'/><UsePulfrich3D value='false'/></root>");
        Assert.Equal(0.8f, conf.volume);
        Assert.False(conf.AutoStart);
        Assert.True(conf.Loop);
        Assert.Equal(11f, conf.ResetZ);
        Assert.Equal(15f, conf.interval);
        Assert.True(conf.UsePulfrich3D);
        conf.Save();
        Assert.Contains("<ResetZ value=\"11\" />", File.ReadAllText(dir + "/conf.xml"));
    }

    [Fact]
    public void ConfXmlIntervalUnderOneSecondIs999AndSaveChangesOnlyTheVolumeTruncated()
    {
        // An interval of 0.5 is under one second, so it reads as 999.
        ConfXML conf = Conf("<root><Volume value='80'/><AutoStart value='true'/><Loop value='false'/><ResetZ value='5'/><SlideShow interval='0.5'/><UsePulfrich3D value='false'/></root>");
        Assert.Equal(999f, conf.interval);
        Assert.False(conf.UsePulfrich3D);
        // 0.756 is saved as 75 (truncated, not rounded), and ResetZ is saved as the 5 read from
        // the file, not the 7 set here.
        conf.volume = 0.756f;
        conf.ResetZ = 7;
        conf.Save();
        string saved = File.ReadAllText(dir + "/conf.xml");
        Assert.Contains("<Volume value=\"75\" />", saved);
        Assert.Contains("<ResetZ value=\"5\" />", saved);
    }

    [Fact]
    public void OpenFileFromBrowsingReadsAFolderAPlaylistOrTheChosenFilesFolderFromIt()
    {
        Directory.CreateDirectory(dir + "/d/sub");
        foreach (string name in new[] { "a", "b", "c", "d", "sub/e" }) File.WriteAllText(dir + "/d/" + name + ".mp4", string.Empty);
        // Choosing c.mp4 lists its folder from c, wrapping round to a and b, without sub/e; the
        // folder itself gives all five, sub/e included.
        Assert.Equal(new[] { "c", "d", "a", "b" }, Array.ConvertAll(List(dir + "/d/c.mp4"), Path.GetFileNameWithoutExtension));
        Assert.Equal(5, List(dir + "/d").Length);
        // The blank line is dropped.
        File.WriteAllText(dir + "/list.txt", "x.mp4\r\n\r\ny.mp4\r\n");
        Assert.Equal(new[] { "x.mp4", "y.mp4" }, List(dir + "/list.txt"));
        // The header and the type line give nothing; each filename line gives its last field.
        File.WriteAllText(dir + "/list.mpcpl", "MPCPLAYLIST\r\n1,type,0\r\n1,filename,C:\\a.mp4\r\n2,filename,x,filename,/b.mp4\r\n");
        Assert.Equal(new[] { "C:\\a.mp4", "/b.mp4" }, List(dir + "/list.mpcpl"));
        Assert.Empty(List(dir + "/none"));
    }

    [Theory]
    [InlineData("utf-8")]
    [InlineData("shift_jis")]
    [InlineData("euc-jp")]
    [InlineData("iso-2022-jp")]
    public void ATxtPlaylistIsReadInEachJapaneseEncoding(string encoding)
    {
        string[] names = { "/映画/日本語の題名.mp4", "/写真/カタカナ.png" };
        // The bytes have no byte order mark, so the reader must tell each encoding from the bytes
        // alone.
        File.WriteAllBytes(dir + "/list.txt", Encoding.GetEncoding(encoding).GetBytes(string.Join("\r\n", names)));
        Assert.Equal(names, List(dir + "/list.txt"));
    }

    [Fact]
    public void JcodeTakesPlainAsciiAndAByteOrderMarkAsUtf8()
    {
        // Code page 65001 is UTF-8.
        Assert.Equal(65001, Jcode.GetCode(Encoding.ASCII.GetBytes("/movies/a.mp4")).CodePage);
        // The byte order mark decides, whatever bytes follow it.
        Assert.Equal(65001, Jcode.GetCode(new byte[] { 0xEF, 0xBB, 0xBF, 0x82, 0xA0 }).CodePage);
    }

    [Fact]
    public void ShuffleDropsDuplicatesAndSaveEndsEveryEntryWithCrLf()
    {
        // Both "b" entries become one but "B" stays, so duplicates are matched by case; ordinal
        // sorting fixes the order for the check.
        ArrayList al = new ArrayList { "b", "a", "b", "B" };
        PlaylistReader.Shuffle(ref al);
        al.Sort(StringComparer.Ordinal);
        Assert.Equal(new object[] { "B", "a", "b" }, al.ToArray());
        PlaylistReader.Save(dir + "/playlist.txt", ref al);
        // The last entry also ends with CRLF.
        Assert.Equal("B\r\na\r\nb\r\n", File.ReadAllText(dir + "/playlist.txt"));
    }

    [Fact]
    public void TimeToStrRoundsToSecondsAndShowsHoursFromAnHour()
    {
        // 125.4 rounds to 125 s, 2 min 5 s; 3599.4 stays under an hour; 3725 is 1 h 2 min 5 s.
        Assert.Equal("02:05", MyLib.TimeToStr(125.4f));
        Assert.Equal("59:59", MyLib.TimeToStr(3599.4f));
        Assert.Equal("01:02:05", MyLib.TimeToStr(3725));
    }

    [Fact]
    public void CheckPictureTakesPngJpgAndGifInAnyCase()
    {
        Assert.True(MyLib.CheckPicture("a.PNG") && MyLib.CheckPicture("b.jpg") && MyLib.CheckPicture("c.Gif"));
        // Only the extension counts, and jpeg is not taken.
        Assert.False(MyLib.CheckPicture("d.jpeg") || MyLib.CheckPicture("png.mp4"));
    }
}
