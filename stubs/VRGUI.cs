// Stand-in for VRGUI, the VR GUI base class of the HUDs. The real one draws the GUI into a texture
// in front of the eyes; this one calls OnVRGUI from the engine's GUI pass.
using UnityEngine;

public abstract class VRGUI : MonoBehaviour
{
    public bool acceptMouse = true;

    public abstract void OnVRGUI();

    void OnGUI()
    {
        OnVRGUI();
    }
}
