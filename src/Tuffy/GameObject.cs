/*
 * Scene node that owns a list of components and keeps a static registry of every object ever
 * built. Components are added with AddComponent, but they only get per-frame calls after
 * ScheduleComponent. That method registers the object's early, normal and late updates with the
 * Scheduler the first time it runs. Level teardown calls KillAllObjects and then CycleTheDead,
 * which drops the dead from the registry while persistent objects stay.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;

namespace Tuffy
{
	public class GameObject : TuffNode
	{
		public static List<GameObject> allObjects = new List<GameObject>();
		
		public bool persistent = false;
		
		bool dead = false;
		
		public bool enabled = true;
		
		public string name;
		
		public string tag;
		
		public List<Component> components;
		
		/// <summary>
		/// Null until the first ScheduleComponent; the update methods run only after that, because
		/// only then are they scheduled.
		/// </summary>
		public List<Component> updatingComponents;
		
		bool Scheduled = false;
		
		public GameObject()
		{
			enabled = true;
			
			allObjects.Add(this);
			
			components = new List<Component>(1);
		}
		
		public GameObject(string name)
		{
			enabled = true;
			this.name = name;
			
			allObjects.Add(this);
			
			components = new List<Component>(1);
		}
		
		public Component AddComponent( Component newComponent )
		{
			components.Add( newComponent );
			newComponent.Init( this );
			return newComponent;
		}
		
		public T AddComponent<T>( ) where T : Component, new()
		{
			T newComponent = new T();
			components.Add( newComponent );
			newComponent.Init( this );
			return newComponent;
		}
		
		/// <summary>
		/// A component may be in both lists; adding it here twice would make it update twice per
		/// frame.
		/// </summary>
		public void ScheduleComponent(Component comp)
		{
			ScheduleGameObjectUpdates();
			updatingComponents.Add(comp);
		}
		
		void ScheduleGameObjectUpdates()
		{
			if(updatingComponents == null)
			{
				updatingComponents = new List<Component>(1);
				// Priorities 0, 1 and 2 make early, normal and late updates run in that order
				// within a frame.
				Scheduler.Instance.Schedule(this, this.EarlyUpdate, 0.0f, false, 0);
				Scheduler.Instance.Schedule(this, this.Update, 0.0f, false, 1);
				Scheduler.Instance.Schedule(this, this.LateUpdate, 0.0f, false, 2);
			}
		}
		
		public virtual void EarlyUpdate(float t)
		{
			if( !enabled )
				return;

			// Caps the step, so a long frame hitch reaches components as at most
			// TuffPhysics.timeStepLimit seconds.
			t = Math.Min( TuffPhysics.timeStepLimit, t );
			foreach( var comp in updatingComponents)
			{
				if(comp.enabled)
					comp.EarlyUpdate( t );
			}
		}
		
		public override void Update(float t)
		{
			if( !enabled )
				return;

			t = Math.Min( TuffPhysics.timeStepLimit, t );
			foreach( var comp in updatingComponents)
			{
				if(comp.enabled)
					comp.Update( t );
			}
		}
		
		public virtual void LateUpdate(float t)
		{
			if( !enabled )
				return;

			t = Math.Min( TuffPhysics.timeStepLimit, t );
			foreach( var comp in updatingComponents)
			{
				if(comp.enabled)
					comp.LateUpdate( t );
			}
		}
		
		public bool HasComponent<T>()  where T : Component
		{
			foreach( var comp in components )
				if( comp is T)
					return true;
				
			return false;
		}
		
		/// <summary>
		/// Returns the first match in the order components were added, or null if there is none.
		/// </summary>
		public T GetComponent<T>() where T : Component
		{
			foreach( var comp in components )
				if( comp is T)
					return comp as T;
				
			return null;
		}
		
		public List<T> GetAllComponentsOfType<T>() where T : Component
		{
			var list = new List<T>(1);
			foreach( var comp in components )
				if( comp is T)
					list.Add( comp as T );
				
			return list;
		}
		
		/// <summary>
		/// Persistent objects ignore this call entirely, so their components and schedules are left
		/// untouched.
		/// </summary>
		public void Destroy()
		{
			if(!persistent)
				dead = true;
			else
				return;
			
			foreach(var comp in components)
			{
				comp.Destroy();
			}
			
			Scheduler.Instance.UnscheduleAll(this);
		}
		
		public static void KillAllObjects()
		{
			foreach(var obj in GameObject.allObjects)
				obj.Destroy();
		}
		
		public static void CycleTheDead()
		{
			var newList = new List<GameObject>();
			foreach(var obj in GameObject.allObjects)
			{
				if(!obj.dead)
					newList.Add(obj);
			}
			// The registry is replaced rather than edited in place, so code still holding the old
			// list will not see the change.
			GameObject.allObjects = newList;
		}
	}
}
