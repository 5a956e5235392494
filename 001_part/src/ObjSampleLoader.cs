/*
 * Converts a sample OBJ file through ObjReader when the scene starts.
 */
using UnityEngine;

[System.Serializable]
public class ObjSampleLoader : MonoBehaviour
{   
    public string objFileName = "Car_obj.txt";
    public Material standardMaterial;
    public Material transparentMaterial;
    
	public void Start () 
    {
        // The inspector value is a file name under the sample folder.
        objFileName = Application.dataPath + "/ObjReader/Sample Files/" + objFileName;
        ObjReader.use.ConvertFile(objFileName, true, standardMaterial, transparentMaterial);
	}
}
