/*
 * Creates one size-24 regular system font and holds it in a private static field.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;

namespace Tuffy
{
	public static class FontStuff
	{
		private static Font defaultFont = new Font (FontAlias.System, 24, FontStyle.Regular);
	}
}
