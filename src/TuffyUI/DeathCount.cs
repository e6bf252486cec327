/*
 * Builds a full-screen scene that shows a death total beside a Tuffy image on a black background.
 * The constructor builds the widgets in landscape layout and then swaps the label's system font
 * for the Munro font. SetWidgetLayout repositions every widget for a given orientation.
 * SetDeathNum replaces the placeholder label text with the real count.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

namespace TuffyUI
{
	public class DeathCount : Scene
	{
		private Panel sceneBackgroundPanel;
		
		private Label DeathLabel;
		private ImageBox TuffyImage;
	
		/// <summary>
		/// Holds the orientation last passed to SetWidgetLayout, so orientation-dependent handlers
		/// can branch on it.
		/// </summary>
		private LayoutOrientation _currentLayoutOrientation;
		
		/// <summary>
		/// The parameterless form always lays out for landscape.
		/// </summary>
		private void InitializeWidget()
		{
			this.InitializeWidget(LayoutOrientation.Horizontal);
		}

		private void InitializeWidget(LayoutOrientation orientation)
		{
			// Construct widgets
			this.sceneBackgroundPanel = new Panel();
			this.sceneBackgroundPanel.Name = "sceneBackgroundPanel";
			this.DeathLabel = new Label();
			this.DeathLabel.Name = "DeathLabel";
			this.TuffyImage = new ImageBox();
			this.TuffyImage.Name = "TuffyImage";
			
			// Background
			this.sceneBackgroundPanel.BackgroundColor = new UIColor(0.000000f, 0.000000f, 0.000000f, 1.000000f);
			
			// Add child widgets
			this.RootWidget.AddChildLast(sceneBackgroundPanel);
			// The background panel is added first, so the label and image added after it draw on
			// top of it.
			this.RootWidget.AddChildLast(DeathLabel);
			this.RootWidget.AddChildLast(TuffyImage);
			
			DeathLabel.TextColor = new UIColor(1.000000f, 1.000000f, 1.000000f, 1.000000f);
			DeathLabel.Font = new UIFont(FontAlias.System, 72, FontStyle.Regular);
			DeathLabel.LineBreak = LineBreak.Character;
			TuffyImage.Image = new ImageAsset("/Application/assets/UI/Tuffy.png");
			TuffyImage.ImageScaleType = ImageScaleType.AspectInside;
			
			// Update each widget state by orientation
			SetWidgetLayout(orientation);
			// UpdateLanguage runs after layout and only sets placeholder text, which SetDeathNum
			// later replaces.
			UpdateLanguage();
		}
		
		public void SetWidgetLayout(LayoutOrientation orientation)
		{
			// Apply widget layout to each widget
			switch (orientation)
			{
			// Portrait uses an 800x1280 design space. Horizontal and any other value fall to the
			// default branch, which uses 1280x800.
			case(LayoutOrientation.Vertical):
				this.DesignWidth = 800.000000f;
				this.DesignHeight = 1280.000000f;
				this.sceneBackgroundPanel.SetPosition(0.000000f, 0.000000f);
				this.sceneBackgroundPanel.SetSize(800.000000f, 1280.000000f);
				// The background is anchored on all four sides, so it stretches with the scene
				// instead of keeping its design size.
				this.sceneBackgroundPanel.Anchors = Anchors.Top | Anchors.Bottom | Anchors.Left | Anchors.Right;
				this.sceneBackgroundPanel.Visible = true;
				this.DeathLabel.SetPosition(548.000000f, 351.000000f);
				this.DeathLabel.SetSize(214.000000f, 36.000000f);
				this.DeathLabel.Anchors = Anchors.None;
				this.DeathLabel.Visible = true;
				this.TuffyImage.SetPosition(150.000000f, 163.000000f);
				this.TuffyImage.SetSize(200.000000f, 200.000000f);
				this.TuffyImage.Anchors = Anchors.None;
				this.TuffyImage.Visible = true;
				break;
			default:
				this.DesignWidth = 1280.000000f;
				this.DesignHeight = 800.000000f;
				this.sceneBackgroundPanel.SetPosition(0.000000f, 0.000000f);
				this.sceneBackgroundPanel.SetSize(1280.000000f, 800.000000f);
				this.sceneBackgroundPanel.Anchors = Anchors.Top | Anchors.Bottom | Anchors.Left | Anchors.Right;
				this.sceneBackgroundPanel.Visible = true;
				this.DeathLabel.SetPosition(690.000000f, 320.000000f);
				this.DeathLabel.SetSize(575.000000f, 180.000000f);
				this.DeathLabel.Anchors = Anchors.None;
				this.DeathLabel.Visible = true;
				this.TuffyImage.SetPosition(460.000000f, 300.000000f);
				this.TuffyImage.SetSize(178.000000f, 200.000000f);
				this.TuffyImage.Anchors = Anchors.None;
				this.TuffyImage.Visible = true;
				break;
			}
			
			_currentLayoutOrientation = orientation;
		}
		
		public void UpdateLanguage()
		{
			this.Title = "DeathCount";
			this.DeathLabel.Text = "x 2306";
		}
		
		private void onShowing(object sender, EventArgs e)
		{
			switch(_currentLayoutOrientation)
			{
			case(LayoutOrientation.Vertical):
				break;
			default:
				break;
			}
		}
		
		private void onShown(object sender, EventArgs e)
		{
			switch(_currentLayoutOrientation)
			{
			case(LayoutOrientation.Vertical):
				break;
			default:
				break;
			}
		}
		
		public DeathCount()
		{
			InitializeWidget();
			// This must run after InitializeWidget, because the label only exists after that call.
			// It replaces the 72-pt system font with Munro at 80 pt.
			DeathLabel.Font = new UIFont("/Application/assets/fonts/Munro.ttf", 80, FontStyle.Regular);
		}
		
		public void SetDeathNum(uint deaths)
		{
			// For example, 7 deaths shows "# 7". Because the parameter is a uint, the count can
			// never be negative.
			DeathLabel.Text = "# " + deaths;
		}
	}
}
