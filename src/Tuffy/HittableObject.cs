/*
 * Base component for objects the corgi can land on. Land stores the corgi, and LeapOff and Leave
 * clear it. Overrides can read the field while the corgi is present.
 */
using Sce.PlayStation.Core;

namespace Tuffy
{
    public class HittableObject : Component
    {
        protected TheCorgi corgi;
        
        public HittableObject()
        {}
        
        public virtual void Land(TheCorgi corgi)
        {
            this.corgi = corgi;
        }
        
        public virtual void LeapOff(Vector2 leapTrajectory)
        {
            corgi = null;
        }
        
        public virtual void Leave()
        {
            corgi = null;
        }
    }
}
