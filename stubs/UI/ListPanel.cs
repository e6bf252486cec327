// Stand-in for the PlayStation Mobile SDK: the list panel, whose items come from the game's creator and updater and stack by height.
using System;
using System.Collections.Generic;

namespace Sce.PlayStation.HighLevel.UI
{
	public class ListSection
	{
		public string Title { get; set; }
		public int ItemCount { get; set; }

		public ListSection()
		{
		}

		public ListSection(string title, int itemCount)
		{
			Title = title;
			ItemCount = itemCount;
		}
	}

	public class ListSectionCollection : List<ListSection>
	{
	}

	public class ListPanelItem : Panel
	{
		public int Index { get; internal set; }

		protected virtual void OnPressStateChanged(PressStateChangedEventArgs e)
		{
		}

		internal override bool TakesTouches
		{
			get { return Parent is ListPanel; }
		}

		internal override void OnTouch(TouchEventArgs args, bool tapped)
		{
			TouchEventType type = args.TouchEvents[0].Type;
			if (type != TouchEventType.Move)
			{
				OnPressStateChanged(new PressStateChangedEventArgs());
			}
			if (tapped)
			{
				((ListPanel)Parent).Select(this);
			}
		}
	}

	public class ListPanel : Panel
	{
		Func<ListPanelItem> creator;
		Action<ListPanelItem> updater;
		ListSectionCollection sections;
		readonly List<ListPanelItem> items = new List<ListPanelItem>();

		public ScrollBarVisibility ScrollBarVisibility { get; set; }

		public event EventHandler<ListPanelItemSelectChangedEventArgs> SelectItemChanged;

		public ListPanel()
		{
			Clip = true;
		}

		public ListSectionCollection Sections
		{
			get { return sections; }
			set
			{
				sections = value;
				Fill();
			}
		}

		public int AllItemCount
		{
			get { return items.Count; }
		}

		public void SetListItemCreator(Func<ListPanelItem> creator)
		{
			this.creator = creator;
			Fill();
		}

		public void SetListItemUpdater(Action<ListPanelItem> updater)
		{
			this.updater = updater;
			Fill();
		}

		public ListPanelItem GetListItem(int index)
		{
			return items[index];
		}

		internal void Select(ListPanelItem item)
		{
			if (SelectItemChanged != null)
			{
				SelectItemChanged(this, new ListPanelItemSelectChangedEventArgs(item.Index));
			}
		}

		// One item for each item of every section, numbered in order and stacked top down.
		void Fill()
		{
			foreach (ListPanelItem item in items)
			{
				RemoveChild(item);
			}
			items.Clear();
			if (creator == null || sections == null)
			{
				return;
			}
			// This stub builds every item up front, whereas the UI library's list panel creates
			// only the items in view and reuses them as it scrolls.
			float y = 0;
			foreach (ListSection section in sections)
			{
				for (int i = 0; i < section.ItemCount; i++)
				{
					ListPanelItem item = creator();
					item.Index = items.Count;
					if (updater != null)
					{
						updater(item);
					}
					item.PivotType = PivotType.TopLeft;
					item.SetPosition(0, y);
					y += item.Height;
					items.Add(item);
					AddChildLast(item);
				}
			}
		}
	}
}
