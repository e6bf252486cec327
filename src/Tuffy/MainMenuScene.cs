/*
 * Title screen scene. The constructor applies saved audio options and centres the title image.
 * OnEnter starts the title tune and installs the TuffyUI menu, and Update then waits for Start or
 * Select. Start calls BeginLoading, which swaps the UI for a loading image; once the timer passes
 * 0.1 seconds, Update builds a GameScene from the fixed level path, replaces this scene with it
 * and wakes the new level's enemies. Select opens the level editor instead.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;
using ZalvoDor;
using TuffyUI;

namespace Tuffy
{
	public class MainMenuScene : Sce.PlayStation.HighLevel.GameEngine2D.Scene
	{
        private GameScene scene;
        private List<TuffButton> buttons;

        private float timer;
        private bool isLoading;


		public MainMenuScene()
		{
            // A null options result leaves music and sound as they are.
            OptionsSaveData optionsData = DataManager.LoadOptions();
            if (optionsData != null)
            {
                if (!optionsData.musicOn)
                {
                    MusicSystem.Instance.MuteMusic();
                }

                if (!optionsData.sfxOn && !AudioManager.IsMuted())
                {
                    // ToggleSound flips, so it is called only while the effects are still on.
                    AudioManager.ToggleSound();
                }
            }

            buttons = new List<TuffButton>();
            Camera.SetViewFromViewport();

            GraphicsContext graphics = Game.Instance.graphics;
            Game.Instance.spriteCamera.Center = new Vector2((graphics.Screen.Width / 2), (graphics.Screen.Height / 2));

            MIVEFENSpriteTile titleSprite = ResourceManager.GetSprite("title.png", 1, 1);
            // Screen centre minus half the sprite size puts the image's middle at the centre; a
            // 200 by 100 sprite on a 960 by 544 screen lands at (380, 222).
            titleSprite.Position = new Vector2( (graphics.Screen.Width / 2),(graphics.Screen.Height / 2)) - titleSprite.Quad.S/2.0f;

            this.AddChild(titleSprite);

		}

        public override void OnEnter()
        {
            base.OnEnter();
            System.Console.WriteLine("enter menu");
            System.Console.WriteLine("Real Camera Center: " + this.Camera2D.Center);
            System.Console.WriteLine("Camera Center: " + Game.Instance.spriteCamera.Center);
            System.Console.WriteLine("Camera Size: " + this.Camera2D.CalcBounds().Size);
            ScheduleUpdate();

            MusicSystem.Instance.PlayNoClobber("dogtune_title.mp3", true);

            TuffyUI.MainMenuScene screen = new TuffyUI.MainMenuScene(this);
            UISystem.SetScene(screen);
        }

        public void BeginLoading()
        {
            this.isLoading = true;

            MIVEFENSpriteTile loadingSprite = ResourceManager.GetSprite("loading.png", 1, 1);
            loadingSprite.Position = Camera.CalcBounds().Size / 2.0f - loadingSprite.Quad.S / 2.0f;
            // Removes the TuffyUI menu screen installed in OnEnter.
            UISystem.SetScene(null);

            this.AddChild(loadingSprite);

            AudioManager.PlaySound("boneget.wav");
        }

        public override void Update(float dt)
        {
            base.Update(dt);
            // While loading, Start and Select are ignored, and the timer advances only here.
            if (this.isLoading)
            {
                this.timer += dt;
                if (this.timer > .1f)
                {
                    this.scene = new GameScene(VariablesToFiddleWith.permanentLvlPath);

                    Director.Instance.ReplaceScene(this.scene);
                    // Reads TuffLevel.Instance, which must have been set while the GameScene just
                    // above was being constructed.
                    foreach (Enemy e in TuffLevel.Instance.Enemies)
                        e.WakeUp();
                    // Stopping updates and returning keeps this scene from building another
                    // GameScene on the next tick.
                    UnscheduleUpdate();
                    return;
                }
            }
            else if (Input2.GamePad0.Start.Press)
            {
                this.BeginLoading();
            }
            else if (Input2.GamePad0.Select.Press)
            {
                UnscheduleUpdate();
                Director.Instance.ReplaceScene(new LevelEditScene(Game.Instance.currentLevelEditPath));
            }
        }
	}
}
