// Stand-in for OVRCameraController, the headset's camera rig: only the positional tracking switch
// that the HUD's CameraTracking button turns. No headset is read.
using UnityEngine;

public class OVRCameraController : MonoBehaviour
{
    public bool EnablePosition = true;
}
