/*
 * Composes the retry screen: an opaque black full-screen panel, labels for the bone count, an
 * epilogue line, the best score and a "new best" notice, and an icon-only play button.
 * InitializeWidget creates and styles the widgets, hooks the Showing and Shown events, lays the
 * widgets out and fills placeholder text. Before the scene appears, onShowing hides the epilogue,
 * new-best label and play button. Once the scene is shown, onShown brings them back through a
 * fade-in and two slide-ins. The show handlers do the same thing in both orientations. The other
 * half of this partial class supplies the constructor and the methods that write real scores.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;

namespace TuffyUI
{
	public partial class RetryScene : Scene
	{
		private Panel sceneBackgroundPanel;
		private Label CountLabel;
		private Label EpilogueLabel;
		private Label BestLabel;
		private Label NewBestLabel;
		private Button PlayButton;
		/// <summary>
		/// Updated only by SetWidgetLayout and read by onShowing and onShown to pick a branch.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation = LayoutOrientation.Landscape;

		private void InitializeWidget ()
		{
			this.InitializeWidget (LayoutOrientation.Landscape);
		}

		private void InitializeWidget (LayoutOrientation orientation)
		{
			this.sceneBackgroundPanel = new Panel ();
			this.sceneBackgroundPanel.Name = "sceneBackgroundPanel";
			this.CountLabel = new Label ();
			this.CountLabel.Name = "CountLabel";
			this.EpilogueLabel = new Label ();
			this.EpilogueLabel.Name = "EpilogueLabel";
			this.BestLabel = new Label ();
			this.BestLabel.Name = "BestLabel";
			this.NewBestLabel = new Label ();
			this.NewBestLabel.Name = "NewBestLabel";
			this.PlayButton = new Button ();
			this.PlayButton.Name = "PlayButton";
			this.sceneBackgroundPanel.BackgroundColor = new UIColor (0f, 0f, 0f, 1f);
			// The background panel is appended first, ahead of the labels and the button.
			this.RootWidget.AddChildLast (this.sceneBackgroundPanel);
			this.RootWidget.AddChildLast (this.CountLabel);
			this.RootWidget.AddChildLast (this.EpilogueLabel);
			this.RootWidget.AddChildLast (this.BestLabel);
			this.RootWidget.AddChildLast (this.NewBestLabel);
			this.RootWidget.AddChildLast (this.PlayButton);
			// These subscriptions make the scene hide three widgets before display and animate
			// them in afterwards.
			this.Showing += onShowing;
			this.Shown += onShown;
			this.CountLabel.TextColor = new UIColor (1f, 1f, 1f, 1f);
			this.CountLabel.Font = new UIFont (FontAlias.System, 25, FontStyle.Regular);
			// The count label alone breaks lines by character; the other labels break by word.
			this.CountLabel.LineBreak = LineBreak.Character;
			this.CountLabel.HorizontalAlignment = HorizontalAlignment.Center;
			this.EpilogueLabel.TextColor = new UIColor (1f, 1f, 1f, 1f);
			this.EpilogueLabel.Font = new UIFont (FontAlias.System, 25, FontStyle.Regular);
			this.EpilogueLabel.LineBreak = LineBreak.Word;
			this.EpilogueLabel.HorizontalAlignment = HorizontalAlignment.Center;
			this.BestLabel.TextColor = new UIColor (1f, 1f, 1f, 1f);
			this.BestLabel.Font = new UIFont (FontAlias.System, 25, FontStyle.Regular);
			this.BestLabel.LineBreak = LineBreak.Word;
			this.BestLabel.VerticalAlignment = VerticalAlignment.Bottom;
			// An orange tone: full red, green of 146/255, about 0.57, and no blue.
			this.NewBestLabel.TextColor = new UIColor (1f, 146f / 255f, 0f, 1f);
			this.NewBestLabel.Font = new UIFont (FontAlias.System, 25, FontStyle.Regular);
			this.NewBestLabel.LineBreak = LineBreak.Word;
			this.PlayButton.IconImage = new ImageAsset ("/Application/assets/UI/buttonPlay.png");
			// With the custom style and all three background images null, the button shows its
			// icon image.
			this.PlayButton.Style = ButtonStyle.Custom;
			this.PlayButton.CustomImage = new CustomButtonImageSettings {
				BackgroundNormalImage = null,
				BackgroundPressedImage = null,
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin{
					Left = 42,
					Top = 27,
					Right = 42,
					Bottom = 27
				},
			};
			// Layout runs before UpdateLanguage, and both need every widget created above.
			this.SetWidgetLayout (orientation);
			this.UpdateLanguage ();
		}

		/// <summary>
		/// In landscape the count label spans the full 960 width at y 80 with height 100, so the
		/// epilogue starts right below it at y 180. The best label spans y 411 to 519 and the play
		/// button 447 to 519, so their bottom edges line up 25 units above the 544 height. The
		/// background panel is anchored on all four sides.
		/// </summary>
		public void SetWidgetLayout (LayoutOrientation orientation)
		{
			if (orientation == LayoutOrientation.Portrait) {
				this.DesignWidth = 544f;
				this.DesignHeight = 960f;
				this.sceneBackgroundPanel.SetPosition (0f, 0f);
				this.sceneBackgroundPanel.SetSize (544f, 960f);
				this.sceneBackgroundPanel.Anchors = Anchors.Left | Anchors.Top | Anchors.Bottom | Anchors.Right;
				this.sceneBackgroundPanel.Visible = true;
				this.CountLabel.SetPosition(246f, 144f);
				this.CountLabel.SetSize (214f, 36f);
				this.CountLabel.Anchors = Anchors.None;
				this.CountLabel.Visible = true;
				this.EpilogueLabel.SetPosition (0f, 180f);
				this.EpilogueLabel.SetSize (214f, 36f);
				this.EpilogueLabel.Anchors = Anchors.None;
				this.EpilogueLabel.Visible = true;
				this.BestLabel.SetPosition (20f, 484f);
				this.BestLabel.SetSize (214f, 36f);
				this.BestLabel.Anchors = Anchors.None;
				this.BestLabel.Visible = true;
				this.NewBestLabel.SetPosition (0f, 375f);
				this.NewBestLabel.SetSize (214f, 36f);
                this.NewBestLabel.Anchors = Anchors.None;
				this.NewBestLabel.Visible = true;
				this.PlayButton.SetPosition (560f, 424f);
				this.PlayButton.SetSize (214f, 56f);
				this.PlayButton.Anchors = Anchors.None;
				this.PlayButton.Visible = true;
			} else {
				this.DesignWidth = 960f;
				this.DesignHeight = 544f;
				this.sceneBackgroundPanel.SetPosition (0f, 0f);
				this.sceneBackgroundPanel.SetSize (960f, 544f);
				this.sceneBackgroundPanel.Anchors = Anchors.Left | Anchors.Top | Anchors.Bottom | Anchors.Right;
				this.sceneBackgroundPanel.Visible = true;
				this.CountLabel.SetPosition(0f, 80f);
				this.CountLabel.SetSize (960f, 100f);
				this.CountLabel.Anchors = Anchors.None;
				this.CountLabel.Visible = true;
				this.EpilogueLabel.SetPosition (0f, 180f);
				this.EpilogueLabel.SetSize (960f, 100f);
				this.EpilogueLabel.Anchors = Anchors.None;
				this.EpilogueLabel.Visible = true;
				this.BestLabel.SetPosition (20f, 411f);
				this.BestLabel.SetSize (380f, 108f);
				this.BestLabel.Anchors = Anchors.None;
				this.BestLabel.Visible = true;
				this.NewBestLabel.SetPosition (20f, 400f);
				this.NewBestLabel.SetSize (214f, 51f);
                this.NewBestLabel.Anchors = Anchors.None;
				this.NewBestLabel.Visible = true;
				this.PlayButton.SetPosition (848f, 447f);
				this.PlayButton.SetSize (72f, 72f);
				this.PlayButton.Anchors = Anchors.None;
				this.PlayButton.Visible = true;
			}
			_currentLayoutOrientation = orientation;
		}

		/// <summary>
		/// Writes placeholder text only. SetScore and SetTopScore later replace the count and best
		/// text with real values.
		/// </summary>
		public void UpdateLanguage ()
		{
			this.Title = "RetryScene";
			this.CountLabel.Text = "Tuffy collected XX bones . . .";
			this.EpilogueLabel.Text = ". . . no one saw Tuffy ever again.";
			this.BestLabel.Text = "Best: XXX";
		}

		/// <summary>
		/// Hides the three animated widgets before the scene is drawn, so they are not seen until
		/// the effects in onShown bring them in.
		/// </summary>
		private void onShowing (object sender, EventArgs e)
		{
			if (this._currentLayoutOrientation == LayoutOrientation.Portrait) {
				this.EpilogueLabel.Visible = false;
				this.NewBestLabel.Visible = false;
				this.PlayButton.Visible = false;
			} else {
				this.EpilogueLabel.Visible = false;
				this.NewBestLabel.Visible = false;
				this.PlayButton.Visible = false;
			}
		}

		/// <summary>
		/// A new effect object is built on every show, so each display of the scene replays the
		/// whole entrance.
		/// </summary>
		private void onShown (object sender, EventArgs e)
		{
			// Start animation effects in turn.

			if (this._currentLayoutOrientation == LayoutOrientation.Portrait) {
				var EpilogueLabelFadeInEffect = new FadeInEffect{
					Widget = this.EpilogueLabel
				};
				EpilogueLabelFadeInEffect.Start();
				// The new-best label slides in moving right, while the play button below slides in
				// moving up.
				var NewBestLabelSlideInEffect = new SlideInEffect{
					Widget = this.NewBestLabel,
					MoveDirection = FourWayDirection.Right
				};
				NewBestLabelSlideInEffect.Start();
				var PlayButtonSlideInEffect = new SlideInEffect{
					Widget = this.PlayButton,
					MoveDirection = FourWayDirection.Up
				};
				PlayButtonSlideInEffect.Start();
			} else {
				var EpilogueLabelFadeInEffect = new FadeInEffect{
					Widget = this.EpilogueLabel
				};
				EpilogueLabelFadeInEffect.Start();
				var NewBestLabelSlideInEffect = new SlideInEffect{
					Widget = this.NewBestLabel,
					MoveDirection = FourWayDirection.Right
				};
				NewBestLabelSlideInEffect.Start();
				var PlayButtonSlideInEffect = new SlideInEffect{
					Widget = this.PlayButton,
					MoveDirection = FourWayDirection.Up
				};
				PlayButtonSlideInEffect.Start();
			}
		}
	}
}
