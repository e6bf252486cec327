// Stand-in for the PlayStation Mobile SDK: Sce.PlayStation.Core.Graphics; it takes the draw calls and draws nothing.
using System;
using System.IO;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.StandIn;

namespace Sce.PlayStation.Core.Graphics
{
	public enum DrawMode
	{
		Triangles
	}

	public enum VertexFormat
	{
		Float2,
		Float3,
		Float4
	}

	public enum TextureFilterMode
	{
		Linear
	}

	public class FrameBuffer
	{
		public int Width
		{
			get { return Device.ScreenWidth; }
		}

		public int Height
		{
			get { return Device.ScreenHeight; }
		}
	}

	public class GraphicsContext : IDisposable
	{
		public readonly FrameBuffer Screen = new FrameBuffer();

		public ImageRect GetViewport()
		{
			return new ImageRect(0, 0, Screen.Width, Screen.Height);
		}

		public void SetClearColor(Vector4 color)
		{
		}

		public void Clear()
		{
		}

		public void SetShaderProgram(ShaderProgram program)
		{
		}

		public void SetVertexBuffer(int index, VertexBuffer buffer)
		{
		}

		public void SetTexture(int index, Texture texture)
		{
		}

		public void DrawArrays(DrawMode mode, int first, int count)
		{
		}

		public void SwapBuffers()
		{
		}

		public void Dispose()
		{
		}
	}

	public class ShaderProgram
	{
		public ShaderProgram(string fileName)
		{
			Device.Open(fileName).Dispose();
		}

		public void SetUniformBinding(int index, string name)
		{
		}

		public void SetUniformValue(int index, ref Matrix4 value)
		{
		}
	}

	public class VertexBuffer
	{
		/// <summary>
		/// The counts and formats are ignored, and SetVertices and SetIndices keep nothing, unlike
		/// the SDK's VertexBuffer, which stores the data for drawing.
		/// </summary>
		public VertexBuffer(int vertexCount, int indexCount, params VertexFormat[] formats)
		{
		}

		public void SetVertices(Array vertices)
		{
		}

		public void SetIndices(ushort[] indices)
		{
		}
	}

	public class Texture
	{
	}

	public class Texture2D : Texture
	{
		public readonly int Width;
		public readonly int Height;

		public Texture2D(string fileName, bool mipmap)
		{
			byte[] header = new byte[24];
			using (Stream stream = Device.Open(fileName))
			{
				int read = 0;
				int n;
				while (read < header.Length && (n = stream.Read(header, read, header.Length - read)) > 0)
				{
					read += n;
				}
				if (read < header.Length || header[1] != 'P' || header[2] != 'N' || header[3] != 'G' || header[12] != 'I' || header[15] != 'R')
				{
					throw new InvalidDataException("not a PNG file: " + fileName);
				}
			}
			Width = header[16] << 24 | header[17] << 16 | header[18] << 8 | header[19];
			Height = header[20] << 24 | header[21] << 16 | header[22] << 8 | header[23];
		}

		public void SetFilter(TextureFilterMode filter)
		{
		}
	}
}
