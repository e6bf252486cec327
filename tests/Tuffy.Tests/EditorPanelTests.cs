using System;
using System.Collections.Generic;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.UI;
using Xunit;

namespace Tuffy.Tests
{
	/// <summary>
	/// The editor's panels: NewLevelPanel's checks on what is typed, and ObjectEditPanel's piece
	/// ranges per category with the options each piece shows. The editor opens with Select on the
	/// menu; Create New sits at (347, 508), Finish at (850, 515).
	/// </summary>
	public class EditorPanelTests
	{
		private const string Finish = "tap 850 515\nwait 1\nshow\n";
		
		private static string Type(string box, string text)
		{
			int y = box == "name" ? 50 : box == "width" ? 260 : 350;
			int x = box == "name" ? 100 : 480;
			return "text " + text + "\ntap " + x + " " + y + "\nwait 1\n";
		}
		
		private static List<string> Lines(string output)
		{
			return new List<string>(output.Split('\n'));
		}
		
		private static void OpenNewLevelPanel()
		{
			GameRun.Start();
			GameRun.Frames(GameRun.MenuFrames);
			GameRun.Frames("hold Select 1\nwait 2\ntap 347 508\nwait 2\n");
		}
		
		[Fact]
		public void UnreadableSizesAZeroHeightAndAnEmptyNameAreEachRefusedWithTheirOwnError()
		{
			OpenNewLevelPanel();
			// Unreadable text reads as no size, and its box then shows "Invalid Entry".
			List<string> shown = Lines(GameRun.Frames(Type("width", "abc") + Finish));
			Assert.Contains("label Enter a valid width.", shown);
			Assert.Contains("edit Invalid Entry", shown);
			shown = Lines(GameRun.Frames(Type("width", "1") + Type("height", "1.5") + Finish));
			Assert.Contains("label Enter a valid height.", shown);
			Assert.Contains("edit Invalid Entry", shown);
			shown = Lines(GameRun.Frames(Type("height", "1") + Type("name", "") + Finish));
			Assert.Contains("label Enter a name for the level.", shown);
			shown = Lines(GameRun.Frames(Type("name", "meadow") + Type("height", "0") + Finish));
			Assert.Contains("label Enter a valid height.", shown);
			Assert.Null(TuffLevel.Instance);
		}
		
		[Fact]
		public void EachCategoryOffersExactlyItsPiecesWithTheArrowsWrappingAndTheirOptions()
		{
			OpenNewLevelPanel();
			GameRun.Frames(Type("width", "1") + Type("height", "1") + Finish);
			ObjectEditPanel panel = LevelPieces.Field<ObjectEditPanel>(Director.Instance.CurrentScene, "oep");
			// The panel's top-right corner is the screen's: its category list at the top left,
			// the arrows along its bottom, previous on the left and next on the right.
			const string next = "tap 950 232\nwait 1\n";
			const string previous = "tap 720 232\nwait 1\n";
			string[,] categories =
			{
				{ "1", "2", "1x1 a", "1x1 b" },
				{ "3", "4", "3x1 Grass", "3x1 Ground" },
				{ "5", "11", "3x2 Rocks", "3x2 Rocks Evil" },
				{ "12", "15", "3x2 Rocks Left", "3x2 Rocks Single" },
				{ "16", "19", "3x2 Glyphs Left", "3x2 Glyphs Single" },
				{ "20", "23", "3x2 GrGlyphs Left", "3x2 GrGlyphs Single" },
				{ "24", "24", "1x1 Death", "1x1 Death" },
				{ "25", "26", "Enemy", "Flying Enemy" },
				{ "27", "27", "Collectibone", "Collectibone" },
				{ "28", "28", "2x1 Spring", "2x1 Spring" },
				{ "29", "39", "Sticker top left", "Sticker top bottom" },
				{ "40", "59", "Sticker 3x2", "Column topper 8x1" }
			};
			for (int category = 0; category < categories.GetLength(0); category++)
			{
				int min = int.Parse(categories[category, 0]);
				int max = int.Parse(categories[category, 1]);
				GameRun.Frames("text " + category + "\ntap 720 20\nwait 1\n");
				Assert.Equal(category, panel.selectedCategory);
				int start = panel.GetPieceIndex();
				Assert.InRange(start, min, max);
				
				// Next visits every piece of the category once, then wraps back round.
				HashSet<int> seen = new HashSet<int>();
				for (int step = 0; step <= max - min; step++)
				{
					Assert.True(seen.Add(panel.GetPieceIndex()));
					GameRun.Frames(next);
					Assert.InRange(panel.GetPieceIndex(), min, max);
				}
				Assert.Equal(start, panel.GetPieceIndex());
				
				// From the first piece, previous wraps to the last; the name shown follows.
				while (panel.GetPieceIndex() != min)
				{
					GameRun.Frames(next);
				}
				Assert.Contains("label " + categories[category, 2], Lines(GameRun.Frames("show\n")));
				GameRun.Frames(previous);
				Assert.Equal(max, panel.GetPieceIndex());
				List<string> shown = Lines(GameRun.Frames("show\n"));
				Assert.Contains("label " + categories[category, 3], shown);
				
				// Solid blocks offer the goal option, the flying enemy its flight options.
				Assert.Equal(max <= 23, LevelPieces.Field<CheckBox>(panel, "goalCheck").Visible);
				Assert.Equal(max == 26, LevelPieces.Field<CheckBox>(panel, "verticalCheck").Visible);
				Assert.Equal(max == 26, LevelPieces.Field<Slider>(panel, "flightDistanceSlider").Visible);
				Assert.Equal(max <= 23, shown.Contains("label Goal"));
				Assert.Equal(max == 26, shown.Contains("label Vertical flying"));
				Assert.Equal(max == 26, shown.Contains("label Flight distance"));
			}
		}
	}
}
