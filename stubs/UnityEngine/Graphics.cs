// Stand-in for the Unity engine's textures, sprites, immediate-mode GUI and screen: no pixels are drawn;
// textures keep their size and PNG bytes, GUI keeps what was drawn this frame, the screen is 1920 x 1080.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    /// <summary>An image asset of a given size.</summary>
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    /// <summary>A texture that can be loaded from and encoded to PNG.</summary>
    public class Texture2D : Texture
    {
        byte[] png;

        /// <summary>A blank placeholder texture.</summary>
        public Texture2D() : this(1, 1) { }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>Takes PNG data, the size read from its header; false (texture unchanged) for anything else.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
                return false;
            png = data;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }

        /// <summary>The loaded PNG, or a blank (transparent) PNG of this size.</summary>
        public byte[] EncodeToPNG()
        {
            if (png != null)
                return png;
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Fastest))
            {
                byte[] row = new byte[1 + width * 4]; // filter byte, then RGBA
                for (int y = 0; y < height; y++)
                    zlib.Write(row, 0, row.Length);
            }
            MemoryStream file = new MemoryStream();
            file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            byte[] header = new byte[13];
            BigEndian(header, 0, width);
            BigEndian(header, 4, height);
            header[8] = 8; // bit depth
            header[9] = 6; // RGBA
            Chunk(file, "IHDR", header);
            Chunk(file, "IDAT", pixels.ToArray());
            Chunk(file, "IEND", new byte[0]);
            return file.ToArray();
        }

        static void Chunk(MemoryStream file, string type, byte[] data)
        {
            byte[] head = new byte[8];
            BigEndian(head, 0, data.Length);
            for (int i = 0; i < 4; i++)
                head[4 + i] = (byte)type[i];
            uint crc = 0xFFFFFFFF;
            foreach (byte b in new ArraySegment<byte>(head, 4, 4))
                crc = Crc(crc, b);
            foreach (byte b in data)
                crc = Crc(crc, b);
            byte[] tail = new byte[4];
            BigEndian(tail, 0, (int)~crc);
            file.Write(head);
            file.Write(data);
            file.Write(tail);
        }

        static uint Crc(uint crc, byte b)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++)
                crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            return crc;
        }

        static void BigEndian(byte[] buffer, int at, int value)
        {
            buffer[at] = (byte)(value >> 24);
            buffer[at + 1] = (byte)(value >> 16);
            buffer[at + 2] = (byte)(value >> 8);
            buffer[at + 3] = (byte)value;
        }
    }

    /// <summary>A part of a texture, shown by UI images.</summary>
    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    /// <summary>Styles for GUI drawing; nothing in it is read.</summary>
    public class GUISkin : Object { }

    /// <summary>Immediate-mode GUI: each call keeps a line in Drawn for the current frame.</summary>
    public static class GUI
    {
        /// <summary>What was drawn since the frame began: "Label: text" and "Texture: name".</summary>
        public static List<string> Drawn = new List<string>();

        public static GUISkin skin;

        /// <summary>The tint of what is drawn next.</summary>
        public static Color color = Color.white;

        public static void DrawTexture(Rect position, Texture image) => Drawn.Add("Texture: " + image.name);

        public static void Label(Rect position, string text) => Drawn.Add("Label: " + text);

        /// <summary>Called by the engine each frame before OnGUI.</summary>
        public static void BeginFrame() => Drawn.Clear();

        public static void ResetState()
        {
            Drawn.Clear();
            skin = null;
            color = Color.white;
        }
    }

    /// <summary>The display.</summary>
    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }
}
