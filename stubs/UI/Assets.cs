// Stand-in for the PlayStation Mobile SDK: UI images, fonts, colours and image settings; files are opened, nothing is drawn.
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.StandIn;

namespace Sce.PlayStation.HighLevel.UI
{
	public class ImageAsset
	{
		public ImageAsset(string path)
		{
			Device.Open(path).Dispose();
		}

		/// <summary>
		/// The system image is ignored in this stub.
		/// </summary>
		public ImageAsset(SystemImageAsset asset)
		{
		}
	}

	public class UIFont
	{
		/// <summary>
		/// Alias, size and style are all ignored in this stub.
		/// </summary>
		public UIFont(FontAlias alias, int size, FontStyle style)
		{
		}

		public UIFont(string path, int size, FontStyle style)
		{
			Device.Open(path).Dispose();
		}
	}

	public struct UIColor
	{
		public float R;
		public float G;
		public float B;
		public float A;

		public UIColor(float r, float g, float b, float a)
		{
			R = r;
			G = g;
			B = b;
			A = a;
		}
	}

	public struct NinePatchMargin
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;

		public NinePatchMargin(int left, int top, int right, int bottom)
		{
			Left = left;
			Top = top;
			Right = right;
			Bottom = bottom;
		}
	}

	public class CustomButtonImageSettings
	{
		public ImageAsset BackgroundNormalImage { get; set; }
		public ImageAsset BackgroundPressedImage { get; set; }
		public ImageAsset BackgroundDisabledImage { get; set; }
		public NinePatchMargin BackgroundNinePatchMargin { get; set; }
	}

	public class CustomCheckBoxImageSettings
	{
		public ImageAsset NormalUncheckedImage { get; set; }
		public ImageAsset NormalCheckedImage { get; set; }
		public ImageAsset PressedUncheckedImage { get; set; }
		public ImageAsset PressedCheckedImage { get; set; }
		public ImageAsset DisabledUncheckedImage { get; set; }
		public ImageAsset DisabledCheckedImage { get; set; }
	}
}
