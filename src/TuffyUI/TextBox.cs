/*
 * Builds a black, clipped panel that holds one white, word-wrapped, centred label for dialogue
 * text. The constructor lays it out as an 800x120 landscape strip filled by the label and switches
 * the label to the Munro font. MessageLabel exposes that label, so callers set its text directly.
 * InitializeDefaultEffect hides the label and StartDefaultEffect fades it back in, so they are
 * meant to be called in that order.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;
using Tuffy;

namespace TuffyUI
{
	public class TextBox : Panel
	{
		private Label TextLabel;
	
		private LayoutOrientation _currentLayoutOrientation;
		
		private void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}

		private void InitializeWidget(LayoutOrientation orientation)
		{
			// Construct widgets
			this.TextLabel = new Label();
			this.TextLabel.Name = "TextLabel";
			
			// Background
			BackgroundColor = new UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
			// Clipping stops long wrapped text from drawing outside the panel's bounds.
			this.Clip = true;
			
			// Add child widgets
			this.AddChildLast(TextLabel);
			
			TextLabel.TextColor = new UIColor(1.000000f, 1.000000f, 1.000000f, 1.000000f);
			TextLabel.Font = new UIFont(FontAlias.System, 36, FontStyle.Regular);
			// Word breaking wraps whole words, so a line never splits mid-word as character
			// breaking would.
			TextLabel.LineBreak = LineBreak.Word;
			TextLabel.HorizontalAlignment = HorizontalAlignment.Center;
			
			// Update each widget state by orientation
			SetWidgetLayout(orientation);
			UpdateLanguage();
		}
		
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			// Apply widget layout to each widget
			switch (orientation)
			{
			case(LayoutOrientation.Vertical):
				// In portrait the label sits at x 6 and is 188 wide, which leaves 6 px each side:
				// 6 + 188 + 6 = 200.
				this.SetSize(200.000000f, 854.000000f);
				this.Anchors = Anchors.None;
				this.TextLabel.SetPosition(6.000000f, 4.000000f);
				this.TextLabel.SetSize(188.000000f, 36.000000f);
				this.TextLabel.Anchors = Anchors.None;
				this.TextLabel.Visible = true;
				break;
			default:
				this.SetSize(800.000000f, 120.000000f);
				this.Anchors = Anchors.None;
				this.TextLabel.SetPosition(0.000000f, 0.000000f);
				this.TextLabel.SetSize(800.000000f, 120.000000f);
				this.TextLabel.Anchors = Anchors.None;
				this.TextLabel.Visible = true;
				break;
			}
			
			_currentLayoutOrientation = orientation;
		}
		
		public void UpdateLanguage()
		{
			// This is placeholder text, which TalkPopup replaces through MessageLabel.
			this.TextLabel.Text = "You're an interesting dog.";
		}
		
		public void InitializeDefaultEffect()
		{
			switch(_currentLayoutOrientation)
			{
			case(LayoutOrientation.Vertical):
				// Both branches hide the label, so StartDefaultEffect has something to fade in.
				this.TextLabel.Visible = false;
				break;
			default:
				this.TextLabel.Visible = false;
				break;
			}
		}
		
		public void StartDefaultEffect()
		{
			switch(_currentLayoutOrientation)
			{
			case(LayoutOrientation.Vertical):
				FadeInEffect effect__TextLabel_Portrait = new FadeInEffect(){ Widget=this.TextLabel, };
				effect__TextLabel_Portrait.Start();
				break;
			default:
				FadeInEffect effect__TextLabel_Landscape = new FadeInEffect(){ Widget=this.TextLabel, };
				effect__TextLabel_Landscape.Start();
				break;
			}
		}
		
		/// <summary>
		/// The getter returns the panel's own child label, so setting its Text changes what the
		/// panel displays.
		/// </summary>
		public Label MessageLabel
		{
			get
			{
				return this.TextLabel;
			}
			set
			{
				this.TextLabel = value;
			}
		}

		public TextBox()
		{
			InitializeWidget();
			// Runs after InitializeWidget and replaces the 36-pt system font with Munro at 50 pt.
			TextLabel.Font = new UIFont("/Application/assets/fonts/Munro.ttf", 50, FontStyle.Regular);
		}
	}
}
