/*
 * Lets the player raise or lower the `_blurSizeXY` blur strength on this object's material by
 * holding Up or Down. The value changes by elapsed seconds and stays within 0 to 20, and the
 * current value is shown on screen.
 */
using UnityEngine;

public class BlurControl : MonoBehaviour {

    private float value;

	// Use this for initialization
	void Start () {
        value = 0.0f;
        transform.renderer.material.SetFloat("_blurSizeXY", value);
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetButton("Up"))
        {
            value += Time.deltaTime;
            if (value > 20.0f) value = 20.0f;
            transform.renderer.material.SetFloat("_blurSizeXY", value);
        }
        else if (Input.GetButton("Down"))
        {
            // Subtracting deltaTime from a value of 20 or less keeps it under 20, so the modulo
            // leaves it unchanged. A result below zero is then clamped to 0.
            value = (value - Time.deltaTime) % 20.0f;
            if (value < 0.0f) value = 0.0f;
            transform.renderer.material.SetFloat("_blurSizeXY", value);
        }
	}

    void OnGUI()
    {
        GUI.TextArea(new Rect(10.0f, 10.0f, 200.0f, 50.0f),  "Press the 'Up' and 'Down' arrows \nto interact with the blur plane\nCurrent value: " + value);
    }
}
