/*
 * Base class for behaviours attached to a GameObject, with empty per-frame hooks for subclasses to
 * override.
 */
namespace Tuffy
{
	public abstract class Component
	{
		public bool enabled;
		public GameObject gameObject;
		public bool destroyed = false;
		
		public Component()
		{
		}
		
		// this is called by GameObject when added as a a component
		public virtual void Init( GameObject go )
		{
			gameObject = go;
			enabled = true;
		}
		
		/// <summary>
		/// Unlike Init, this leaves enabled false.
		/// </summary>
		public Component(GameObject gameObject)
		{
			this.gameObject = gameObject;
		}
		
		public virtual void EarlyUpdate(float t){}
		
		public virtual void Update(float t){}
		
		public virtual void LateUpdate(float t){}
		
		/// <summary>
		/// Only sets the flag; it does not detach the component from its object.
		/// </summary>
		public virtual void Destroy()
		{
			destroyed = true;
		}

	}
}
