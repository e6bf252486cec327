// Font assets named by TheCorgi's using lines; nothing reads them.
namespace TuffAssets
{
	public class Asset__Sprite_Fonts_FredokaOne
	{
	}
	
	public class Asset__Sprite_Fonts_ComicText
	{
	}
}
