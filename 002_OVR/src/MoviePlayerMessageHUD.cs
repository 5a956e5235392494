/*
 * Draws a non-empty msg as a full-screen label, using the assigned skin, on each VR GUI pass.
 */
using UnityEngine;

public class MoviePlayerMessageHUD : VRGUI {
	public GUISkin skin;

	public string msg = string.Empty;

	public override void OnVRGUI() {
		GUI.skin = skin;
		if (msg.Equals(string.Empty) == false) {
			GUI.Label(new Rect(0f, 0f, Screen.width, Screen.height), msg);
		}
	}
}
