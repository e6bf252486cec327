/*
 * Builds and runs a main-menu screen on the PlayStation Mobile UI toolkit, with three image
 * buttons (play, music, sound) and two text labels. The constructor creates and lays out the
 * widgets, then wires the button handlers, loads the on/off icons, swaps in a custom font and sets
 * the icons from the current audio state. On Showing every widget is hidden, and on Shown the
 * buttons slide in and the labels fade in. The music and sound buttons toggle global audio state
 * and redraw their icons. The play button asks the owning Tuffy scene to start loading and sets a
 * lock that makes all three buttons ignore later presses.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

namespace TuffyUI
{
	public class MainMenuScene : Scene
	{
		private Button PlayButton;
		private Button MusicButton;
		private Button SfxButton;
		private Label VelvaNoLabel;
		private Label TitleLabel;
		
		/// <summary>
		/// Set by SetWidgetLayout and read by onShowing and onShown to pick their orientation
		/// branch.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.LayoutOrientation _currentLayoutOrientation;
	
		
		/// <summary>
		/// The four icons are loaded once in the constructor, so each toggle just swaps which asset
		/// a button points at.
		/// </summary>
		private ImageAsset musicOn;
		private ImageAsset musicOff;
		private ImageAsset sfxOn;
		private ImageAsset sfxOff;

		/// <summary>
		/// The Tuffy-side scene that receives BeginLoading when play is pressed. It is assigned at
		/// the end of the constructor.
		/// </summary>
		private Tuffy.MainMenuScene parentScene;
		/// <summary>
		/// Once true, every button handler returns at once. Nothing in this class sets it back to
		/// false.
		/// </summary>
		private bool locked = false;
		
		private void InitializeWidget()
		{
			// With no argument the widgets are always built for landscape.
			InitializeWidget(Sce.PlayStation.HighLevel.UI.LayoutOrientation.Landscape);
		}
		
		private void InitializeWidget(Sce.PlayStation.HighLevel.UI.LayoutOrientation orientation)
		{
			// Create each widgets
			
			PlayButton = new Button();
			PlayButton.Name = "PlayButton";
			
			MusicButton = new Button();
			MusicButton.Name = "MusicButton";
			
			SfxButton = new Button();
			SfxButton.Name = "SfxButton";
			
			VelvaNoLabel = new Label();
			VelvaNoLabel.Name = "VelvaNoLabel";
			
			TitleLabel = new Label();
			TitleLabel.Name = "TitleLabel";
			
			// Widgets are added to RootWidget before any layout, and SetWidgetLayout then
			// positions them.
			this.RootWidget.AddChildLast(PlayButton);
			this.RootWidget.AddChildLast(MusicButton);
			this.RootWidget.AddChildLast(SfxButton);
			this.RootWidget.AddChildLast(VelvaNoLabel);
			this.RootWidget.AddChildLast(TitleLabel);
			
			// onShowing hides the widgets so that the effects started in onShown bring them in
			// from an invisible state.
			this.Showing += onShowing;
			this.Shown += onShown;
			
			// Set properties
			
			PlayButton.IconImage = new ImageAsset("/Application/assets/UI/buttonPlay.png");
			PlayButton.Style = Sce.PlayStation.HighLevel.UI.ButtonStyle.Image;
			// All background images are null, so only the icon image shows. The nine-patch margins
			// apply to a background this code does not set.
			PlayButton.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = null,
				BackgroundPressedImage = null,
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin( 
					left: 42, 
					top: 27, 
					right: 42, 
					bottom: 27),
			}
			;
			// The starting "on" icon is replaced by RefreshMusicIcon in the constructor to match
			// the real mute state. SfxButton works the same way.
			MusicButton.IconImage = new ImageAsset("/Application/assets/UI/buttonMusicOn.png");
			MusicButton.Style = Sce.PlayStation.HighLevel.UI.ButtonStyle.Image;
			MusicButton.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = null,
				BackgroundPressedImage = null,
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin( 
					left: 42, 
					top: 27, 
					right: 42, 
					bottom: 27),
			}
			;
			SfxButton.IconImage = new ImageAsset("/Application/assets/UI/buttonSoundOn.png");
			SfxButton.Style = Sce.PlayStation.HighLevel.UI.ButtonStyle.Image;
			SfxButton.CustomImage = new CustomButtonImageSettings()
			{
				BackgroundNormalImage = null,
				BackgroundPressedImage = null,
				BackgroundDisabledImage = null,
				BackgroundNinePatchMargin = new NinePatchMargin( 
					left: 42, 
					top: 27, 
					right: 42, 
					bottom: 27),
			}
			;
			VelvaNoLabel.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			// This system font at size 25 is overridden by the constructor with Munro.ttf at size
			// 30.
			VelvaNoLabel.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			VelvaNoLabel.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			VelvaNoLabel.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			TitleLabel.TextColor = new UIColor(1.0f, 1.0f, 1.0f, 1.0f);
			TitleLabel.Font = new UIFont(Sce.PlayStation.Core.Imaging.FontAlias.System, 25, Sce.PlayStation.Core.Imaging.FontStyle.Regular);
			TitleLabel.LineBreak = Sce.PlayStation.HighLevel.UI.LineBreak.Character;
			TitleLabel.HorizontalAlignment = Sce.PlayStation.HighLevel.UI.HorizontalAlignment.Center;
			// The widgets must already exist here, because both calls dereference them.
			SetWidgetLayout(orientation);
			UpdateLanguage();		
			
		}
		
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			// Only Portrait takes this branch with a 544x960 design. Every other orientation falls
			// through to the 960x544 landscape layout.
			if (orientation == Sce.PlayStation.HighLevel.UI.LayoutOrientation.Portrait)
			{
				DesignWidth = 544.000f;
				DesignHeight = 960.000f;
				
				PlayButton.SetPosition(580.000f, 204.000f);
				PlayButton.SetSize(214.000f, 56.000f);
				PlayButton.Anchors = Anchors.None;
				PlayButton.Visible = true;
				
				MusicButton.SetPosition(146.000f, 372.000f);
				MusicButton.SetSize(214.000f, 56.000f);
				MusicButton.Anchors = Anchors.None;
				MusicButton.Visible = true;
				
				SfxButton.SetPosition(120.000f, 428.000f);
				SfxButton.SetSize(214.000f, 56.000f);
				SfxButton.Anchors = Anchors.None;
				SfxButton.Visible = true;
				
				VelvaNoLabel.SetPosition(220.000f, 448.000f);
				VelvaNoLabel.SetSize(214.000f, 36.000f);
				VelvaNoLabel.Anchors = Anchors.None;
				VelvaNoLabel.Visible = true;
				
				TitleLabel.SetPosition(220.000f, 448.000f);
				TitleLabel.SetSize(214.000f, 36.000f);
				TitleLabel.Anchors = Anchors.None;
				TitleLabel.Visible = true;
			}
			else
			{
				DesignWidth = 960.000f;
				DesignHeight = 544.000f;
				
				// Landscape puts the 72x72 buttons on a bottom row at y=448. Music sits at x=27
				// and sound at 119, which is 27+72 plus a 20 gap. Play sits at 848, so its right
				// edge at 920 leaves 40 to the 960 edge.
				PlayButton.SetPosition(848.000f, 448.000f);
				PlayButton.SetSize(72.000f, 72.000f);
				PlayButton.Anchors = Anchors.None;
				PlayButton.Visible = true;
				
				MusicButton.SetPosition(27.000f, 448.000f);
				MusicButton.SetSize(72.000f, 72.000f);
				MusicButton.Anchors = Anchors.None;
				MusicButton.Visible = true;
				
				SfxButton.SetPosition(119.000f, 448.000f);
				SfxButton.SetSize(72.000f, 72.000f);
				SfxButton.Anchors = Anchors.None;
				SfxButton.Visible = true;
				
				VelvaNoLabel.SetPosition(191.000f, 486.000f);
				VelvaNoLabel.SetSize(656.000f, 34.000f);
				VelvaNoLabel.Anchors = Anchors.None;
				VelvaNoLabel.Visible = true;
				
				TitleLabel.SetPosition(191.000f, 448.000f);
				TitleLabel.SetSize(657.000f, 34.000f);
				TitleLabel.Anchors = Anchors.None;
				TitleLabel.Visible = true;
			}
			// Stored after layout so that later show events use the orientation just applied.
			_currentLayoutOrientation = orientation;
			
		}
		
		public void UpdateLanguage()
		{
			// All text is fixed, so calling this again only resets the same strings.
			this.Title = "MainMenuScene";
			VelvaNoLabel.Text = "© mmxiv example game studio";
			TitleLabel.Text = "\"tuffy the corgi and the tower of bones\"";
		}
		
		private void onShowing(Object sender, System.EventArgs e)
		{
			// Both branches hide the same five widgets, so the result does not depend on
			// orientation.
			if (_currentLayoutOrientation == LayoutOrientation.Portrait)
			{
				PlayButton.Visible = false;
				MusicButton.Visible = false;
				SfxButton.Visible = false;
				VelvaNoLabel.Visible = false;
				TitleLabel.Visible = false;
			}
			else
			{
				PlayButton.Visible = false;
				MusicButton.Visible = false;
				SfxButton.Visible = false;
				VelvaNoLabel.Visible = false;
				TitleLabel.Visible = false;
			}
		}
		
		private void onShown(Object sender, System.EventArgs e)
		{
			if (_currentLayoutOrientation == LayoutOrientation.Portrait)
			{
				// The three slides and two fades are started back to back without waiting, so they
				// run together.
				var effectPlayButton = new SlideInEffect();
				effectPlayButton.Widget = PlayButton;
				effectPlayButton.MoveDirection = FourWayDirection.Left;
				effectPlayButton.Start();
				var effectMusicButton = new SlideInEffect();
				effectMusicButton.Widget = MusicButton;
				effectMusicButton.MoveDirection = FourWayDirection.Left;
				effectMusicButton.Start();
				var effectSfxButton = new SlideInEffect();
				effectSfxButton.Widget = SfxButton;
				effectSfxButton.MoveDirection = FourWayDirection.Left;
				effectSfxButton.Start();
				var effectVelvaNoLabel = new FadeInEffect();
				effectVelvaNoLabel.Widget = VelvaNoLabel;
				effectVelvaNoLabel.Start();
				var effectTitleLabel = new FadeInEffect();
				effectTitleLabel.Widget = TitleLabel;
				effectTitleLabel.Start();
			}
			else
			{
				// The landscape branch starts the same effects with the same directions as the
				// portrait branch.
				var effectPlayButton = new SlideInEffect();
				effectPlayButton.Widget = PlayButton;
				effectPlayButton.MoveDirection = FourWayDirection.Left;
				effectPlayButton.Start();
				var effectMusicButton = new SlideInEffect();
				effectMusicButton.Widget = MusicButton;
				effectMusicButton.MoveDirection = FourWayDirection.Left;
				effectMusicButton.Start();
				var effectSfxButton = new SlideInEffect();
				effectSfxButton.Widget = SfxButton;
				effectSfxButton.MoveDirection = FourWayDirection.Left;
				effectSfxButton.Start();
				var effectVelvaNoLabel = new FadeInEffect();
				effectVelvaNoLabel.Widget = VelvaNoLabel;
				effectVelvaNoLabel.Start();
				var effectTitleLabel = new FadeInEffect();
				effectTitleLabel.Widget = TitleLabel;
				effectTitleLabel.Start();
			}
		}

		public MainMenuScene(Tuffy.MainMenuScene parent)
		{	
			// Must run first, because the handler subscriptions and font changes below dereference
			// the widgets it creates.
			InitializeWidget();

			MusicButton.ButtonAction += MusicButtonAction;
			SfxButton.ButtonAction += SfxButtonAction;
			PlayButton.ButtonAction += PlayButtonAction;

			musicOn = new ImageAsset("/Application/assets/UI/buttonMusicOn.png");
			musicOff = new ImageAsset("/Application/assets/UI/buttonMusicOff.png");
			sfxOn = new ImageAsset("/Application/assets/UI/buttonSoundOn.png");
			sfxOff = new ImageAsset("/Application/assets/UI/buttonSoundOff.png");

			VelvaNoLabel.Font = new UIFont("/Application/assets/fonts/Munro.ttf", 30, FontStyle.Regular);
			TitleLabel.Font = new UIFont("/Application/assets/fonts/Munro.ttf", 30, FontStyle.Regular);

			// Reads the global mute flags so the icons match audio state that may already be
			// toggled before this menu appears.
			RefreshMusicIcon();
			RefreshSfxIcon();

			parentScene = parent;
		}

		private void MusicButtonAction(object sender, TouchEventArgs e)
		{	
			if (locked)
				return;
		
			// Toggles first, so the refresh below reads the new mute state and shows the matching
			// icon.
			Tuffy.MusicSystem.Instance.ToggleMusic();
			Tuffy.AudioManager.PlaySound("squashedenemy.wav");

			RefreshMusicIcon();
		}
		
		private void SfxButtonAction(object sender, TouchEventArgs e)
		{	
			if (locked)
				return;
		
			// Sound state is toggled before the icon refresh, so the icon follows the new value.
			Tuffy.AudioManager.ToggleSound();
			Tuffy.AudioManager.PlaySound("squashedenemy.wav");
			RefreshSfxIcon();
		}

		private void PlayButtonAction(object sender, TouchEventArgs e)
		{
			if (locked)
				return;

			System.Console.WriteLine("L O A D I N G . . .");

			// Loading is requested before the lock is set. Any press after this, on any button, is
			// ignored for the rest of this scene's life.
			parentScene.BeginLoading();
			locked = true;
		}

		private void RefreshMusicIcon()
		{
			// The icon is chosen by asking MusicSystem each time instead of keeping a local flag.
			// A change made elsewhere is picked up on the next refresh.
			if (Tuffy.MusicSystem.Instance.IsMuted())
				MusicButton.IconImage = musicOff;
			else
				MusicButton.IconImage = musicOn;
		}

		private void RefreshSfxIcon()
		{
			// Mirrors RefreshMusicIcon, but reads AudioManager's mute state and sets the sound
			// icons.
			if (Tuffy.AudioManager.IsMuted())
				SfxButton.IconImage = sfxOff;
			else
				SfxButton.IconImage = sfxOn;
		}
	}
}
