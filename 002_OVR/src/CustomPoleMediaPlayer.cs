using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;

using UnityEngine;

/// <summary>
/// The player on "MovieManager": plays the playlist al on the screens ScreenL (left eye) and ScreenR
/// (right eye) under "Screen", movies through the AVProWindowsMediaMovie beside it and pictures as
/// textures, and does what the HUD's buttons ask.
/// </summary>
public class CustomPoleMediaPlayer : MonoBehaviour {
	public AVProWindowsMediaMovie _movie;
	public ArrayList al = new ArrayList();		// プレイリスト
	public ArrayList ol = new ArrayList();		// スクリーンモデル
	public int ScreenState;						// olの番号+1、0は平面スクリーン
	public float LeftScreenDiff;
	public float nomoveMouse;

	ConfXML conf;
	MoviePlayerHUD HUD;
	MoviePlayerMessageHUD MessageHUD;
	GameObject ScreenObj, ScreenL, ScreenR;
	Vector3 ScreenSize;
	bool stopped = true;
	bool isPicture;
	bool locked;
	float pictureTime;
	float messageTime;
	float lastSlider;
	int current;

	[DllImport("user32.dll")]
	static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

	void Start() {
		_movie = GetComponent<AVProWindowsMediaMovie>();
		conf = new ConfXML();
		conf.Read();
		HUD = GameObject.Find("HUD").GetComponent<MoviePlayerHUD>();
		HUD.UsePulfrich3D = conf.UsePulfrich3D;
		MessageHUD = GameObject.Find("MessageHUD").GetComponent<MoviePlayerMessageHUD>();
		ScreenObj = GameObject.Find("Screen");
		ScreenObj.transform.localPosition = new Vector3(0, 0, conf.ResetZ);
		ScreenSize = ScreenObj.transform.localScale;
		ScreenL = GameObject.Find("ScreenL");
		ScreenR = GameObject.Find("ScreenR");

		string dir = Path.GetDirectoryName(conf.XMLfileName) + "/Screens";
		if (Directory.Exists(dir)) {
			MyLib.ReadFromDirectory(dir, "*.obj", SearchOption.TopDirectoryOnly, ref ol);
			ol.Sort();
		}

		PlaylistReader.CmdlineReader(Application.dataPath + "/../playlist.txt", ref al);
		lastSlider = HUD.slider;
		if (conf.AutoStart && al.Count > 0) {
			Play(0);
		}
	}

	void Update() {
		AVProWindowsMedia movie = _movie.MovieInstance;
		// 次へ
		if (!stopped) {
			if ((isPicture && Time.time - pictureTime >= conf.interval) || (!isPicture && movie != null && movie.IsFinishedPlaying)) {
				MyMovieNext();
			}
		}
		movie = _movie.MovieInstance;
		if (!stopped && !isPicture && movie != null) {
			HUD.state = MyLib.TimeToStr(movie.PositionSeconds) + " / " + MyLib.TimeToStr(movie.DurationSeconds);
		}
		if (HUD.slider != lastSlider) {
			lastSlider = HUD.slider;
			if (movie != null) {
				movie.PositionSeconds = movie.DurationSeconds * HUD.slider / 100;
			}
		}

		// マウスが動いたらパネルを表示、10秒動かなければ隠す
		if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0) {
			nomoveMouse = Time.time;
			HUD.acceptMouse = true;
		}
		float left = Math.Max(0, 10 - (Time.time - nomoveMouse));
		if (left == 0 && HUD.countdown > 0) {
			HUD.acceptMouse = false;
		}
		HUD.countdown = left;

		float wheel = Input.GetAxis("Mouse ScrollWheel");
		if (wheel > 0) HUD.GoNextPage(true);
		if (wheel < 0) HUD.GoBackPage(true);

		// T: 時計、F: 情報
		if (Input.GetKeyDown(KeyCode.T)) {
			HUD.mode = (HUD.mode == 3) ? 0 : 3;
		}
		if (Input.GetKeyDown(KeyCode.F)) {
			HUD.mode = (HUD.mode == 4) ? -1 : (HUD.mode == -1) ? 0 : 4;
		}

		ScreenL.transform.localPosition = new Vector3(LeftScreenDiff, ScreenL.transform.localPosition.y, ScreenL.transform.localPosition.z);

		if (MessageHUD.msg.Length > 0 && Time.time - messageTime >= 3) {
			MessageHUD.msg = string.Empty;
		}
	}

	void Play(int i) {
		current = i;
		string path = (string)al[i];
		HUD.filename = path;
		isPicture = MyLib.CheckPicture(path);
		if (isPicture) {
			if (!File.Exists(path)) {
				Stop("Can't open " + Path.GetFileName(path));
				return;
			}
			Texture2D tex = new Texture2D(2, 2);
			tex.name = Path.GetFileName(path);
			tex.LoadImage(File.ReadAllBytes(path));
			SetTexture(tex);
			if (_movie.MovieInstance != null) {
				_movie.MovieInstance.Pause();
			}
			pictureTime = Time.time;
		}
		else {
			_movie._folder = Path.GetDirectoryName(path);
			_movie._filename = Path.GetFileName(path);
			if (!_movie.LoadMovie(true)) {
				Stop("Can't open " + _movie._filename);
				return;
			}
			_movie.MovieInstance.Volume = conf.volume;
			SetTexture(_movie.OutputTexture);
		}
		stopped = false;
		ShowMessage(Path.GetFileName(path));
	}

	void Stop(string message) {
		stopped = true;
		if (_movie.MovieInstance != null) {
			_movie.MovieInstance.Pause();
		}
		if (message != null) {
			ShowMessage(message);
		}
	}

	void SetTexture(Texture tex) {
		ScreenL.renderer.material.mainTexture = tex;
		ScreenR.renderer.material.mainTexture = tex;
	}

	public void MyMoviePause() {
		if (_movie.MovieInstance == null) {
			if (al.Count > 0) Play(current);
		}
		else if (_movie.MovieInstance.IsPlaying) {
			_movie.MovieInstance.Pause();
		}
		else {
			_movie.MovieInstance.Play();
		}
	}

	public void MyFileOpen() {
		System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
		if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
			PlaylistReader.OpenFileFromBrowsing(dialog.FileName, ref al);
			if (al.Count > 0) Play(0);
		}
	}

	public void MyMovieNext() {
		if (al.Count == 0) return;
		if (current + 1 < al.Count) Play(current + 1);
		else if (conf.Loop) Play(0);
		else Stop(null);
	}

	public void MyMovieBack() {
		if (al.Count == 0) return;
		Play(current > 0 ? current - 1 : al.Count - 1);
	}

	public void MyVolumeUp() {
		SetVolume(conf.volume + 0.01f);
	}

	public void MyVolumeDn() {
		SetVolume(conf.volume - 0.01f);
	}

	void SetVolume(float volume) {
		// Kept in whole hundredths, the steps of conf.xml's 0..100.
		conf.volume = (float)Math.Round(Math.Min(1f, Math.Max(0f, volume)), 2);
		if (_movie.MovieInstance != null) {
			_movie.MovieInstance.Volume = conf.volume;
		}
		conf.Save();
		ShowMessage("Volume " + (conf.volume * 100).ToString("F0"));
	}

	public void MyMovieShuffle() {
		PlaylistReader.Shuffle(ref al);
		if (al.Count > 0) Play(0);
	}

	public void MyMovieSave() {
		PlaylistReader.Save(Application.dataPath + "/../playlist.txt", ref al);
		ShowMessage("Saved playlist.txt");
	}

	/// <summary>
	/// Removes the current entry from the list only; the file stays on disk.
	/// </summary>
	public void MyMovieDel() {
		if (al.Count == 0) return;
		al.RemoveAt(current);
		if (al.Count == 0) {
			Stop(null);
			HUD.filename = string.Empty;
			HUD.state = string.Empty;
		}
		else {
			Play(current < al.Count ? current : 0);
		}
	}

	public void MyMovieLock() {
		locked = !locked;
		ShowMessage("ScrLock " + (locked ? "ON" : "OFF"));
	}

	void MoveScreen(float x, float y, float z) {
		if (locked) return;
		ScreenObj.transform.localPosition = ScreenObj.transform.localPosition + new Vector3(x, y, z);
	}

	public void MyMoveUp() { MoveScreen(0, 0.05f, 0); }
	public void MyMoveDown() { MoveScreen(0, -0.05f, 0); }
	public void MyMoveLeft() { MoveScreen(-0.05f, 0, 0); }
	public void MyMoveRight() { MoveScreen(0.05f, 0, 0); }
	public void MyMoveFront() { MoveScreen(0, 0, 0.05f); }
	public void MyMoveBack() { MoveScreen(0, 0, -0.05f); }

	public void MyRotateLeft() {
		if (!locked) ScreenObj.transform.Rotate(0, -0.5f, 0);
	}

	public void MyRotateRight() {
		if (!locked) ScreenObj.transform.Rotate(0, 0.5f, 0);
	}

	public void MyViewReset(bool withPosition) {
		if (locked) return;
		ScreenObj.transform.localRotation = Quaternion.identity;
		if (withPosition) {
			ScreenObj.transform.localPosition = new Vector3(0, 0, conf.ResetZ);
		}
	}

	public void MyMovieSliderSet() {
		AVProWindowsMedia movie = _movie.MovieInstance;
		HUD.slider = (movie != null && movie.DurationSeconds > 0) ? movie.PositionSeconds / movie.DurationSeconds * 100 : 0;
		lastSlider = HUD.slider;
	}

	/// <summary>
	/// Sets which part of the frame each eye sees from SBSstate, and the screen's size.
	/// </summary>
	public void MyChange3DScreenBtn() {
		Material l = ScreenL.renderer.material;
		Material r = ScreenR.renderer.material;
		Vector3 size = ScreenSize;
		string mode = SBSstate.isSynopter ? "Synopter" : "2D";
		float lx = 0, ly = 0, rx = 0, ry = 0;
		Vector2 scale = new Vector2(1, 1);
		if (SBSstate.isSBS) {
			mode = "SideBySide";
			scale = new Vector2(0.5f, 1);
			lx = SBSstate.isLR ? 0 : 0.5f;
			rx = 0.5f - lx;
			if (!SBSstate.isHalf) size.x /= 2;
		}
		else if (SBSstate.isTaB) {
			mode = "TopAndBottom";
			scale = new Vector2(1, 0.5f);
			ly = SBSstate.isLR ? 0.5f : 0;
			ry = 0.5f - ly;
			if (!SBSstate.isHalf) size.y /= 2;
		}
		l.mainTextureScale = scale;
		r.mainTextureScale = scale;
		l.mainTextureOffset = new Vector2(lx, ly);
		r.mainTextureOffset = new Vector2(rx, ry);
		ScreenObj.transform.localScale = size;
		ShowMessage(mode);
	}

	public void MyChangeScreen(int n) {
		string path = (string)ol[n - 1];
		GameObject[] objs = ObjReader.use.ConvertFile(path, false, ScreenL.renderer.material, null);
		Mesh mesh = objs[0].GetComponent<MeshFilter>().mesh;
		ScreenL.GetComponent<MeshFilter>().mesh = mesh;
		ScreenR.GetComponent<MeshFilter>().mesh = mesh;
		foreach (GameObject o in objs) {
			Destroy(o);
		}
		ScreenState = n;
		ShowMessage(Path.GetFileNameWithoutExtension(path));
	}

	/// <summary>
	/// Presses and releases a Windows virtual key, for what reads keys (the headset SDK's menu and
	/// this player). It needs Windows' user32.
	/// </summary>
	public void SendKey(int vk) {
		keybd_event((byte)vk, 0, 0, UIntPtr.Zero);
		keybd_event((byte)vk, 0, 2, UIntPtr.Zero);	// KEYEVENTF_KEYUP
	}

	public void ShowMessage(string message) {
		MessageHUD.msg = message;
		messageTime = Time.time;
	}
}
