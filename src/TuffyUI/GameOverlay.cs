/*
 * Builds the in-game heads-up scene: a half-transparent pause image at the top left, and a bone
 * icon beside a bone-count label at the top right. The constructor runs InitializeWidget, which
 * creates the three widgets, adds them to RootWidget, assigns images and a default font, positions
 * them with SetWidgetLayout and then sets starting text through UpdateLanguage. After that the
 * constructor replaces the label font and the pause image's opacity. Callers update the count
 * through Bones and can move the label and icon vertically through BonesY and BoneImageY.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.UI;

namespace TuffyUI
{
	public class GameOverlay : Scene
	{
		private ImageBox PauseImage;
		private Label BonesLabel;
		private ImageBox BoneImage;
		/// <summary>
		/// Holds the orientation most recently applied by SetWidgetLayout, so later code can branch
		/// on it.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation = LayoutOrientation.Landscape;

		private void InitializeWidget ()
		{
			this.InitializeWidget(LayoutOrientation.Landscape);
		}

		private void InitializeWidget (LayoutOrientation orientation)
		{
			this.PauseImage = new ImageBox ();
			this.PauseImage.Name = "PauseImage";
			this.BonesLabel = new Label ();
			this.BonesLabel.Name = "BonesLabel";
			this.BoneImage = new ImageBox ();
			this.BoneImage.Name = "BoneImage";
			// AddChildLast appends each widget after the previous one, which fixes the order of
			// RootWidget's children.
			this.RootWidget.AddChildLast (this.PauseImage);
			this.RootWidget.AddChildLast (this.BonesLabel);
			this.RootWidget.AddChildLast (this.BoneImage);
			this.PauseImage.Image = new ImageAsset ("/Application/assets/UI/buttonPause.png");
			this.PauseImage.ImageScaleType = ImageScaleType.Stretch;
			this.BonesLabel.TextColor = new UIColor (1f, 1f, 1f, 1f);
			this.BonesLabel.Font = new UIFont (FontAlias.System, 25, FontStyle.Regular);
			this.BonesLabel.LineBreak = LineBreak.Word;
			this.BoneImage.Image = new ImageAsset("/Application/assets/UI/littleBone.png");
			this.BoneImage.ImageScaleType = ImageScaleType.Stretch;
			// This must run after the three widgets exist, because SetWidgetLayout dereferences
			// every one of them.
			this.SetWidgetLayout(orientation);
			this.UpdateLanguage();
		}

		/// <summary>
		/// Sets the design resolution (960x544 landscape, 544x960 portrait) and gives each widget
		/// an absolute position and size with Anchors.None. In landscape the pause image fills the
		/// 72x72 top-left corner. The bone icon spans x 776 to 820, 4 units left of the label at x
		/// 824, which runs to 959.
		/// </summary>
		public void SetWidgetLayout (LayoutOrientation orientation)
		{
			if (orientation == LayoutOrientation.Portrait) {
				this.DesignWidth = 544f;
				this.DesignHeight = 960f;
				this.PauseImage.SetPosition (72f, 40f);
				this.PauseImage.SetSize (200f, 200f);
				this.PauseImage.Anchors = Anchors.None;
				this.PauseImage.Visible = true;
				this.BonesLabel.SetPosition(680f, 53f);
				this.BonesLabel.SetSize (214f, 36f);
				this.BonesLabel.Anchors = Anchors.None;
				this.BonesLabel.Visible = true;
				this.BoneImage.SetPosition(589f, 12f);
				this.BoneImage.SetSize (200f, 200f);
				this.BoneImage.Anchors = Anchors.None;
				this.BoneImage.Visible = true;
			} else {
				this.DesignWidth = 960f;
				this.DesignHeight = 544f;
				this.PauseImage.SetPosition (0f, 0f);
				this.PauseImage.SetSize (72f, 72f);
				this.PauseImage.Anchors = Anchors.None;
				this.PauseImage.Visible = true;
				this.BonesLabel.SetPosition(824f, 0f);
				this.BonesLabel.SetSize (135f, 72f);
				this.BonesLabel.Anchors = Anchors.None;
				this.BonesLabel.Visible = true;
				this.BoneImage.SetPosition(776f, 0f);
				this.BoneImage.SetSize (44f, 72f);
				this.BoneImage.Anchors = Anchors.None;
				this.BoneImage.Visible = true;
			}
			_currentLayoutOrientation = orientation;
		}

		/// <summary>
		/// Resets the label to "x0", which overwrites any count already written through Bones.
		/// </summary>
		public void UpdateLanguage ()
		{
			this.Title = "GameOverlay";
			this.BonesLabel.Text = "x0";
		}

		private void onShowing (object sender, EventArgs e)
		{
			if (this._currentLayoutOrientation == LayoutOrientation.Portrait) {
			} else {
			}
		}

		private void onShown (object sender, EventArgs e)
		{
			if (this._currentLayoutOrientation == LayoutOrientation.Portrait) {
			} else {
			}
		}
		
        /// <summary>
        /// Write-only. The caller supplies the finished text, such as "x3", and nothing here
        /// formats it.
        /// </summary>
        public string Bones {
            set { this.BonesLabel.Text = value; }
        }
        
        public float BonesY {
            get { return BonesLabel.Y; }
            set { BonesLabel.Y = value; }
        }
        
        public float BoneImageY {
            get { return BoneImage.Y; }
            set { BoneImage.Y = value; }
        }
				
		/// <summary>
		/// InitializeWidget must run first, because the two lines after it dereference widgets it
		/// creates. They swap in 0.5 alpha and a 50-point Munro font for the 25-point system font.
		/// </summary>
		public GameOverlay ()
		{
			this.InitializeWidget ();
			this.PauseImage.Alpha = 0.5f;
			this.BonesLabel.Font = new UIFont ("/Application/assets/fonts/Munro.ttf", 50, FontStyle.Regular);
		}
	}
}
