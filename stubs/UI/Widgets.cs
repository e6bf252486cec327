// Stand-in for the PlayStation Mobile SDK: the widget kinds the game builds, with their touch behaviour; nothing is drawn.
using System;
using System.Collections.Generic;
using Sce.PlayStation.StandIn;

namespace Sce.PlayStation.HighLevel.UI
{
	public class Panel : Widget
	{
		public UIColor BackgroundColor { get; set; }
		public bool Clip { get; set; }

		internal override bool Clips
		{
			get { return Clip; }
		}
	}

	public class Label : Widget
	{
		public string Text { get; set; }
		public UIColor TextColor { get; set; }
		public UIFont Font { get; set; }
		public LineBreak LineBreak { get; set; }
		public HorizontalAlignment HorizontalAlignment { get; set; }
		public VerticalAlignment VerticalAlignment { get; set; }

		// The size a designer-made label starts with.
		public Label()
		{
			SetSize(214, 36);
		}

		internal override string Line
		{
			get { return LineOf("label", Text); }
		}
	}

	public class Button : Widget
	{
		public string Text { get; set; }
		public UIColor TextColor { get; set; }
		public UIFont TextFont { get; set; }
		public ImageAsset IconImage { get; set; }
		public ButtonStyle Style { get; set; }
		public CustomButtonImageSettings CustomImage { get; set; }

		public event EventHandler<TouchEventArgs> ButtonAction;

		// The size a designer-made button starts with.
		public Button()
		{
			SetSize(214, 56);
		}

		internal override bool TakesTouches
		{
			get { return true; }
		}

		internal override void OnTouch(TouchEventArgs args, bool tapped)
		{
			if (tapped && ButtonAction != null)
			{
				ButtonAction(this, args);
			}
		}

		internal override string Line
		{
			get { return LineOf("button", Text); }
		}
	}

	public class ImageBox : Widget
	{
		public ImageAsset Image { get; set; }
		public ImageScaleType ImageScaleType { get; set; }
	}

	public class ProgressBar : Widget
	{
		public float Progress { get; set; }
	}

	// Tapped, it opens the keyboard: the script's pending `text` answer becomes its Text; none pending cancels.
	public class EditableText : Widget
	{
		public string Text { get; set; }
		public string DefaultText { get; set; }

		public EditableText()
		{
			SetSize(214, 56);
		}

		internal override bool TakesTouches
		{
			get { return true; }
		}

		internal override void OnTouch(TouchEventArgs args, bool tapped)
		{
			if (tapped)
			{
				string answer = Device.TakeTextAnswer();
				if (answer != null)
				{
					Text = answer;
				}
			}
		}

		internal override string Line
		{
			get { return LineOf("edit", string.IsNullOrEmpty(Text) ? DefaultText : Text); }
		}
	}

	public class CheckBox : Widget
	{
		public bool Checked { get; set; }
		public CheckBoxStyle Style { get; set; }
		public CustomCheckBoxImageSettings CustomCheckBoxImage { get; set; }

		internal override bool TakesTouches
		{
			get { return true; }
		}

		internal override void OnTouch(TouchEventArgs args, bool tapped)
		{
			if (tapped)
			{
				Checked = !Checked;
			}
		}
	}

	public class Slider : Widget
	{
		float value;

		public float MinValue { get; set; }
		public float MaxValue { get; set; } = 1;
		public float Step { get; set; }

		public float Value
		{
			get { return Math.Max(MinValue, Math.Min(MaxValue, value)); }
			set { this.value = value; }
		}

		public event EventHandler<SliderValueChangeEventArgs> ValueChanging;

		internal override bool TakesTouches
		{
			get { return true; }
		}

		// The value follows the touch's x along the slider's width, on whole steps from MinValue.
		internal override void OnTouch(TouchEventArgs args, bool tapped)
		{
			float share = (args.TouchEvents[0].WorldPosition.X - ScreenLeft) / Width;
			float v = MinValue + Math.Max(0, Math.Min(1, share)) * (MaxValue - MinValue);
			if (Step > 0)
			{
				v = MinValue + (float)Math.Round((v - MinValue) / Step) * Step;
			}
			Value = v;
			if (ValueChanging != null)
			{
				ValueChanging(this, new SliderValueChangeEventArgs());
			}
		}
	}

	// Tapped, it opens its list: the pending `text` answer, a number, is the index picked; none pending cancels.
	public class PopupList : Widget
	{
		public List<string> ListItems { get; private set; } = new List<string>();
		public int SelectedIndex { get; set; }

		public event EventHandler SelectionChanged;

		public PopupList()
		{
			SetSize(214, 56);
		}

		internal override bool TakesTouches
		{
			get { return true; }
		}

		internal override void OnTouch(TouchEventArgs args, bool tapped)
		{
			string answer = tapped ? Device.TakeTextAnswer() : null;
			if (answer == null)
			{
				return;
			}
			SelectedIndex = int.Parse(answer);
			if (SelectionChanged != null)
			{
				SelectionChanged(this, EventArgs.Empty);
			}
		}
	}

	public class Dialog : Widget
	{
		public DialogBackgroundStyle BackgroundStyle { get; set; }
		public ImageAsset CustomBackgroundImage { get; set; }
		public NinePatchMargin CustomBackgroundNinePatchMargin { get; set; }
		public UIColor CustomBackgroundColor { get; set; }
		public Effect ShowEffect { get; set; }
		public Effect HideEffect { get; set; }

		public event EventHandler Showing;
		public event EventHandler Shown;
		public event EventHandler<DialogEventArgs> Hiding;

		/// <summary>
		/// This stub ignores both widgets and never adds them as children, unlike the UI library,
		/// which lays them out inside the dialog.
		/// </summary>
		public Dialog(Widget contentWidget, Widget footerWidget)
		{
		}

		/// <summary>
		/// This stub hides the dialog at once without playing HideEffect, unlike the UI library.
		/// </summary>
		public void Hide()
		{
			if (Hiding != null)
			{
				Hiding(this, new DialogEventArgs());
			}
			Visible = false;
		}
	}
}
