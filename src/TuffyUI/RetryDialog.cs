/*
 * Builds the end-of-run dialog, which reports the bones collected and the stored best score,
 * offers a retry button, and can show a new-best banner. The constructor builds the widgets in
 * landscape layout and replaces each system font with Munro. SetCountValue fills the count and
 * best labels from the given count and the saved stats. When shown, the dialog slides in from the
 * right with the secondary widgets hidden, and OnShown then fades them in. Pressing retry hides
 * the dialog, and the Hiding handler turns off the level's death counter.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;
using Tuffy;

namespace TuffyUI
{
	public class RetryDialog : Dialog
	{
		private Label CountLabel;
		
		private Label EpilogueLabel;
		
		private Button RetryButton;
		
		private Label BestLabel;
		
		private Label NewBestBones;
		
		/// <summary>
		/// Holds the orientation last applied by SetWidgetLayout. OnShowing and OnShown branch on
		/// it to choose which widgets to hide and animate.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;
		
		private void InitializeWidget()
		{
			InitializeWidget(LayoutOrientation.Horizontal);
		}
		
		private void InitializeWidget(LayoutOrientation orientation)
		{
			// Construct widgets
			this.CountLabel = new Label();
			this.CountLabel.Name = "CountLabel";
			this.EpilogueLabel = new Label();
			this.EpilogueLabel.Name = "EpilogueLabel";
			this.RetryButton = new Button();
			this.RetryButton.Name = "RetryButton";
			this.BestLabel = new Label();
			this.BestLabel.Name = "BestLabel";
			this.NewBestBones = new Label();
			this.NewBestBones.Name = "NewBestBones";
			
			// Background
			this.BackgroundStyle = DialogBackgroundStyle.Custom;
			this.CustomBackgroundImage = null;
			this.CustomBackgroundNinePatchMargin = new NinePatchMargin( 34, 34, 34, 34 );
			this.CustomBackgroundColor = new UIColor( 1.000000f, 1.000000f, 1.000000f, 0.800000f );
			
			// Add child widgets
			this.AddChildLast(CountLabel);
			this.AddChildLast(EpilogueLabel);
			this.AddChildLast(RetryButton);
			this.AddChildLast(BestLabel);
			this.AddChildLast(NewBestBones);
			
			// Set shown/hidden effect
			this.ShowEffect = new SlideInEffect()
				{ MoveDirection = FourWayDirection.Right, };
			// The constructor clears this tilt-drop hide effect again, so the dialog hides without
			// it.
			this.HideEffect = new TiltDropEffect();
			
			// Register event handlers
			this.Showing += OnShowing;
			// Showing fires before the slide-in and Shown after it. Together they hide widgets
			// first and reveal them once the dialog is in place.
			this.Shown += OnShown;
			
			// Every font set in this method is replaced by the constructor once this method
			// returns.
			CountLabel.TextColor = new UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
			CountLabel.Font = new UIFont(FontAlias.System, 60, FontStyle.Regular);
			CountLabel.LineBreak = LineBreak.Character;
			CountLabel.HorizontalAlignment = HorizontalAlignment.Center;
			EpilogueLabel.TextColor = new UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
			EpilogueLabel.Font = new UIFont(FontAlias.System, 60, FontStyle.Regular);
			EpilogueLabel.LineBreak = LineBreak.Character;
			EpilogueLabel.HorizontalAlignment = HorizontalAlignment.Center;
			RetryButton.TextColor = new UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
			RetryButton.TextFont = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			BestLabel.TextColor = new UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
			BestLabel.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			BestLabel.LineBreak = LineBreak.Character;
			BestLabel.VerticalAlignment = VerticalAlignment.Bottom;
			// Full red and blue with no green gives magenta, which sets the banner apart from the
			// black labels.
			NewBestBones.TextColor = new UIColor(1.000000f, 0.000000f, 1.000000f, 1.000000f);
			NewBestBones.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
			NewBestBones.LineBreak = LineBreak.Character;
			NewBestBones.HorizontalAlignment = HorizontalAlignment.Center;
			
			// Update each widget state by orientation
			SetWidgetLayout(orientation);
			UpdateLanguage();
		}
		
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			// Apply widget layout to each widget
			switch (orientation)
			{
			// Portrait makes the dialog 480x854.
			case(LayoutOrientation.Vertical):
				this.SetPosition(0.000000f, 0.000000f);
				this.SetSize(480.000000f, 854.000000f);
				this.Anchors = Anchors.None;
				this.CountLabel.SetPosition(219.000000f, 117.000000f);
				this.CountLabel.SetSize(214.000000f, 36.000000f);
				this.CountLabel.Anchors = Anchors.None;
				this.CountLabel.Visible = true;
				this.EpilogueLabel.SetPosition(233.000000f, 285.000000f);
				this.EpilogueLabel.SetSize(214.000000f, 36.000000f);
				this.EpilogueLabel.Anchors = Anchors.None;
				this.EpilogueLabel.Visible = true;
				this.RetryButton.SetPosition(392.000000f, 392.000000f);
				this.RetryButton.SetSize(214.000000f, 56.000000f);
				this.RetryButton.Anchors = Anchors.None;
				this.RetryButton.Visible = true;
				this.BestLabel.SetPosition(226.000000f, 400.000000f);
				this.BestLabel.SetSize(214.000000f, 36.000000f);
				this.BestLabel.Anchors = Anchors.None;
				this.BestLabel.Visible = true;
				this.NewBestBones.SetPosition(0.000000f, 337.000000f);
				this.NewBestBones.SetSize(214.000000f, 36.000000f);
				this.NewBestBones.Anchors = Anchors.None;
				this.NewBestBones.Visible = true;
				break;
			// Landscape (any non-Vertical value) makes the dialog 854x480. The count and epilogue
			// are stacked as full-width bands 168 and 169 high, so the epilogue starts at y 168,
			// exactly where the count ends.
			default:
				this.SetPosition(0.000000f, 0.000000f);
				this.SetSize(854.000000f, 480.000000f);
				this.Anchors = Anchors.None;
				this.CountLabel.SetPosition(0.000000f, 0.000000f);
				this.CountLabel.SetSize(854.000000f, 168.000000f);
				this.CountLabel.Anchors = Anchors.None;
				this.CountLabel.Visible = true;
				this.EpilogueLabel.SetPosition(0.000000f, 168.000000f);
				this.EpilogueLabel.SetSize(854.000000f, 169.000000f);
				this.EpilogueLabel.Anchors = Anchors.None;
				this.EpilogueLabel.Visible = true;
				this.RetryButton.SetPosition(634.000000f, 363.000000f);
				this.RetryButton.SetSize(126.000000f, 90.000000f);
				this.RetryButton.Anchors = Anchors.None;
				this.RetryButton.Visible = true;
				// The best label spans y 400 to 479, just inside the 480-high dialog. The banner
				// spans y 337 to 400, directly above it.
				this.BestLabel.SetPosition(0.000000f, 400.000000f);
				this.BestLabel.SetSize(552.000000f, 79.000000f);
				this.BestLabel.Anchors = Anchors.None;
				this.BestLabel.Visible = true;
				this.NewBestBones.SetPosition(0.000000f, 337.000000f);
				this.NewBestBones.SetSize(552.000000f, 63.000000f);
				this.NewBestBones.Anchors = Anchors.None;
				// In landscape the banner starts hidden and stays hidden until
				// ShowNewBestBonesLabel is called.
				this.NewBestBones.Visible = false;
				break;
			}
			
			_currentLayoutOrientation = orientation;
		}
		
		public void UpdateLanguage()
		{
			// These are placeholders. SetCountValue overwrites the count and best text before the
			// dialog is meant to be read.
			this.CountLabel.Text = "Tuffy collected XX bones. . .";
			this.EpilogueLabel.Text = ". . . no one saw Tuffy ever again.";
			this.RetryButton.Text = "retry";
			this.BestLabel.Text = "best: 0";
			this.NewBestBones.Text = "New best!";
		}
		
		/// <summary>
		/// Hides the widgets that OnShown fades in, so they appear after the slide rather than
		/// moving with the dialog. Landscape leaves the banner alone, so its visibility there
		/// depends only on ShowNewBestBonesLabel.
		/// </summary>
		private void OnShowing(object sender, EventArgs e)
		{
			switch(_currentLayoutOrientation)
			{
			case(LayoutOrientation.Vertical):
				this.EpilogueLabel.Visible = false;
				this.RetryButton.Visible = false;
				this.BestLabel.Visible = false;
				this.NewBestBones.Visible = false;
				break;
			default:
				this.EpilogueLabel.Visible = false;
				this.RetryButton.Visible = false;
				this.BestLabel.Visible = false;
				break;
			}
		}
		
		/// <summary>
		/// All the effects start together. In portrait the banner also slides down into place,
		/// whatever ShowNewBestBonesLabel set.
		/// </summary>
		private void OnShown(object sender, EventArgs e)
		{
			switch(_currentLayoutOrientation)
			{
			case(LayoutOrientation.Vertical):
				FadeInEffect effect__EpilogueLabel_Portrait = new FadeInEffect(){ Widget=this.EpilogueLabel, };
				effect__EpilogueLabel_Portrait.Start();
				FadeInEffect effect__RetryButton_Portrait = new FadeInEffect(){ Widget=this.RetryButton, };
				effect__RetryButton_Portrait.Start();
				FadeInEffect effect__BestLabel_Portrait = new FadeInEffect(){ Widget=this.BestLabel, };
				effect__BestLabel_Portrait.Start();
				SlideInEffect effect__NewBestBones_Portrait = new SlideInEffect(){ Widget=this.NewBestBones,  MoveDirection = FourWayDirection.Down, };
				effect__NewBestBones_Portrait.Start();
				break;
			default:
				FadeInEffect effect__EpilogueLabel_Landscape = new FadeInEffect(){ Widget=this.EpilogueLabel, };
				effect__EpilogueLabel_Landscape.Start();
				FadeInEffect effect__RetryButton_Landscape = new FadeInEffect(){ Widget=this.RetryButton, };
				effect__RetryButton_Landscape.Start();
				FadeInEffect effect__BestLabel_Landscape = new FadeInEffect(){ Widget=this.BestLabel, };
				effect__BestLabel_Landscape.Start();
				break;
			}
		}
		
		public RetryDialog() : base(null, null)
		{
			InitializeWidget();
			
			string font = "/Application/assets/fonts/Munro.ttf";
			// Count and epilogue use Munro at 48 pt. The button, best label and banner use 36 pt.
			CountLabel.Font = new UIFont(font, 48, FontStyle.Regular);
			EpilogueLabel.Font = new UIFont(font, 48, FontStyle.Regular);
			RetryButton.TextFont = new UIFont(font, 36, FontStyle.Regular);
			BestLabel.Font = new UIFont(font, 36, FontStyle.Regular);
			NewBestBones.Font = new UIFont(font, 36, FontStyle.Regular);
			
			RetryButton.ButtonAction += RetryButtonAction;
			this.Hiding += OnHiding;
			// Clearing the effect set in InitializeWidget makes Hide remove the dialog at once.
			// The Hiding handler registered above still runs.
			this.HideEffect = null;
		}
		
		public void SetCountValue(uint count)
		{
			// A count of 1 gives "Tuffy collected 1 bone . . .". Any other count, 0 included, uses
			// the second wording.
			if(count == 1){
				this.CountLabel.Text = "Tuffy collected " + count + " bone . . .";
			}
			else
			{
				this.CountLabel.Text = "Tuffy collected " + count + " boans . . .";
			}
			
			// The best score comes from saved stats at the moment of this call. If LoadStats
			// returns null, the label falls back to 0.
			ProfileSaveData saveData = DataManager.LoadStats();
			if(saveData != null) {
				this.BestLabel.Text = "best: " + saveData.mostBones;
			}
			else
			{
				this.BestLabel.Text = "best: 0";
			}
		}
		
		private void RetryButtonAction(object sender, TouchEventArgs e)
		{
			// Hiding raises the Hiding event, which OnHiding handles.
			this.Hide();
		}
		
		private void OnHiding(object sender, DialogEventArgs e)
		{
			// Turns the level's death counter display off as the dialog goes away.
			TuffLevel.Instance.ShowDeathCounter(false);
		}
		
		public void ShowNewBestBonesLabel()
		{
			// Only visibility changes here. In portrait, OnShowing hides the banner again, so
			// calling this before the dialog is shown takes lasting effect only in landscape.
			NewBestBones.Visible = true;
		}
	}
}
