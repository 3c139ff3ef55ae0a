// Stand-in for the OBJLoader asset (global namespace): imports a Wavefront .obj file at run time
// as a GameObject named after the file, with a MeshFilter (the 'v' vertices and the 'f' faces,
// triangulated as fans) and a MeshRenderer. Materials and texture coordinates are not read.
// A missing file logs an error and gives null.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class OBJLoader
{
    public static GameObject LoadOBJFile(string path)
    {
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
        {
            Debug.LogError("OBJLoader: file not found: " + path);
            return null;
        }

        List<Vector3> vertices = new List<Vector3>();
        List<int> triangles = new List<int>();
        foreach (string raw in File.ReadAllLines(path))
        {
            string line = raw.Trim();
            string[] parts = line.Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                continue;
            }
            if (parts[0] == "v" && parts.Length >= 4)
            {
                vertices.Add(new Vector3(ParseFloat(parts[1]), ParseFloat(parts[2]), ParseFloat(parts[3])));
            }
            else if (parts[0] == "f" && parts.Length >= 4)
            {
                int[] face = new int[parts.Length - 1];
                bool ok = true;
                for (int i = 1; i < parts.Length; i++)
                {
                    // "v", "v/vt", "v//vn" or "v/vt/vn"; negative indices count from the end.
                    string indexText = parts[i].Split('/')[0];
                    int index;
                    if (!int.TryParse(indexText, NumberStyles.Integer, CultureInfo.InvariantCulture, out index) || index == 0)
                    {
                        ok = false;
                        break;
                    }
                    index = index > 0 ? index - 1 : vertices.Count + index;
                    if (index < 0 || index >= vertices.Count)
                    {
                        ok = false;
                        break;
                    }
                    face[i - 1] = index;
                }
                if (!ok)
                {
                    continue;
                }
                for (int i = 1; i + 1 < face.Length; i++)
                {
                    triangles.Add(face[0]);
                    triangles.Add(face[i]);
                    triangles.Add(face[i + 1]);
                }
            }
        }

        string name = Path.GetFileNameWithoutExtension(path);
        Mesh mesh = new Mesh();
        mesh.name = name;
        mesh.vertices = vertices.ToArray();
        mesh.triangles = triangles.ToArray();
        mesh.RecalculateBounds();

        GameObject model = new GameObject(name);
        model.AddComponent<MeshFilter>().mesh = mesh;
        model.AddComponent<MeshRenderer>();
        return model;
    }

    static float ParseFloat(string text)
    {
        float value;
        float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        return value;
    }
}
