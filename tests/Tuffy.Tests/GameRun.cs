using System;
using System.IO;
using System.Reflection;
using System.Xml;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.StandIn;
using Xunit;

// The game's statics (Director, Game, TuffLevel, the audio mutes...) are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tuffy.Tests
{
	/// <summary>
	/// Runs the game as main.cs joins it: Initialize, then CheckEvents, Update and Render each frame,
	/// with the device's input handed a script by the test, whose end returns to the test.
	/// </summary>
	public static class GameRun
	{
		private class EndOfScript : Exception
		{
		}
		
		public const string MenuFrames = "wait 360\n";
		
		/// <summary>
		/// Starts the game afresh at its splash; the saves in /Documents are removed unless kept.
		/// </summary>
		public static void Start(bool keepSaves = false)
		{
			// A new start has the effects on; the toggle would also save that, so the flag is reset.
			typeof(AudioManager).GetField("muted", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
			MusicSystem.Instance = new MusicSystem("/Application/assets/sounds/music/");
			if (!keepSaves)
			{
				Directory.CreateDirectory("/Documents");
				foreach (string file in Directory.GetFiles("/Documents"))
				{
					File.Delete(file);
				}
			}
			Device.Reset();
			FrameFreezer.Unpause();
			GameObject.allObjects.Clear();
			TuffLevel.Instance = null;
			new Tuffy().Initialize();
		}
		
		/// <summary>
		/// Runs frames until the script ends and returns what the device printed meanwhile.
		/// </summary>
		public static string Frames(string script)
		{
			StringWriter output = new StringWriter();
			Device.Output = output;
			Device.Input = new StringReader(script);
			Device.EndOfInput = () => { throw new EndOfScript(); };
			try
			{
				while (true)
				{
					SystemEvents.CheckEvents();
					Tuffy.Update();
					Tuffy.Render();
				}
			}
			catch (EndOfScript)
			{
			}
			return output.ToString();
		}
		
		/// <summary>
		/// Starts the game, waits for the menu, then plays the level as the editor's Save & Play does.
		/// </summary>
		public static void PlayLevel(string levelXml)
		{
			Start();
			Frames(MenuFrames);
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(levelXml);
			// The menu stops updating when it hands over, as its own Play does.
			Director.Instance.CurrentScene.UnscheduleUpdate();
			Director.Instance.ReplaceScene(new GameScene(doc));
			foreach (Enemy enemy in TuffLevel.Instance.Enemies)
			{
				enemy.WakeUp();
			}
			Frames("wait 1\n");
		}
		
		/// <summary>
		/// A level in the format LevelData writes, 40 blocks wide and 12 high, with ground along its
		/// bottom row, the start and the pieces given in blocks.
		/// </summary>
		public static string Level(float startX, float startY, string pieces)
		{
			string ground = "";
			for (int x = 0; x < 40; x += 3)
			{
				ground += Platform(x, 0, 3, 1, "tilesets/grass/groundGrass3x1.png");
			}
			return "<level top=\"12\" bottom=\"0\" left=\"0\" right=\"40\" tileset=\"grass\"><startPos x=\"" + startX + "\" y=\"" + startY + "\" />"
				+ "<platforms>" + ground + pieces + "</platforms></level>";
		}
		
		public static string Platform(float x, float y, int width, int height, string texture, string flags = "G=\"0\" D=\"0\" S=\"0\" St=\"0\"")
		{
			return "<platform " + flags + " texture=\"" + texture + "\"><P x=\"" + x + "\" y=\"" + y + "\" /><S x=\"" + width + "\" y=\"" + height + "\" /></platform>";
		}
	}
}
