/*
 * Shows the stored death count beside an icon, waits 0.8 seconds and fades the icon out. It then
 * replaces itself with a new GameScene built from the level document and wakes every enemy in the
 * level. The count is read once in the constructor, so it reflects the file at that moment.
 */
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using System.Xml;
using ZalvoDor;

namespace Tuffy
{
	public class DeathCountScene : Scene
	{
		private float waitTime = 0.8f;
		private float sceneTimer = 0f;
		private float fadeTime = 0.2f;
		
		private MIVEFENSpriteTile tuffyIcon;
		
		private Label tuffyNumLabel;
		
		private Font countFont;
		private FontMap countFontMap;
		
		private XmlDocument levelDoc;
		
		/// <summary>
		/// Write-only; it must be set before the fade ends, because EndScene builds the next
		/// GameScene from it.
		/// </summary>
		public XmlDocument LevelDoc
		{
			set
			{
				levelDoc = value;
			}
		}
		
		public DeathCountScene() 
		{
			
			
			tuffyIcon = ResourceManager.GetSprite("newsTuff/tuffy.png", 1, 1);
			tuffyIcon.Position = new Vector2(300f,200f);
			
			countFont = new Font(FontAlias.System, 72, FontStyle.Bold);
			countFontMap = new FontMap(countFont, 512);
			tuffyNumLabel = new Label("# " + DataManager.GetDeathCount(), countFontMap);
			tuffyNumLabel.Position = new Vector2(500f,200f);
			
			Camera.SetViewFromViewport();
			
			AddChild(tuffyIcon);
			AddChild(tuffyNumLabel);
			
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
			countFontMap.Dispose();
			countFont.Dispose();
		}

		public override void Update(float dt) {

			base.Update(dt);
			TickScene(dt);

		}
		
		private void TickScene(float dt)
		{
			sceneTimer += dt;
			
			if (sceneTimer >= waitTime)
			{
				// Alpha drops by dt/0.2 each frame, so an alpha of 1 reaches zero about 0.2
				// seconds after the wait ends.
				tuffyIcon.Color.W -= dt/fadeTime;
				
				if (tuffyIcon.Color.W <= 0)
				{
					EndScene();
				}
			}
			
		}
		
		private void EndScene()
		{
						
			Director.Instance.ReplaceScene(new GameScene(levelDoc));
			
			foreach (Enemy e in TuffLevel.Instance.Enemies)
				e.WakeUp();
		}
	}
}
