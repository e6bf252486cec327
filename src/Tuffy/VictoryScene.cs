/*
 * Shows the round's time and bones, together with the best time and most bones stored on disk, and
 * restarts the level when Circle is pressed. The stored records are read once in the constructor,
 * so they show whatever the profile file held then. A best time of -1 appears when no clear is
 * recorded.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using System.Xml;

namespace Tuffy
{
	public class VictoryScene : Scene
	{
		private Label timeLabel;
		private Label bonesLabel;		
		private Label topScoreLabel;
		
		private Font timeFont;
		private FontMap timeFontMap;
		
		private XmlDocument levelDoc;
		
		public VictoryScene(float completionTime, uint bonesCollected, XmlDocument doc) 
		{
			// One 72-point font map serves all three labels.
			timeFont = new Font(FontAlias.System, 72, FontStyle.Bold);
			timeFontMap = new FontMap(timeFont, 512);
			string timeString = "time: " + completionTime.ToString();
			string bonesString = "bonz: " + bonesCollected.ToString();
			
			ProfileSaveData prof = DataManager.LoadStats();
			
			string topScoreString = "best time: " + prof.bestTime + "\n" + "most boans: " + prof.mostBones;
			
			timeLabel = new Label(timeString, timeFontMap);
			timeLabel.Position = new Vector2(100f,400f);
			
			bonesLabel = new Label(bonesString, timeFontMap);
			bonesLabel.Position = new Vector2(100f,300f);
			
			topScoreLabel = new Label(topScoreString, timeFontMap);
			topScoreLabel.Position = new Vector2(100f,150f);
			
			levelDoc = doc;
			
			Camera.SetViewFromViewport();
			
			AddChild(timeLabel);
			AddChild(bonesLabel);
			
			AddChild(topScoreLabel);
		}

		public override void OnEnter() 
		{
			base.OnEnter();
			ScheduleUpdate();
		}

		public override void OnExit() 
		{
			base.OnExit();
			UnscheduleUpdate();
			// The scene is not entered again, so its font and glyph map are released here.
			timeFontMap.Dispose();
			timeFont.Dispose();
		}

		public override void Update(float dt) {

			base.Update(dt);

			// Builds a fresh GameScene from the same level document and wakes each enemy in the
			// level's list, as the death count scene does.
			if (Input2.GamePad0.Circle.Press)
			{
				Director.Instance.ReplaceScene(new GameScene(levelDoc));
				
				foreach (Enemy e in TuffLevel.Instance.Enemies)
					e.WakeUp();
			}
		}
	}
}
