/*
 * Reads a saved PNG back into raw RGBA bytes and counts pixels in a rectangle whose red byte
 * passes a test. Read gathers the header size and IDAT data, inflates it and undoes the row
 * filters; Count indexes the result.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace Boom_Chick_Chick.Tests
{
    // The frames that the controller stand-in saves: 8-bit RGBA PNG files
    static class Snapshot
    {
        // How many pixels of the rectangle have the red value
        public static int Count(string file, int left, int top, int width, int height, Func<byte, bool> red)
        {
            int stride;
            byte[] pixels = Read(file, out stride);
            // The red byte of pixel (x, y) sits at y*stride + x*4; with width 100 the stride is
            // 400, so pixel (2, 1) is byte 408.
            return Enumerable.Range(top, height).Sum(y => Enumerable.Range(left, width).Count(x => red(pixels[y * stride + x * 4])));
        }

        static byte[] Read(string file, out int stride)
        {
            byte[] png = File.ReadAllBytes(file);
            MemoryStream data = new MemoryStream();
            int height = 0;
            stride = 0;
            // Chunks start after the 8-byte signature, and each adds 12 bytes of length, type and
            // CRC to its data length.
            for (int i = 8; i < png.Length; i += BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(i)) + 12)
            {
                string type = Encoding.ASCII.GetString(png, i + 4, 4);
                if (type == "IHDR")
                {
                    stride = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(i + 8)) * 4;
                    height = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(i + 12));
                }
                if (type == "IDAT") data.Write(png, i + 8, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(i)));
            }
            data.Position = 0;
            // Each inflated row has one filter byte before its stride bytes.
            byte[] rows = new byte[height * (stride + 1)];
            using (ZLibStream inflate = new ZLibStream(data, CompressionMode.Decompress)) inflate.ReadExactly(rows);

            // Undo each row's filter: none, sub, up, average or Paeth
            byte[] pixels = new byte[height * stride];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < stride; x++)
                {
                    // a is the same channel one pixel left, b the byte above and c the byte
                    // above-left, each 0 off the edge.
                    int a = x >= 4 ? pixels[y * stride + x - 4] : 0, b = y > 0 ? pixels[(y - 1) * stride + x] : 0;
                    int c = x >= 4 && y > 0 ? pixels[(y - 1) * stride + x - 4] : 0;
                    int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                    int filter = rows[y * (stride + 1)];
                    // Paeth example: a=10, b=20, c=15 give p=15 and distances 5, 5, 0, so c is
                    // used.
                    int predictor = filter == 1 ? a : filter == 2 ? b : filter == 3 ? (a + b) / 2 :
                        filter == 4 ? (pa <= pb && pa <= pc ? a : pb <= pc ? b : c) : 0;
                    pixels[y * stride + x] = (byte)(rows[y * (stride + 1) + 1 + x] + predictor);
                }
            return pixels;
        }
    }
}
