/*
 * Touch button component. On Init it sets its action to a console greeting by default and adds a
 * zero-sized, translucent red debug sprite; SetButtonSize later sizes that sprite along with
 * touchArea. Press state is tracked with two flags that are reset each LateUpdate, and ButtonUp
 * runs the action only if the press is still live.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using ZalvoDor;
namespace Tuffy
{
    public class TuffButton : Component
    {
        public TuffRect touchArea;
        public MIVEFENSpriteTile debugSprite;

        private Vector4 debugColor = new Vector4(1.0f, 0.0f, 0.0f, 0.5f);
        public AButtonAction theButtonAction;
        private bool buttonDown;
        private bool buttonHeld;

        static int sayHiCount = 0;

        public delegate void AButtonAction();

        public TuffButton()
        {
        }

        public TuffButton(GameObject gameObject):base(gameObject)
        {
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            // This default stays in place until a caller assigns theButtonAction.
            theButtonAction = this.SayHi;
            debugSprite = ResourceManager.GetSprite("white1x1.png", 1, 1);
            debugSprite.Quad.S = new Vector2(0, 0);
            debugSprite.Color = debugColor;
            gameObject.AddChild(debugSprite);
            this.gameObject.ScheduleComponent(this);
        }

        public void SetButtonSize(float width, float height)
        {
            debugSprite.Quad.S = new Vector2(width, height);
            touchArea = new TuffRect(0, width, 0, height);
        }

        public void SayHi()
        {
            System.Console.WriteLine("hi" + sayHiCount++);
        }

        public override void EarlyUpdate(float t)
        {
            base.EarlyUpdate(t);
        }

        public override void Update(float t)
        {
            base.Update(t);
        }


        public override void LateUpdate(float t)
        {
            base.LateUpdate(t);
            // A press survives a frame only if ButtonDown or ButtonMove ran since the last
            // LateUpdate. For example, ButtonDown followed by one update with no ButtonMove leaves
            // buttonDown false, so a later ButtonUp does nothing.
            this.buttonDown = this.buttonHeld;
            this.buttonHeld = false;
        }

        public void ButtonDown()
        {
            this.buttonDown = true;
            this.buttonHeld = true;
        }

        public void ButtonMove()
        {
            this.buttonHeld = this.buttonDown;
        }

        public void ButtonUp()
        {
            if (this.buttonDown)
            {
                // The flags are not cleared here; the following LateUpdates reset them.
                theButtonAction();
            }
        }
    }
}
