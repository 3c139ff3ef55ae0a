// Stand-in for a runtime 3DS importer (global namespace): reads a .3ds file as a GameObject named
// after the file, with one child per mesh object (MeshFilter with the vertices and faces of its
// chunks, MeshRenderer). Materials and textures are not read (TexturePath is only kept).
// 3DS is Z-up: vertices become (x, z, y) and the faces are flipped to keep their winding.
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class _3DSReader
{
    public static string TexturePath;

    const ushort MainChunk = 0x4D4D;
    const ushort EditorChunk = 0x3D3D;
    const ushort ObjectChunk = 0x4000;
    const ushort TriMeshChunk = 0x4100;
    const ushort VerticesChunk = 0x4110;
    const ushort FacesChunk = 0x4120;

    class MeshData
    {
        public string Name;
        public List<Vector3> Vertices = new List<Vector3>();
        public List<int> Triangles = new List<int>();
    }

    public static GameObject Import3DS(string path)
    {
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
        {
            Debug.LogError("_3DSReader: file not found: " + path);
            return null;
        }

        List<MeshData> meshes = new List<MeshData>();
        using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
        {
            ReadChunks(reader, reader.BaseStream.Length, meshes, null);
        }

        GameObject root = new GameObject(Path.GetFileNameWithoutExtension(path));
        foreach (MeshData data in meshes)
        {
            Mesh mesh = new Mesh();
            mesh.name = data.Name;
            mesh.vertices = data.Vertices.ToArray();
            mesh.triangles = data.Triangles.ToArray();
            mesh.RecalculateBounds();

            GameObject child = new GameObject(data.Name);
            child.transform.SetParent(root.transform, false);
            child.AddComponent<MeshFilter>().mesh = mesh;
            child.AddComponent<MeshRenderer>();
        }
        return root;
    }

    // Reads the chunks up to the position end; descends into the container chunks.
    static void ReadChunks(BinaryReader reader, long end, List<MeshData> meshes, MeshData current)
    {
        Stream stream = reader.BaseStream;
        while (stream.Position + 6 <= end)
        {
            long start = stream.Position;
            ushort id = reader.ReadUInt16();
            uint length = reader.ReadUInt32();
            long chunkEnd = start + length;
            if (length < 6 || chunkEnd > end)
            {
                return;
            }
            switch (id)
            {
                case MainChunk:
                case EditorChunk:
                case TriMeshChunk:
                    ReadChunks(reader, chunkEnd, meshes, current);
                    break;
                case ObjectChunk:
                    MeshData mesh = new MeshData();
                    mesh.Name = ReadCString(reader, chunkEnd);
                    meshes.Add(mesh);
                    ReadChunks(reader, chunkEnd, meshes, mesh);
                    break;
                case VerticesChunk:
                    if (current != null)
                    {
                        int count = reader.ReadUInt16();
                        for (int i = 0; i < count && stream.Position + 12 <= chunkEnd; i++)
                        {
                            float x = reader.ReadSingle();
                            float y = reader.ReadSingle();
                            float z = reader.ReadSingle();
                            current.Vertices.Add(new Vector3(x, z, y));
                        }
                    }
                    break;
                case FacesChunk:
                    if (current != null)
                    {
                        int count = reader.ReadUInt16();
                        for (int i = 0; i < count && stream.Position + 8 <= chunkEnd; i++)
                        {
                            int a = reader.ReadUInt16();
                            int b = reader.ReadUInt16();
                            int c = reader.ReadUInt16();
                            reader.ReadUInt16(); // face flags
                            if (a < current.Vertices.Count && b < current.Vertices.Count && c < current.Vertices.Count)
                            {
                                current.Triangles.Add(a);
                                current.Triangles.Add(c);
                                current.Triangles.Add(b);
                            }
                        }
                    }
                    break;
            }
            stream.Position = chunkEnd;
        }
    }

    static string ReadCString(BinaryReader reader, long end)
    {
        StringBuilder sb = new StringBuilder();
        while (reader.BaseStream.Position < end)
        {
            byte b = reader.ReadByte();
            if (b == 0)
            {
                break;
            }
            sb.Append((char)b);
        }
        return sb.ToString();
    }
}
