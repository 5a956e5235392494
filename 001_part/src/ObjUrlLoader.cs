/*
 * Starts an asynchronous OBJ load and conversion, updates a label with percentage progress each
 * frame until the returned data reports completion, then shows how many GameObjects were produced.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class ObjUrlLoader : MonoBehaviour
{
    public string objFileName = "http://objtest.example/objtest/Spot.obj";
    public Material standardMaterial;

    public IEnumerator Start()
    {
        GUIText loadingText = GameObject.Find("LoadingText").GetComponent<GUIText>();
        loadingText.enabled = true;
        ObjReader.ObjData objData = ObjReader.use.ConvertFileAsync(objFileName, true, standardMaterial);
        while (!objData.isDone)
        {
            // Progress is a fraction, so 0.42 becomes 42 and prints as "42%".
            loadingText.text = "Loading... " + (objData.progress * 100).ToString("f0") + "%";
            yield return null;
        }
        int numberOfObjects = objData.gameObjects.Length;
        loadingText.text = "Generated " + numberOfObjects + " GameObject" + ((numberOfObjects > 1) ? "s" : String.Empty);
    }
}
