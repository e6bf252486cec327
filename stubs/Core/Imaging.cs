// Stand-in for the PlayStation Mobile SDK: the fonts and rectangles of Sce.PlayStation.Core.Imaging.
namespace Sce.PlayStation.Core.Imaging
{
	public enum FontAlias
	{
		System
	}

	public enum FontStyle
	{
		Regular,
		Bold
	}

	public class Font
	{
		public Font(FontAlias alias, int size, FontStyle style)
		{
		}

		public void Dispose()
		{
		}
	}

	public struct ImageRect
	{
		public int X;
		public int Y;
		public int Width;
		public int Height;

		public ImageRect(int x, int y, int width, int height)
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}
	}
}
