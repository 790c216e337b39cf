// Stand-in for UnityEngine's rendering, audio and particle types (engine replacement; Unity is not
// available here). They keep state only: no pixels, no sound; images written are blank PNGs.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Mesh : Object
    {
        Vector3[] v = new Vector3[0], n = new Vector3[0];

        // Like the engine, the getters return copies.
        public Vector3[] vertices { get => (Vector3[])v.Clone(); set => v = (Vector3[])value.Clone(); }
        public Vector3[] normals { get => (Vector3[])n.Clone(); set => n = (Vector3[])value.Clone(); }
        public int vertexCount => v.Length;
        /// <summary>
        /// Empty here: this stub keeps no bounds at all, while Unity recomputes the mesh bounds
        /// from its vertices.
        /// </summary>
        public void RecalculateBounds() { }
    }

    // .mesh gives this filter its own copy of a shared mesh on first use, like the engine.
    public class MeshFilter : Component
    {
        Mesh m;
        [NonSerialized] bool own;

        public Mesh mesh
        {
            get
            {
                if (m != null && !own) { m = (Mesh)Instantiate(m); own = true; }
                return m;
            }
            set { m = value; own = true; }
        }
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
    }

    // .material gives this renderer its own copy of a shared material on first use.
    public class Renderer : Component
    {
        Material mat;
        [NonSerialized] bool own;

        public bool enabled { get; set; } = true;

        public Material material
        {
            get
            {
                if (mat == null) mat = new Material();
                else if (!own) mat = (Material)Instantiate(mat);
                own = true;
                return mat;
            }
            set { mat = value; own = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    // particleCount counts emitted particles until Clear.
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public int particleCount { get; private set; }
        public void Play() => isPlaying = true;
        public void Emit(int count) => particleCount += count;
        public void Clear() => particleCount = 0;
    }

    public class AudioClip : Object { }

    // playCount counts Play and PlayOneShot calls.
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public int playCount { get; private set; }

        public void Play() { isPlaying = true; playCount++; }
        /// <summary>
        /// The delay is ignored and playback starts at once, while Unity waits the given number of
        /// samples before starting.
        /// </summary>
        public void Play(ulong delay) => Play();
        public void Pause() => isPlaying = false;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => playCount++;

        public static int clipsPlayedAtPoint { get; private set; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => clipsPlayedAtPoint++;
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
    }

    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// The format and mipmap arguments are ignored; the texture only records its size.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Reads nothing, unlike Unity, which copies pixels from the active render target, so
        /// EncodeToPNG here always yields an all-black image of the texture's size.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply(bool updateMipmaps) { }
        public byte[] EncodeToPNG() => BlankPng(width, height);

        // A valid black RGB PNG of that size.
        internal static byte[] BlankPng(int w, int h)
        {
            w = Math.Max(1, w);
            h = Math.Max(1, h);
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true)) zs.Write(new byte[(w * 3 + 1) * h]);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var head = new byte[13];
            BigEndian(head, 0, (uint)w);
            BigEndian(head, 4, (uint)h);
            head[8] = 8;
            head[9] = 2;
            Chunk(png, "IHDR", head);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
            data.CopyTo(body, 4);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            var word = new byte[4];
            BigEndian(word, 0, (uint)data.Length);
            s.Write(word);
            s.Write(body);
            BigEndian(word, 0, ~crc);
            s.Write(word);
        }

        static void BigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public static RenderTexture active { get; set; }
    }
}
