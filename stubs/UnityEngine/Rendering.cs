// Stand-in for the Unity engine, not Unity itself: cameras, textures, meshes, animation flags and
// sound as plain values. Nothing is drawn or played; images are encoded for real from blank pixels.
using System;
using System.IO;
using System.Linq;
using StbImageWriteSharp;

namespace UnityEngine
{
    public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0 }
    public enum TextureFormat { RGB24 = 3 }

    public class Camera : Behaviour
    {
        public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
        public RenderTexture targetTexture;
        /// <summary>
        /// Render does nothing in this stub, so a target texture keeps blank pixels; Unity draws
        /// the camera's view into it.
        /// </summary>
        public void Render() { }
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Screen
    {
        public static int width = 640, height = 360;
    }

    public class Texture : Object
    {
        public int width, height;
        internal byte[] pixels;
        internal Texture(int width, int height) { this.width = width; this.height = height; pixels = new byte[width * height * 3]; }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth) : base(width, height) { }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : base(width, height) { }

        /// <summary>Copies the rectangle of the active render texture's pixels to (x, y).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int row = 0; row < (int)source.height; row++)
                Array.Copy(RenderTexture.active.pixels, (((int)source.y + row) * RenderTexture.active.width + (int)source.x) * 3,
                    pixels, ((destY + row) * width + destX) * 3, (int)source.width * 3);
        }

        public byte[] EncodeToJPG(int quality = 75) => Encode((w, s) => w.WriteJpg(pixels, width, height, ColorComponents.RedGreenBlue, s, quality));

        static byte[] Encode(Action<ImageWriter, Stream> write)
        {
            var stream = new MemoryStream();
            write(new ImageWriter(), stream);
            return stream.ToArray();
        }
    }

    public struct Bounds { public Vector3 min, max; }

    public class Mesh : Object
    {
        Vector3[] points = new Vector3[0];
        public Vector3[] vertices { get => (Vector3[])points.Clone(); set => points = (Vector3[])value.Clone(); }
        public int vertexCount => points.Length;
        public Bounds bounds { get; private set; }
        /// <summary>
        /// Empty in this stub; Unity computes the normals from the mesh's triangles.
        /// </summary>
        public void RecalculateNormals() { }
        public void RecalculateBounds() => bounds = new Bounds
        {
            min = new Vector3(points.Min(p => p.x), points.Min(p => p.y), points.Min(p => p.z)),
            max = new Vector3(points.Max(p => p.x), points.Max(p => p.y), points.Max(p => p.z)),
        };
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        bool own;
        /// <summary>Reading it gives the object its own copy of the shared mesh.</summary>
        public Mesh mesh
        {
            get
            {
                // Only the name and vertices are copied here, where Unity's copy carries the whole
                // mesh.
                if (!own) { sharedMesh = new Mesh { name = sharedMesh.name, vertices = sharedMesh.vertices }; own = true; }
                return sharedMesh;
            }
        }
    }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Prints a line instead of playing the clip at the position as Unity does; the map tests
        /// read this line.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) =>
            Console.WriteLine($"PlayClipAtPoint {clip?.name} volume {volume}");
    }

    public class Animator : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, bool> bools = new();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }
}
