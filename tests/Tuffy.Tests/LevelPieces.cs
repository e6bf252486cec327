using System.Reflection;

namespace Tuffy.Tests
{
	/// <summary>
	/// Small levels for the rule tests, in the format LevelData writes (positions in blocks of 48).
	/// </summary>
	public static class LevelPieces
	{
		public static string Level(float startX, float startY, string platforms, string enemies = "", string bones = "")
		{
			return GameRun.Level(startX, startY, platforms).Replace("</platforms>", "</platforms><enemies>" + enemies + "</enemies><collectibles>" + bones + "</collectibles>");
		}
		
		public static string Block(float x, float y, int width, int height)
		{
			return GameRun.Platform(x, y, width, height, "tilesets/grass/block1x1A.png");
		}
		
		public static string Sticker(float x, float y)
		{
			return GameRun.Platform(x, y, 1, 1, "stickers/stickerRockMiddle.png", "G=\"0\" D=\"0\" S=\"0\" St=\"1\"");
		}
		
		public static string Enemy(float x, float y)
		{
			return "<enemy F=\"0\"><P x=\"" + x + "\" y=\"" + y + "\" /></enemy>";
		}
		
		public static string Flyer(float x, float y, bool vertical, int distance)
		{
			return "<enemy F=\"1\" V=\"" + (vertical ? 1 : 0) + "\" D=\"" + distance + "\"><P x=\"" + x + "\" y=\"" + y + "\" /></enemy>";
		}
		
		public static string Bone(float x, float y)
		{
			return "<collectible><P x=\"" + x + "\" y=\"" + y + "\" /></collectible>";
		}
		
		/// <summary>
		/// A private field of the game's, for state that nothing public shows.
		/// </summary>
		public static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}
	}
}
