/*
 * Shows a centred splash image and holds it for waitTime seconds. After that, each update lowers
 * its alpha by dt over fadeTime, and once alpha reaches zero the scene replaces itself with the
 * main menu.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using ZalvoDor;

namespace Tuffy
{
    public class SplashScreen : Sce.PlayStation.HighLevel.GameEngine2D.Scene
    {
        private float splashTimer;

        private MIVEFENSpriteTile splash;
        private bool loading;

        /// <summary>
        /// Both values are in seconds and are compared against the summed dt.
        /// </summary>
        float waitTime = 5.0f;
        float fadeTime = 0.25f;

        public SplashScreen()
        {
            Camera.SetViewFromViewport();
            this.splash = ResourceManager.GetSprite("splash.png", 1, 1);
            this.splash.Position = new Vector2(Camera.CalcBounds().Size.X / 2.0f,Camera.CalcBounds().Size.Y / 2.0f) - this.splash.Quad.S/2.0f;
            this.AddChild(this.splash);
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
        }

        public override void Update(float dt)
        {
            base.Update(dt);

            TickSplash(dt);
        }

        void TickSplash(float dt)
        {
            this.splashTimer += dt;

            if (this.splashTimer >= this.waitTime)
            {
                // Fades from alpha 1 to 0 in fadeTime seconds; at 60 updates per second each step
                // removes about 0.067, so the fade takes about 15 frames.
                this.splash.Color.W -= (dt / this.fadeTime);
                if (this.splash.Color.W <= 0.0f)
                {
                    this.EndSplash();
                }
            }
        }

        void EndSplash()
        {
            // The fade test stays true on later updates until the director switches scenes, so
            // this flag keeps a second MainMenuScene from being built.
            if (!this.loading)
            {
                MainMenuScene mainMenuScene = new MainMenuScene();

                Director.Instance.ReplaceScene(mainMenuScene);
                this.loading = true;
            }
        }
    }




}
