// Stand-in for Unity's built-in components and assets: Camera, Collider, BoxCollider,
// AudioSource (no sound), AudioClip, Texture, Texture2D (blank pixels, real PNG encoding),
// WWW.EscapeURL, WWWForm, and the attributes that src/ names.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public readonly Type type; public RequireComponent(Type type) { this.type = type; } }
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute { public readonly string menuItem; public ContextMenu(string itemName) { menuItem = itemName; } }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public sealed class ExecuteInEditMode : Attribute { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0, 0, 1, 1);
        public float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }
        public static Camera main { get { return Engine.FindAll(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.tag == "MainCamera" && c.enabled); } }

        /// <summary>Orthographic projection of a world point to pixels, from the bottom-left of the screen.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            // Always projects orthographically and ignores the camera's rotation, so z is just the
            // raw world z offset; Unity uses the camera's full view and projection.
            var offset = position - transform.position;
            float vx = offset.x / (2 * orthographicSize * aspect) + 0.5f;
            float vy = offset.y / (2 * orthographicSize) + 0.5f;
            return new Vector3((rect.x + vx * rect.width) * Screen.width, (rect.y + vy * rect.height) * Screen.height, offset.z);
        }
    }

    public class Collider : Component
    {
        bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
    }
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }

    public class AudioClip : Object { }
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Play only raises the flag, which stays true until Stop; in Unity the clip is heard and
        /// isPlaying turns false once a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat { RGB24 }

    public class Texture2D : Texture
    {
        readonly byte[] pixels;
        /// <summary>
        /// The format and mipChain arguments are ignored and every pixel is three bytes, whereas
        /// Unity honours both.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        /// <summary>Reads the screen into the texture; no renderer draws it, so it is blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            // Clears the target rows to zero, so the texture stays black; Unity copies the
            // rendered screen pixels into it.
            for (int y = 0; y < (int)source.height && destY + y < height; y++)
                Array.Clear(pixels, ((destY + y) * width + destX) * 3, Math.Min((int)source.width, width - destX) * 3);
        }
        public void Apply() { }

        /// <summary>An RGB PNG of the pixels: signature, IHDR, zlib IDAT, IEND.</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--) { raw.WriteByte(0); raw.Write(pixels, y * width * 3, width * 3); }
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) raw.WriteTo(z);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new List<byte>();
            header.AddRange(BigEndian(width)); header.AddRange(BigEndian(height));
            header.AddRange(new byte[] { 8, 2, 0, 0, 0 });
            Chunk(png, "IHDR", header.ToArray());
            Chunk(png, "IDAT", packed.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            s.Write(BigEndian(data.Length));
            s.Write(body);
            uint crc = 0xFFFFFFFF;
            foreach (var b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian((int)~crc));
        }
    }

    public static class WWW
    {
        public static string EscapeURL(string s, System.Text.Encoding e) { return System.Web.HttpUtility.UrlEncode(s, e); }
    }

    public class WWWForm
    {
        public readonly List<(string field, byte[] contents, string fileName)> binaryData = new List<(string, byte[], string)>();
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { binaryData.Add((fieldName, contents, fileName)); }
    }
}
