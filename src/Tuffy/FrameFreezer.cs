/*
 * A global freeze switch held in one static field. Positive values count down by t in the Update
 * of any scheduled FrameFreezer instance, so a timed freeze ends only if one is initialised.
 * Freeze(0.2) reads as frozen until the value drops to 0 or below. Pause stores -100, which Frozen
 * reports as frozen because it is below -10. Update never changes negative values, so the pause
 * lasts until Unpause.
 */
using Sce.PlayStation.Core;

namespace Tuffy
{
    public class FrameFreezer : Component
    {
        public static float freezeTime;
        
        public static bool Frozen()
        {
            return freezeTime > 0.0f || freezeTime < -10.0f;
        }
        
        public FrameFreezer() : base()
        {}
        
        public FrameFreezer(GameObject gameObject) : base(gameObject)
        {}
        
        public override void Init(GameObject go)
        {
            base.Init(go);
            gameObject.ScheduleComponent(this);
        }
        
        public override void Update(float t)
        {
            if(freezeTime > 0.0f)
            {
                freezeTime -= t;
            }
        }
        
        public static void Freeze(float setFreezeTime)
        {
            freezeTime = setFreezeTime;
        }
        
        public static void Pause()
        {
            freezeTime = -100.0f;
        }
        
        public static void Unpause()
        {
            freezeTime = 0.0f;
        }
    }
}
