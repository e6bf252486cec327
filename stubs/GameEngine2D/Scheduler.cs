// Stand-in for the PlayStation Mobile SDK: the Scheduler that Director.Update runs once a frame.
using System;
using System.Collections.Generic;

namespace Sce.PlayStation.HighLevel.GameEngine2D
{
	public class Scheduler
	{
		public static Scheduler Instance { get; internal set; } = new Scheduler();

		class Entry
		{
			public Node Target;
			public Action<float> Function;
			public int Priority;
			public bool Removed;
		}

		List<Entry> entries = new List<Entry>();

		/// <summary>
		/// The interval and paused arguments are ignored here, so every entry runs every frame,
		/// unlike GameEngine2D, which honours both.
		/// </summary>
		public void Schedule(Node target, Action<float> function, float interval, bool paused, int priority)
		{
			int at = entries.Count;
			for (int i = entries.Count - 1; i >= 0; i--)
			{
				Entry e = entries[i];
				if (e.Target == target && e.Function == function)
				{
					return;
				}
				if (e.Priority > priority)
				{
					at = i;
				}
			}
			entries.Insert(at, new Entry { Target = target, Function = function, Priority = priority });
		}

		public void Unschedule(Node target, Action<float> function)
		{
			Remove(e => e.Target == target && e.Function == function);
		}

		public void UnscheduleAll(Node target)
		{
			Remove(e => e.Target == target);
		}

		void Remove(Predicate<Entry> match)
		{
			foreach (Entry e in entries)
			{
				if (match(e))
				{
					e.Removed = true;
				}
			}
			entries.RemoveAll(match);
		}

		internal void Update(float dt)
		{
			foreach (Entry e in entries.ToArray())
			{
				if (!e.Removed)
				{
					e.Function(dt);
				}
			}
		}
	}
}
