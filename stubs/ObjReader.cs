// Working replacement of the ObjReader OBJ importer asset, with the members that the scripts call.
// It parses OBJ (v, vt, vn, f with polygons fanned and negative indices, o/g, usemtl, mtllib) and
// MTL (newmtl, Kd, d/Tr, map_Kd), and makes one GameObject per object or group, with a mesh that
// holds a submesh per material, placed at objPosition.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

public class ObjReader : MonoBehaviour
{
    public static ObjReader use;
    public Vector3 objPosition = Vector3.zero;

    public class ObjData
    {
        public bool isDone;
        public float progress;
        public GameObject[] gameObjects = new GameObject[0];
    }

    class Download
    {
        public string text;
        public bool done;
    }

    class Group
    {
        public string name;
        public List<Vector3> vertices = new List<Vector3>(), normals = new List<Vector3>();
        public List<Vector2> uv = new List<Vector2>();
        public Dictionary<string, int> corners = new Dictionary<string, int>();
        public List<string> materials = new List<string>();
        public List<List<int>> triangles = new List<List<int>>();
    }

    void Awake()
    {
        use = this;
    }

    /// <summary>Reads an OBJ file, and with useMtl the MTL file that its mtllib names beside it.</summary>
    public GameObject[] ConvertFile(string path, bool useMtl, Material standard, Material transparent)
    {
        string obj = Read(path);
        if (obj == null)
        {
            Debug.Log("ObjReader: can't read " + path);
            return new GameObject[0];
        }
        string folder = Path.GetDirectoryName(path);
        string library = useMtl ? MtlLib(obj) : null;
        return Convert(obj, library != null ? Read(Path.Combine(folder, library)) : null, folder, standard, transparent);
    }

    public GameObject[] ConvertString(string obj, string mtl)
    {
        return Convert(obj, mtl, null, null, null);
    }

    /// <summary>Loads an http(s) URL or a local path on a coroutine; the data ends done, with no
    /// objects when the load fails.</summary>
    public ObjData ConvertFileAsync(string pathOrUrl, bool useMtl, Material standard)
    {
        ObjData data = new ObjData();
        StartCoroutine(Load(pathOrUrl, useMtl, standard, data));
        return data;
    }

    IEnumerator Load(string path, bool useMtl, Material standard, ObjData data)
    {
        bool url = Regex.IsMatch(path, "^https?://", RegexOptions.IgnoreCase);
        Download obj = Fetch(path, url, data, 0, useMtl ? 0.5f : 1);
        while (!obj.done) yield return null;
        string library = useMtl && obj.text != null ? MtlLib(obj.text) : null;
        string mtl = null;
        if (library != null)
        {
            Download download = Fetch(url ? path.Substring(0, path.LastIndexOf('/') + 1) + library : Path.Combine(Path.GetDirectoryName(path), library), url, data, 0.5f, 1);
            while (!download.done) yield return null;
            mtl = download.text;
        }
        if (obj.text != null) data.gameObjects = Convert(obj.text, mtl, url ? null : Path.GetDirectoryName(path), standard, standard);
        data.progress = 1;
        data.isDone = true;
    }

    static Download Fetch(string path, bool url, ObjData data, float from, float to)
    {
        Download download = new Download();
        if (!url)
        {
            download.text = Read(path);
            download.done = true;
            return download;
        }
        WebClient client = new WebClient();
        client.Encoding = Encoding.UTF8;
        client.DownloadProgressChanged += (sender, e) =>
        {
            if (e.TotalBytesToReceive > 0) data.progress = from + (to - from) * e.BytesReceived / e.TotalBytesToReceive;
        };
        client.DownloadStringCompleted += (sender, e) =>
        {
            if (e.Error == null && !e.Cancelled) download.text = e.Result;
            download.done = true;
        };
        client.DownloadStringAsync(new Uri(path));
        return download;
    }

    static string Read(string path)
    {
        return File.Exists(path) ? File.ReadAllText(path) : null;
    }

    static string MtlLib(string obj)
    {
        Match m = Regex.Match(obj, @"^\s*mtllib\s+(.+?)\s*$", RegexOptions.Multiline);
        return m.Success ? m.Groups[1].Value : null;
    }

    GameObject[] Convert(string obj, string mtl, string folder, Material standard, Material transparent)
    {
        if (standard == null) standard = new Material();
        if (transparent == null) transparent = standard;
        Dictionary<string, Material> materials = ReadMtl(mtl, folder, standard, transparent);
        List<Vector3> v = new List<Vector3>(), vn = new List<Vector3>();
        List<Vector2> vt = new List<Vector2>();
        List<Group> groups = new List<Group>();
        Group group = null;
        string groupName = "default", material = "default";
        foreach (string line in obj.Split('\n'))
        {
            string rest;
            string[] w = Words(line, out rest);
            if (w.Length == 0) continue;
            switch (w[0])
            {
                case "v": v.Add(new Vector3(Number(w, 1), Number(w, 2), Number(w, 3))); break;
                case "vn": vn.Add(new Vector3(Number(w, 1), Number(w, 2), Number(w, 3))); break;
                case "vt": vt.Add(new Vector2(Number(w, 1), Number(w, 2))); break;
                case "o":
                case "g":
                    groupName = rest;
                    group = null;
                    break;
                case "usemtl": material = rest; break;
                case "f":
                    if (group == null)
                    {
                        group = new Group { name = groupName };
                        groups.Add(group);
                    }
                    int[] corners = new int[w.Length - 1];
                    for (int i = 1; i < w.Length; i++) corners[i - 1] = Corner(group, w[i], v, vt, vn);
                    int sub = group.materials.IndexOf(material);
                    if (sub < 0)
                    {
                        sub = group.materials.Count;
                        group.materials.Add(material);
                        group.triangles.Add(new List<int>());
                    }
                    for (int i = 2; i < corners.Length; i++) group.triangles[sub].AddRange(new[] { corners[0], corners[i - 1], corners[i] });
                    break;
            }
        }
        List<GameObject> result = new List<GameObject>();
        foreach (Group g in groups)
        {
            GameObject go = new GameObject(g.name);
            Mesh mesh = new Mesh { name = g.name, vertices = g.vertices.ToArray(), normals = g.normals.ToArray(), uv = g.uv.ToArray(), subMeshCount = g.materials.Count };
            Material[] used = new Material[g.materials.Count];
            for (int i = 0; i < used.Length; i++)
            {
                mesh.SetTriangles(g.triangles[i].ToArray(), i);
                used[i] = materials.ContainsKey(g.materials[i]) ? materials[g.materials[i]] : new Material(standard);
            }
            go.AddComponent<MeshFilter>().mesh = mesh;
            go.AddComponent<Renderer>().materials = used;
            go.transform.localPosition = objPosition;
            result.Add(go);
        }
        return result.ToArray();
    }

    /// <summary>The vertex of a face corner "v", "v/vt", "v//vn" or "v/vt/vn"; the same corner
    /// gives the same vertex.</summary>
    static int Corner(Group group, string corner, List<Vector3> v, List<Vector2> vt, List<Vector3> vn)
    {
        string[] p = corner.Split('/');
        int vi = Index(p[0], v.Count);
        int ti = p.Length > 1 && p[1].Length > 0 ? Index(p[1], vt.Count) : -1;
        int ni = p.Length > 2 && p[2].Length > 0 ? Index(p[2], vn.Count) : -1;
        string key = vi + "/" + ti + "/" + ni;
        int index;
        if (group.corners.TryGetValue(key, out index)) return index;
        index = group.vertices.Count;
        group.corners[key] = index;
        group.vertices.Add(v[vi]);
        group.uv.Add(ti >= 0 ? vt[ti] : new Vector2(0, 0));
        group.normals.Add(ni >= 0 ? vn[ni] : Vector3.zero);
        return index;
    }

    /// <summary>OBJ indices count from 1; negative ones count back from the last element read.</summary>
    static int Index(string text, int count)
    {
        int i = int.Parse(text, CultureInfo.InvariantCulture);
        return i < 0 ? count + i : i - 1;
    }

    /// <summary>The words of an OBJ or MTL line, and in rest the text after the first one (a name
    /// may hold spaces).</summary>
    static string[] Words(string line, out string rest)
    {
        string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        rest = words.Length > 0 ? line.Trim().Substring(words[0].Length).Trim() : string.Empty;
        return words;
    }

    static float Number(string[] words, int i)
    {
        return words.Length > i ? float.Parse(words[i], CultureInfo.InvariantCulture) : 0;
    }

    /// <summary>Copies of standard coloured Kd; of transparent where d is under 1.</summary>
    static Dictionary<string, Material> ReadMtl(string mtl, string folder, Material standard, Material transparent)
    {
        Dictionary<string, Material> materials = new Dictionary<string, Material>();
        if (mtl == null) return materials;
        Material m = null;
        foreach (string line in mtl.Split('\n'))
        {
            string rest;
            string[] w = Words(line, out rest);
            if (w.Length == 0) continue;
            if (w[0] == "newmtl")
            {
                m = new Material(standard) { name = rest, color = Color.white };
                materials[rest] = m;
            }
            else if (m == null) continue;
            else if (w[0] == "Kd") m.color = new Color(Number(w, 1), Number(w, 2), Number(w, 3), m.color.a);
            else if (w[0] == "d") m.color.a = Number(w, 1);
            else if (w[0] == "Tr") m.color.a = 1 - Number(w, 1);
            else if (w[0] == "map_Kd" && folder != null && File.Exists(Path.Combine(folder, rest)))
            {
                Texture2D texture = new Texture2D(2, 2) { name = rest };
                texture.LoadImage(File.ReadAllBytes(Path.Combine(folder, rest)));
                m.mainTexture = texture;
            }
        }
        foreach (string name in new List<string>(materials.Keys))
        {
            m = materials[name];
            if (m.color.a < 1) materials[name] = new Material(transparent) { name = m.name, color = m.color, mainTexture = m.mainTexture };
        }
        return materials;
    }
}
