/*
 * Builds a play list of file paths from command-line arguments, a browsed path, or .txt and .mpcpl
 * playlists. It can also deduplicate and shuffle the list, or save it back as text. Every reader
 * appends into the caller's ArrayList passed by ref. Only OpenFileFromBrowsing clears it first.
 * Playlist readers detect the file's encoding from its raw bytes before reading lines.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;
using System.IO;

using UnityEngine;

public class PlaylistReader : MonoBehaviour {
	public static void CmdlineReader(string filePath, ref ArrayList al)
	{
		bool isMPCPL = false;

		string[] commandLineArgs = System.Environment.GetCommandLineArgs();
		// The last .txt or .mpcpl argument wins: it replaces filePath and sets isMPCPL. Any other
		// argument that is not an .exe is treated as a dropped directory or file. All regex checks
		// here are case-sensitive.
		foreach (string arg in commandLineArgs) {
			if (Regex.IsMatch(arg, @"\.txt$")) {
				print(".txtが含まれています " +  arg);
				filePath = arg;
				isMPCPL = false;
				continue;
			}
			else if (Regex.IsMatch(arg, @"\.mpcpl$")) {
				print(".mpcplが含まれています " +  arg);
				filePath = arg;
				isMPCPL = true;
				continue;
			}
			else if (Regex.IsMatch(arg, @"\.exe$")) {
				continue;
			}

			// for Drag&Drop
			Debug.Log("Stand Alone Windows X");
			if (Directory.Exists(arg)) {
				MyLib.ReadFromDirectory(arg, "*", SearchOption.AllDirectories, ref al);
				Debug.Log("read dir");
			}
			if (File.Exists(arg)) {
				al.Add(arg);
			}
		}

        // Playlistから読む
		if (File.Exists(filePath)) {
			if (isMPCPL) {
				ReadPlaylistMPCPL(filePath, ref al);
			}
			else {
				ReadPlaylistTXT(filePath, ref al);
			}
		}
		print("file count=" + al.Count);
	}

	public static void OpenFileFromBrowsing(string filePath, ref ArrayList al)
	{
		// Browsing replaces the list, unlike CmdlineReader, which only appends.
		al.Clear();

		if (Directory.Exists(filePath)) {
			MyLib.ReadFromDirectory(filePath, "*", SearchOption.AllDirectories, ref al);
		}
		else {
			if (File.Exists(filePath)) {
				if (Regex.IsMatch(filePath, @"\.txt$")) {
					ReadPlaylistTXT(filePath, ref al);
				}
				else if (Regex.IsMatch(filePath, @"\.mpcpl$")) {
					ReadPlaylistMPCPL(filePath, ref al);
				}
				else {
					ReadFromOneFileToList(filePath, ref al);
				}
			}
		}
	}

	/// <summary>
	/// Adds every file in the chosen file's folder, sorted, starting at that file and wrapping
	/// around. With a, b, c, d and c chosen, the list gets c, d, a, b. If filePath matches no
	/// listed entry as a string, the first loop adds nothing and the second adds the whole folder.
	/// </summary>
	private static void ReadFromOneFileToList(string filePath, ref ArrayList al) {
		string path;
		string[] files;
	
		path = Path.GetDirectoryName(filePath);
		files = Directory.GetFiles(path);
		Array.Sort(files);

		bool flag = false;
		for (int i = 0; i < files.Length; i++) {
			if (files[i] == filePath) {
				flag = true;
			}

			if (flag == true) {
				al.Add(files[i]);
			}
		}

		for (int i = 0; i < files.Length; i++) {
			if (files[i] == filePath) {
				break;
			}
			else {
				al.Add(files[i]);
			}
		}
	}

	private static void ReadPlaylistTXT(string filePath, ref ArrayList al) {
		string buf = string.Empty;

		// The whole file is read once so Jcode.GetCode can pick an encoding from the bytes. The
		// file is then reopened as text in that encoding.
		FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
		byte[] bBuffer = new byte[fs.Length];
		fs.Read(bBuffer, 0, bBuffer.Length);
		fs.Close();
		Encoding ec = Jcode.GetCode(bBuffer);

		using (StreamReader sr = new StreamReader(filePath, ec)) {
			while ((buf = sr.ReadLine()) != null) {
				// Blank lines are skipped. Each other line becomes one entry.
				if (buf.Length > 0) {
					string str = buf;
					if (ec != Encoding.GetEncoding("UTF-8")) {
						str = MyLib.utf8(buf, ec);
					}
					al.Add(str);
					print("file = " +  str);
				}
			}
		}
	}

	private static void ReadPlaylistMPCPL(string filePath, ref ArrayList al) {
		string buf = string.Empty;

		FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);
		byte[] bBuffer = new byte[fs.Length];
		fs.Read(bBuffer, 0, bBuffer.Length);
		fs.Close();
		Encoding ec = Jcode.GetCode(bBuffer);

		// The greedy .* keeps only the text after the last ",filename," on a line. So
		// "1,filename,C:\a.mp4" yields "C:\a.mp4". Lines without it are ignored.
		Regex reg = new Regex(@".*,filename,(?<text>.*?)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		using (StreamReader sr = new StreamReader(filePath, ec)) {
			while ((buf = sr.ReadLine()) != null) {
				if (buf.Length > 0) {
					string str = buf;
					if (ec != Encoding.GetEncoding("UTF-8")) {
						str = MyLib.utf8(buf, ec);
					}
					Match m = reg.Match(str);
					if (m.Success) {
						str = m.Groups["text"].Value;
						al.Add(str);
						print("MPCPL file = " +  str);
					}
				}
			}
		}
	}

	public static void Shuffle(ref ArrayList al) {
		ArrayList tmp_al = new ArrayList( al.Count);
		//重複削除
		foreach(string str in al)
		{
			if (!tmp_al.Contains(str))
			{
				tmp_al.Add(str);
			}
 		}
		al.Clear();
		al.AddRange(tmp_al);
		
		System.Random r = new System.Random();
		int n = al.Count;
		// Fisher–Yates: each pass swaps position n with a random index from 0 to n. With 3 items,
		// index 2 swaps with 0–2, then index 1 swaps with 0–1.
		while (1 < n) {
			--n;
			int k = r.Next(n + 1);
			string temp = (string)al[k];
			al[k] = al[n];
			al[n]= temp;
		}
	}

	public static void Save(string filePath, ref ArrayList al) {
		Encoding encode = Encoding.GetEncoding("UTF-8");
		// Overwrites any existing file. Each entry is written in UTF-8 followed by CRLF, including
		// the last one.
		StreamWriter sw = new StreamWriter(filePath, false, encode);

		int length = al.Count;
		for (int i = 0; i < length; i++) {
			sw.Write(al[i]);
			sw.Write("\r\n");
		}
		sw.Close();
	}
}
