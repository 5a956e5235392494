/*
 * Static helpers for formatting playback time, re-encoding strings to UTF-8, matching picture
 * extensions, and appending a directory listing to a list.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.IO;
public class MyLib {
	public static string TimeToStr(float tm) {
		// Rounds to whole seconds first, so 125.4 becomes 125. Times under an hour show as mm:ss
		// (02:05). Longer ones show as HH:mm:ss, so 3725 becomes 01:02:05.
		TimeSpan ts = TimeSpan.FromSeconds(Math.Round(tm));
		if (ts.TotalSeconds < 3600) {
			return (new DateTime(0) + ts).ToString("mm:ss");
		}
		else {
			return (new DateTime(0) + ts).ToString("HH:mm:ss");
		}
	}

	public static string utf8(string source, Encoding enc) {
		Encoding u8 = Encoding.GetEncoding("UTF-8");
		byte[] sourceBytes = enc.GetBytes(source);
		byte[] utf8Bytes = Encoding.Convert(enc, u8, sourceBytes);
		return u8.GetString(utf8Bytes);
	}

	public static bool CheckPicture(string filename) {
		// The match ignores case and needs the extension at the very end, so "a.PNG" passes but
		// "a.png.bak" does not.
		if (Regex.IsMatch(filename, @"\.png$|\.jpg$|\.gif$", RegexOptions.IgnoreCase))
		{
			return true;
		}

		return false;
	}

	public static void ReadFromDirectory(string DirPath, string filter, SearchOption searchOption, ref ArrayList al) {
		string[] files = Directory.GetFiles(DirPath, filter, searchOption);
		al.AddRange(files);
	}
}
