/*
 * Builds a pause-style statistics overlay for the Tuffy game: a translucent panel with rows of
 * labels and bone images showing most bones, fastest clears, total time, deaths and bones
 * collected, plus music, sound and play buttons on the right. The constructor runs
 * InitializeWidget, which creates the widgets, adds them to the root, styles them, lays them out
 * with SetWidgetLayout and fills placeholder text with UpdateLanguage. The constructor then wires
 * the button handlers, loads the on/off icons, syncs the icons with the current mute state and
 * switches every label to the Munro font. Callers fill in real numbers through the write-only
 * string properties; the button handlers toggle global audio state or unpause the level.
 */
using System;
using Sce.PlayStation.HighLevel.UI;




namespace TuffyUI
{
	/// <summary>
	/// A Scene whose widgets are all children of its RootWidget; every widget field is assigned
	/// once in InitializeWidget and is never replaced afterwards.
	/// </summary>
	public class StatsScene : Scene
	{
		private Panel sceneBackgroundPanel;
		private ImageBox BoneImage1;
		private Label MostBonesLabel;
		private Label MostBonesValueLabel;
		private ImageBox StarImage;
		private Label FastestLabel;
		private Label FastestValueLabel;
		private ImageBox BoneImage2;
		private Label RightParenthesesLabel;
		private Label FastestAllBonesLabel;
		private ImageBox BoneImage3;
		private Label FastestAllBonesValueLabel;
		private Label TotalTimeLabel;
		private Label TotalDeathsLabel;
		private Label TotalBonesLabel;
		private ImageBox BoneImage4;
		private Label TotalBonesValueLabel;
		private Button MusicButton;
		private Button SfxButton;
		private Button PlayButton;
		/// <summary>
		/// Recorded at the end of SetWidgetLayout so onShowing and onShown can branch on the
		/// orientation last applied.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;
		/// <summary>
		/// The four icon assets are loaded once in the constructor and swapped onto MusicButton and
		/// SfxButton by RefreshMusicIcon and RefreshSfxIcon; they must exist before either refresh
		/// runs, or a null icon would be assigned.
		/// </summary>
		private ImageAsset musicOn;
		private ImageAsset musicOff;
		private ImageAsset sfxOn;
		private ImageAsset sfxOff;

		/// <summary>
		/// Initialize widgets
		/// </summary>
		private void InitializeWidget ()
		{
			// The parameterless form always starts in landscape; switching to portrait needs a
			// later call to SetWidgetLayout.
			InitializeWidget (LayoutOrientation.Horizontal);
		}

		private void InitializeWidget (LayoutOrientation orientation)
		{
			// Create all widgets
			this.sceneBackgroundPanel = new Panel ();
			this.sceneBackgroundPanel.Name = "sceneBackgroundPanel";
			this.BoneImage1 = new ImageBox ();
			this.BoneImage1.Name = "BoneImage1";
			this.MostBonesLabel = new Label ();
			this.MostBonesLabel.Name = "MostBonesLabel";
			this.MostBonesValueLabel = new Label ();
			this.MostBonesValueLabel.Name = "MostBonesValueLabel";
			this.StarImage = new ImageBox ();
			this.StarImage.Name = "StarImage";
			this.FastestLabel = new Label ();
			this.FastestLabel.Name = "FastestLabel";
			this.FastestValueLabel = new Label ();
			this.FastestValueLabel.Name = "FastestValueLabel";
			this.BoneImage2 = new ImageBox ();
			this.BoneImage2.Name = "BoneImage2";
			this.RightParenthesesLabel = new Label ();
			this.RightParenthesesLabel.Name = "RightParenthesesLabel";
			this.FastestAllBonesLabel = new Label ();
			this.FastestAllBonesLabel.Name = "FastestAllBonesLabel";
			this.BoneImage3 = new ImageBox ();
			this.BoneImage3.Name = "BoneImage3";
			this.FastestAllBonesValueLabel = new Label ();
			this.FastestAllBonesValueLabel.Name = "FastestAllBonesValueLabel";
			this.TotalTimeLabel = new Label ();
			this.TotalTimeLabel.Name = "TotalTimeLabel";
			this.TotalDeathsLabel = new Label ();
			this.TotalDeathsLabel.Name = "TotalDeathsLabel";
			this.TotalBonesLabel = new Label ();
			this.TotalBonesLabel.Name = "TotalBonesLabel";
			this.BoneImage4 = new ImageBox ();
			this.BoneImage4.Name = "BoneImage4";
			this.TotalBonesValueLabel = new Label ();
			this.TotalBonesValueLabel.Name = "TotalBonesValueLabel";
			this.MusicButton = new Button ();
			this.MusicButton.Name = "MusicButton";
			this.SfxButton = new Button ();
			this.SfxButton.Name = "SfxButton";
			this.PlayButton = new Button ();
			this.PlayButton.Name = "PlayButton";

			// Set properties

			sceneBackgroundPanel.BackgroundColor = new UIColor (1.0f, 1.0f, 1.0f, 0.8f);
			
			//add shit cause I can't be bothered fixing auto-code generation right now
			RootWidget.AddChildLast (this.sceneBackgroundPanel);
			// The panel was appended first, so it sits beneath every widget added after it;
			// keeping it first keeps it behind the text and icons.
			RootWidget.AddChildLast (this.BoneImage1);
			RootWidget.AddChildLast (this.MostBonesLabel);
			RootWidget.AddChildLast (this.MostBonesValueLabel);
			RootWidget.AddChildLast (this.StarImage);
			RootWidget.AddChildLast (this.FastestLabel);
			RootWidget.AddChildLast (this.FastestValueLabel);
			RootWidget.AddChildLast (this.BoneImage2);
			RootWidget.AddChildLast (this.RightParenthesesLabel);
			RootWidget.AddChildLast (this.FastestAllBonesLabel);
			RootWidget.AddChildLast (this.BoneImage3);
			RootWidget.AddChildLast (this.FastestAllBonesValueLabel);
			RootWidget.AddChildLast (this.TotalTimeLabel);
			RootWidget.AddChildLast (this.TotalDeathsLabel);
			RootWidget.AddChildLast (this.TotalBonesLabel);
			RootWidget.AddChildLast (this.BoneImage4);
			RootWidget.AddChildLast (this.TotalBonesValueLabel);
			RootWidget.AddChildLast (this.MusicButton);
			RootWidget.AddChildLast (this.SfxButton);
			RootWidget.AddChildLast (this.PlayButton);

			// Four separate ImageBoxes load the same bone.png, one per row that shows a bone icon.
			BoneImage1.Image = new ImageAsset("/Application/assets/UI/bone.png");
			BoneImage1.ImageScaleType = ImageScaleType.Stretch;
			// The system font at size 25 set here for every label is temporary: the constructor
			// replaces it with Munro at size 30 once InitializeWidget returns.
			MostBonesLabel.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
			MostBonesLabel.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			MostBonesLabel.LineBreak = LineBreak.Character;
			MostBonesValueLabel.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
			MostBonesValueLabel.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			MostBonesValueLabel.LineBreak = LineBreak.Character;
			StarImage.Image = new ImageAsset("/Application/assets/UI/star.png");
			StarImage.ImageScaleType = ImageScaleType.Stretch;
			FastestLabel.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
			FastestLabel.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			// Word breaking, unlike the Character breaking on the other labels, wraps this longer
			// caption between words rather than mid-word.
			FastestLabel.LineBreak = LineBreak.Word;
			FastestValueLabel.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
			FastestValueLabel.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			FastestValueLabel.LineBreak = LineBreak.Character;
			// Right alignment pushes the value text against BoneImage2, which starts where this
			// label ends in the landscape layout.
			FastestValueLabel.HorizontalAlignment = HorizontalAlignment.Right;
			BoneImage2.Image = new ImageAsset("/Application/assets/UI/bone.png");
			BoneImage2.ImageScaleType = ImageScaleType.Stretch;
			RightParenthesesLabel.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
			RightParenthesesLabel.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			RightParenthesesLabel.LineBreak = LineBreak.Character;
			FastestAllBonesLabel.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
			FastestAllBonesLabel.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			FastestAllBonesLabel.LineBreak = LineBreak.Word;
			BoneImage3.Image = new ImageAsset("/Application/assets/UI/bone.png");
			BoneImage3.ImageScaleType = ImageScaleType.Stretch;
			FastestAllBonesValueLabel.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
			FastestAllBonesValueLabel.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			FastestAllBonesValueLabel.LineBreak = LineBreak.Character;
			TotalTimeLabel.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
			TotalTimeLabel.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			TotalTimeLabel.LineBreak = LineBreak.Character;
			TotalDeathsLabel.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
			TotalDeathsLabel.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			TotalDeathsLabel.LineBreak = LineBreak.Character;
			TotalBonesLabel.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
			TotalBonesLabel.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			TotalBonesLabel.LineBreak = LineBreak.Character;
			BoneImage4.Image = new ImageAsset("/Application/assets/UI/bone.png");
			BoneImage4.ImageScaleType = ImageScaleType.Stretch;
			TotalBonesValueLabel.TextColor = new UIColor(0.0f, 0.0f, 0.0f, 1.0f);
			TotalBonesValueLabel.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			TotalBonesValueLabel.LineBreak = LineBreak.Character;
			// This starting icon is replaced in the constructor by RefreshMusicIcon, which picks
			// on or off from MusicSystem's mute state.
			MusicButton.IconImage = new ImageAsset ("/Application/assets/UI/buttonMusicOn.png");
			MusicButton.Style = ButtonStyle.Custom;
			// All background images are null, so the IconImage alone gives the button its look;
			// the same settings are repeated for SfxButton and PlayButton.
			MusicButton.CustomImage = new CustomButtonImageSettings {
				BackgroundNormalImage = null,
				BackgroundPressedImage = null,
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin (42, 27, 42, 27)
			};
			SfxButton.IconImage = new ImageAsset ("/Application/assets/UI/buttonSoundOn.png");
			SfxButton.Style = ButtonStyle.Custom;
			SfxButton.CustomImage = new CustomButtonImageSettings {
				BackgroundNormalImage = null,
				BackgroundPressedImage = null,
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin (42, 27, 42, 27)
			};
			PlayButton.IconImage = new ImageAsset ("/Application/assets/UI/buttonPlay.png");
			PlayButton.Style = ButtonStyle.Custom;
			PlayButton.CustomImage = new CustomButtonImageSettings {
				BackgroundNormalImage = null,
				BackgroundPressedImage = null,
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin (42, 27, 42, 27)
			};

			// Layout must follow widget creation because SetWidgetLayout dereferences every widget
			// field; UpdateLanguage then puts placeholder text in the labels.
			SetWidgetLayout (orientation);
			UpdateLanguage ();
		}

		/// <summary>
		/// Set widget layout
		/// </summary>
		public void SetWidgetLayout (LayoutOrientation orientation)
		{
			// Only Vertical gets the portrait layout; any other orientation value falls through to
			// the landscape default.
			switch (orientation) {
			case LayoutOrientation.Vertical:
				// Portrait design space is 480 wide by 854 tall; every widget below uses an
				// absolute position and size in that space.
				this.DesignWidth = 480f;
				this.DesignHeight = 854f;
				this.sceneBackgroundPanel.SetPosition (0f, 0f);
				this.sceneBackgroundPanel.SetSize (480f, 854f);
				// The background is anchored to all four edges so it stretches with the scene,
				// while every other widget uses Anchors.None and keeps its fixed size and
				// position.
				this.sceneBackgroundPanel.Anchors = Anchors.Top | Anchors.Bottom | Anchors.Left | Anchors.Right;
				this.sceneBackgroundPanel.Visible = true;
				this.BoneImage1.SetPosition (268f, 80f);
				this.BoneImage1.SetSize (200f, 200f);
				this.BoneImage1.Anchors = Anchors.None;
				this.BoneImage1.Visible = true;
				this.MostBonesLabel.SetPosition (26f, 104f);
				this.MostBonesLabel.SetSize (214f, 36f);
				this.MostBonesLabel.Anchors = Anchors.None;
				this.MostBonesLabel.Visible = true;
				this.MostBonesValueLabel.SetPosition (239f, 60f);
				this.MostBonesValueLabel.SetSize (214f, 36f);
				this.MostBonesValueLabel.Anchors = Anchors.None;
				this.MostBonesValueLabel.Visible = true;
				this.StarImage.SetPosition (386f, 80f);
				this.StarImage.SetSize (200f, 200f);
				this.StarImage.Anchors = Anchors.None;
				this.StarImage.Visible = true;
				this.FastestLabel.SetPosition (60f, 191f);
				this.FastestLabel.SetSize (214f, 36f);
				this.FastestLabel.Anchors = Anchors.None;
				this.FastestLabel.Visible = true;
				this.FastestValueLabel.SetPosition (320f, 191f);
				this.FastestValueLabel.SetSize (214f, 36f);
				this.FastestValueLabel.Anchors = Anchors.None;
				this.FastestValueLabel.Visible = true;
				this.BoneImage2.SetPosition (268f, 80f);
				this.BoneImage2.SetSize (200f, 200f);
				this.BoneImage2.Anchors = Anchors.None;
				this.BoneImage2.Visible = true;
				this.RightParenthesesLabel.SetPosition (614f, 191f);
				this.RightParenthesesLabel.SetSize (214f, 36f);
				this.RightParenthesesLabel.Anchors = Anchors.None;
				this.RightParenthesesLabel.Visible = true;
				this.FastestAllBonesLabel.SetPosition (48f, 240f);
				this.FastestAllBonesLabel.SetSize (214f, 36f);
				this.FastestAllBonesLabel.Anchors = Anchors.None;
				this.FastestAllBonesLabel.Visible = true;
				this.BoneImage3.SetPosition (268f, 80f);
				this.BoneImage3.SetSize (200f, 200f);
				this.BoneImage3.Anchors = Anchors.None;
				this.BoneImage3.Visible = true;
				this.FastestAllBonesValueLabel.SetPosition (428f, 240f);
				this.FastestAllBonesValueLabel.SetSize (214f, 36f);
				this.FastestAllBonesValueLabel.Anchors = Anchors.None;
				this.FastestAllBonesValueLabel.Visible = true;
				this.TotalTimeLabel.SetPosition (20f, 320f);
				this.TotalTimeLabel.SetSize (214f, 36f);
				this.TotalTimeLabel.Anchors = Anchors.None;
				this.TotalTimeLabel.Visible = true;
				this.TotalDeathsLabel.SetPosition (20f, 340f);
				this.TotalDeathsLabel.SetSize (214f, 36f);
				this.TotalDeathsLabel.Anchors = Anchors.None;
				this.TotalDeathsLabel.Visible = true;
				this.TotalBonesLabel.SetPosition (8f, 407f);
				this.TotalBonesLabel.SetSize (214f, 36f);
				this.TotalBonesLabel.Anchors = Anchors.None;
				this.TotalBonesLabel.Visible = true;
				this.BoneImage4.SetPosition (268f, 80f);
				this.BoneImage4.SetSize (200f, 200f);
				this.BoneImage4.Anchors = Anchors.None;
				this.BoneImage4.Visible = true;
				this.TotalBonesValueLabel.SetPosition (180f, 400f);
				this.TotalBonesValueLabel.SetSize (214f, 36f);
				this.TotalBonesValueLabel.Anchors = Anchors.None;
				this.TotalBonesValueLabel.Visible = true;
				this.MusicButton.SetPosition (640f, 65f);
				this.MusicButton.SetSize (214f, 56f);
				this.MusicButton.Anchors = Anchors.None;
				this.MusicButton.Visible = true;
				this.SfxButton.SetPosition (646f, 211f);
				this.SfxButton.SetSize (214f, 56f);
				this.SfxButton.Anchors = Anchors.None;
				this.SfxButton.Visible = true;
				this.PlayButton.SetPosition (640f, 360f);
				this.PlayButton.SetSize (214f, 56f);
				this.PlayButton.Anchors = Anchors.None;
				this.PlayButton.Visible = true;
				break;
			default:
				// Landscape design space is 854 by 480, laid out as six rows 80 pixels tall at y =
				// 0, 80, 160, 240, 320 and 400; the last row ends at 400 + 80 = 480, the bottom
				// edge.
				this.DesignWidth = 854f;
				this.DesignHeight = 480f;
				this.sceneBackgroundPanel.SetPosition (0f, 0f);
				this.sceneBackgroundPanel.SetSize (854f, 480f);
				this.sceneBackgroundPanel.Anchors = Anchors.Top | Anchors.Bottom | Anchors.Left | Anchors.Right;
				this.sceneBackgroundPanel.Visible = true;
				// Top row reads left to right: caption at x 20, bone at 72, value at 152 (72 + 80,
				// right after the bone), star at 217 (152 + 65, right after the value).
				this.BoneImage1.SetPosition (72f, 0f);
				this.BoneImage1.SetSize (80f, 80f);
				this.BoneImage1.Anchors = Anchors.None;
				this.BoneImage1.Visible = true;
				this.MostBonesLabel.SetPosition (20f, 0f);
				this.MostBonesLabel.SetSize (80f, 80f);
				this.MostBonesLabel.Anchors = Anchors.None;
				this.MostBonesLabel.Visible = true;
				this.MostBonesValueLabel.SetPosition (152f, 0f);
				this.MostBonesValueLabel.SetSize (65f, 80f);
				this.MostBonesValueLabel.Anchors = Anchors.None;
				this.MostBonesValueLabel.Visible = true;
				// The 50 by 50 star is offset 15 pixels down so it sits centered in the 80-pixel
				// row: 15 + 50 + 15 = 80.
				this.StarImage.SetPosition (217f, 15f);
				this.StarImage.SetSize (50f, 50f);
				this.StarImage.Anchors = Anchors.None;
				this.StarImage.Visible = true;
				// Second row chains edge to edge: caption 20 + 208 = 228 where the value starts,
				// 228 + 120 = 348 where BoneImage2 starts, 348 + 80 = 428 where the closing
				// parenthesis label starts, forming "time (count [bone])".
				this.FastestLabel.SetPosition (20f, 80f);
				this.FastestLabel.SetSize (208f, 80f);
				this.FastestLabel.Anchors = Anchors.None;
				this.FastestLabel.Visible = true;
				this.FastestValueLabel.SetPosition (228f, 80f);
				this.FastestValueLabel.SetSize (120f, 80f);
				this.FastestValueLabel.Anchors = Anchors.None;
				this.FastestValueLabel.Visible = true;
				this.BoneImage2.SetPosition (348f, 80f);
				this.BoneImage2.SetSize (80f, 80f);
				this.BoneImage2.Anchors = Anchors.None;
				this.BoneImage2.Visible = true;
				this.RightParenthesesLabel.SetPosition (428f, 80f);
				this.RightParenthesesLabel.SetSize (78f, 80f);
				this.RightParenthesesLabel.Anchors = Anchors.None;
				this.RightParenthesesLabel.Visible = true;
				// Third row chains the same way: caption 20 + 300 = 320 for BoneImage3, then 320 +
				// 80 = 400 for the value label.
				this.FastestAllBonesLabel.SetPosition (20f, 160f);
				this.FastestAllBonesLabel.SetSize (300f, 80f);
				this.FastestAllBonesLabel.Anchors = Anchors.None;
				this.FastestAllBonesLabel.Visible = true;
				this.BoneImage3.SetPosition (320f, 160f);
				this.BoneImage3.SetSize (80f, 80f);
				this.BoneImage3.Anchors = Anchors.None;
				this.BoneImage3.Visible = true;
				this.FastestAllBonesValueLabel.SetPosition (400f, 160f);
				this.FastestAllBonesValueLabel.SetSize (272f, 80f);
				this.FastestAllBonesValueLabel.Anchors = Anchors.None;
				this.FastestAllBonesValueLabel.Visible = true;
				// Total time and total deaths each take a full row with a single label, since
				// their setters replace the whole line of text.
				this.TotalTimeLabel.SetPosition (20f, 240f);
				this.TotalTimeLabel.SetSize (486f, 80f);
				this.TotalTimeLabel.Anchors = Anchors.None;
				this.TotalTimeLabel.Visible = true;
				this.TotalDeathsLabel.SetPosition (20f, 320f);
				this.TotalDeathsLabel.SetSize (214f, 80f);
				this.TotalDeathsLabel.Anchors = Anchors.None;
				this.TotalDeathsLabel.Visible = true;
				this.TotalBonesLabel.SetPosition (20f, 400f);
				this.TotalBonesLabel.SetSize (100f, 80f);
				this.TotalBonesLabel.Anchors = Anchors.None;
				this.TotalBonesLabel.Visible = true;
				// The bottom-row value label starts at 159, which is 79 + 80, directly after
				// BoneImage4.
				this.BoneImage4.SetPosition (79f, 400f);
				this.BoneImage4.SetSize (80f, 80f);
				this.BoneImage4.Anchors = Anchors.None;
				this.BoneImage4.Visible = true;
				this.TotalBonesValueLabel.SetPosition (159f, 400f);
				this.TotalBonesValueLabel.SetSize (269f, 80f);
				this.TotalBonesValueLabel.Anchors = Anchors.None;
				this.TotalBonesValueLabel.Visible = true;
				// The three 72 by 72 buttons share x 740, a column ending at 812 inside the
				// 854-pixel width; music and sound sit near the top and play near the bottom.
				this.MusicButton.SetPosition (740f, 40f);
				this.MusicButton.SetSize (72f, 72f);
				this.MusicButton.Anchors = Anchors.None;
				this.MusicButton.Visible = true;
				this.SfxButton.SetPosition (740f, 139f);
				this.SfxButton.SetSize (72f, 72f);
				this.SfxButton.Anchors = Anchors.None;
				this.SfxButton.Visible = true;
				this.PlayButton.SetPosition (740f, 366f);
				this.PlayButton.SetSize (72f, 72f);
				this.PlayButton.Anchors = Anchors.None;
				this.PlayButton.Visible = true;
				break;
			}
			// Stored after either branch so later handlers see the orientation just applied.
			_currentLayoutOrientation = orientation;
		
		}

		/// <summary>
		/// Update language
		/// </summary>
		public void UpdateLanguage ()
		{
			// Every text set here is placeholder text, so calling UpdateLanguage after the stats
			// properties have been set overwrites the real values with these placeholders again.
			this.Title = "StatsScene";
			this.MostBonesLabel.Text = "Most";
			// The value labels carry their own leading ": " after the bone icon; callers of the
			// setters need to include that prefix themselves to keep the same look.
			this.MostBonesValueLabel.Text = ": 101";
			this.FastestLabel.Text = "Fastest clear time:";
			// The opening parenthesis lives in this value text and the closing one in
			// RightParenthesesLabel, with BoneImage2 drawn between them.
			this.FastestValueLabel.Text = "mm:ss (xx ";
			this.RightParenthesesLabel.Text = ")";
			this.FastestAllBonesLabel.Text = "Fastest clear time with all";
			this.FastestAllBonesValueLabel.Text = ": mm:ss";
			// The caption and value share this one label, so the TotalTime setter must supply the
			// caption too; the same holds for TotalDeathsLabel.
			this.TotalTimeLabel.Text = "Total time spent playing: hhh:mm:ss";
			this.TotalDeathsLabel.Text = "Tuffy # xxxx";
			this.TotalBonesLabel.Text = "Total";
			this.TotalBonesValueLabel.Text = " collected: xxxx";
		}

		private void onShowing (object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation) {
			case LayoutOrientation.Vertical:
				break;
			default:
					break;
			}
		}

		private void onShown (object sender, EventArgs e)
		{
			switch (_currentLayoutOrientation) {
			case LayoutOrientation.Vertical:
				break;
			default:
					break;
			}
		}

		/// <summary>
		/// Write-only; the string goes straight into the label beside BoneImage1, replacing the ":
		/// 101" placeholder.
		/// </summary>
		public string MostBones {
			set { this.MostBonesValueLabel.Text = value; }
		}

		/// <summary>
		/// Exposes the star ImageBox itself so callers can change it directly, for example its
		/// visibility or image.
		/// </summary>
		public ImageBox Star {
			get { return this.StarImage; }
		}

		/// <summary>
		/// Replaces the whole "mm:ss (xx " placeholder, so the value should end with the opening
		/// parenthesis and count that come before BoneImage2 and the ")" label.
		/// </summary>
		public string FastestClear {
			set { this.FastestValueLabel.Text = value; }
		}

		public string FastestAllBonesClear {
			set { this.FastestAllBonesValueLabel.Text = value; }
		}

		/// <summary>
		/// Overwrites the entire label, caption included, since no separate caption widget exists
		/// for this row.
		/// </summary>
		public string TotalTime {
			set { this.TotalTimeLabel.Text = value; }
		}

		public string TotalDeaths {
			set { this.TotalDeathsLabel.Text = value; }
		}

		/// <summary>
		/// Sets only the text after BoneImage4; the "Total" caption in TotalBonesLabel stays as it
		/// is.
		/// </summary>
		public string TotalBones {
			set { this.TotalBonesValueLabel.Text = value; }
		}


		/// <summary>
		/// Order matters: widgets must exist before handlers are attached and before the Refresh
		/// calls touch MusicButton and SfxButton.
		/// </summary>
		public StatsScene ()
		{
			this.InitializeWidget ();
			MusicButton.ButtonAction += MusicButtonAction;
			SfxButton.ButtonAction += SfxButtonAction;
			PlayButton.ButtonAction += PlayButtonAction;
			//UI init
			musicOn = new ImageAsset ("/Application/assets/UI/buttonMusicOn.png");
			musicOff = new ImageAsset ("/Application/assets/UI/buttonMusicOff.png");
			sfxOn = new ImageAsset ("/Application/assets/UI/buttonSoundOn.png");
			sfxOff = new ImageAsset ("/Application/assets/UI/buttonSoundOff.png");
			// Syncs the icons with the audio state as it is when the scene is built, so a muted
			// game shows the off icons straight away.
			RefreshMusicIcon ();
			RefreshSfxIcon ();
			// Every label except none of the buttons gets this font; it overrides the system font
			// set in InitializeWidget, so any font change must be made here, not there.
			string fontFile = "/Application/assets/fonts/Munro.ttf";
			int fontSize = 30;
			MostBonesLabel.Font = new UIFont(fontFile, fontSize, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			MostBonesValueLabel.Font = new UIFont(fontFile, fontSize, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			FastestLabel.Font = new UIFont(fontFile, fontSize, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			FastestValueLabel.Font = new UIFont(fontFile, fontSize, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			RightParenthesesLabel.Font = new UIFont(fontFile, fontSize, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			FastestAllBonesLabel.Font = new UIFont(fontFile, fontSize, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			FastestAllBonesValueLabel.Font = new UIFont(fontFile, fontSize, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			TotalTimeLabel.Font = new UIFont(fontFile, fontSize, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			TotalDeathsLabel.Font = new UIFont(fontFile, fontSize, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			TotalBonesLabel.Font = new UIFont(fontFile, fontSize, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			TotalBonesValueLabel.Font = new UIFont(fontFile, fontSize, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
		}
		
		/// <summary>
		/// Toggles first and refreshes last, so RefreshMusicIcon reads the new mute state; a sound
		/// effect plays in between as touch feedback.
		/// </summary>
		private void MusicButtonAction (object sender, Sce.PlayStation.HighLevel.UI.TouchEventArgs e)
		{
			Tuffy.MusicSystem.Instance.ToggleMusic ();
			Tuffy.AudioManager.PlaySound ("squashedenemy.wav");
			RefreshMusicIcon ();
		}

		/// <summary>
		/// Same order as the music handler: toggle the sound setting, play feedback through
		/// AudioManager, then update the icon from the new state.
		/// </summary>
		private void SfxButtonAction (object sender, Sce.PlayStation.HighLevel.UI.TouchEventArgs e)
		{
			Tuffy.AudioManager.ToggleSound ();
			Tuffy.AudioManager.PlaySound ("squashedenemy.wav");
			RefreshSfxIcon ();
		}
		/// <summary>
		/// Asks the level singleton to unpause; this handler does nothing to hide or remove the
		/// scene itself.
		/// </summary>
		private void PlayButtonAction (object sender, Sce.PlayStation.HighLevel.UI.TouchEventArgs e)
		{
			Tuffy.TuffLevel.Instance.UnpauseGame ();
		}
		/// <summary>
		/// Muted shows musicOff, otherwise musicOn; the icon follows MusicSystem's state and holds
		/// no state of its own.
		/// </summary>
		private void RefreshMusicIcon ()
		{
			if (Tuffy.MusicSystem.Instance.IsMuted ())
				MusicButton.IconImage = musicOff;
			else
				MusicButton.IconImage = musicOn;
		}
		/// <summary>
		/// Mirrors RefreshMusicIcon for sound effects, reading AudioManager's mute state instead of
		/// MusicSystem's.
		/// </summary>
		private void RefreshSfxIcon ()
		{
			if (Tuffy.AudioManager.IsMuted ())
				SfxButton.IconImage = sfxOff;
			else
				SfxButton.IconImage = sfxOn;
		}

	}
}
