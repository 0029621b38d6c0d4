// Stand-in for the Unity engine: a texture of real pixels that encodes to a real PNG.
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine {

	public class Texture2D : Object {
		public int width, height;
		Color[] pixels;//row 0 at the bottom

		public Texture2D(int width, int height){
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight){
			Color[] block = new Color[blockWidth * blockHeight];
			for(int j = 0; j < blockHeight; j++){
				Array.Copy(pixels, (y + j) * width + x, block, j * blockWidth, blockWidth);
			}
			return block;
		}
		/// <summary>
		/// Unity reports an error when the array's length is not width times height. This stub does
		/// not check the length: it copies the colors from the first pixel on, so a shorter array
		/// leaves the remaining pixels as they were, and a longer one throws.
		/// </summary>
		public void SetPixels(Color[] colors){
			colors.CopyTo(pixels, 0);
		}
		// no graphics card here: the pixels are the texture
		public void Apply(){
		}

		public byte[] EncodeToPNG(){
			byte[] raw = new byte[height * (width * 4 + 1)];
			int n = 0;
			for(int j = height - 1; j >= 0; j--){//PNG rows run from the top
				raw[n++] = 0;
				for(int i = 0; i < width; i++){
					Color c = pixels[j * width + i];
					foreach(float f in new float[]{ c.r, c.g, c.b, c.a }){
						raw[n++] = (byte)Math.Round(Math.Clamp(f, 0, 1) * 255);
					}
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(new byte[]{ 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			BinaryPrimitives.WriteInt32BigEndian(header, width);
			BinaryPrimitives.WriteInt32BigEndian(header.AsSpan(4), height);
			header[8] = 8;//bits per channel
			header[9] = 6;//RGBA
			Chunk(png, "IHDR", header);
			MemoryStream data = new MemoryStream();
			using(ZLibStream z = new ZLibStream(data, CompressionLevel.Fastest)){
				z.Write(raw);
			}
			Chunk(png, "IDAT", data.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void Chunk(Stream png, string type, byte[] data){
			byte[] b = new byte[data.Length + 8];
			BinaryPrimitives.WriteInt32BigEndian(b, data.Length);
			Encoding.ASCII.GetBytes(type).CopyTo(b, 4);
			data.CopyTo(b, 8);
			uint crc = 0xFFFFFFFF;//CRC-32 of type and data
			for(int i = 4; i < b.Length; i++){
				crc ^= b[i];
				for(int k = 0; k < 8; k++){
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
				}
			}
			png.Write(b);
			byte[] end = new byte[4];
			BinaryPrimitives.WriteUInt32BigEndian(end, ~crc);
			png.Write(end);
		}
	}
}
