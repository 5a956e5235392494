/*
 * Shows a loading label, converts OBJ and MTL text from two assigned TextAssets through ObjReader,
 * then hides the label.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class ObjTextAssetLoader : MonoBehaviour
{
    public TextAsset objFile;
    public TextAsset mtlFile;

    public IEnumerator Start()
    {
        GUIText loadingText = GameObject.Find("LoadingText").GetComponent<GUIText>();
        loadingText.enabled = true;
        loadingText.text = "Loading...";
        // wait for one frame, ensures the loading text is live
        yield return null;
        // No yield follows, so the label stays shown until this call returns.
        ObjReader.use.ConvertString(objFile.text, mtlFile.text);
        loadingText.enabled = false;
    }
}
