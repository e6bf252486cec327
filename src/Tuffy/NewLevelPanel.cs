/*
 * Builds a full-screen translucent panel where the user enters a new level's name, width and
 * height, and passes those entries to the caller. The width and height getters parse the text
 * boxes and turn bad input into 0. The caller hooks the Finish button through SetButtonAction, and
 * ShowError writes messages to a red label at the bottom-left.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;
using Sce.PlayStation.HighLevel.Physics2D;
using Label = Sce.PlayStation.HighLevel.UI.Label;

namespace Tuffy
{
	public class NewLevelPanel : Panel
	{
		private EditableText levelNameBox;
		private EditableText levelWidthBox;
		private EditableText levelHeightBox;
		private Button finishLevelCreateButton;
		private Label errorOutput;

		public NewLevelPanel ()
		{
			SetSize(960,544);
			Visible = true;
			
			// The low alpha keeps the panel translucent over whatever lies behind it.
			BackgroundColor = new UIColor(.5f,0.5f,.5f,0.2f);
			TouchEventReceived += SaySomething;
			

			Label levelNameLabel = new Label();
			levelNameLabel.Text = "Level Name";

			levelNameBox = new EditableText();
			levelNameBox.DefaultText = "New Level";
			levelNameBox.SetPosition(0, 25);

			Label levelWidthLabel = new Label ();
			levelWidthBox = new EditableText ();
			levelWidthBox.DefaultText = "2";
			
			levelWidthLabel.Text = "Width";
			Label levelHeightLabel = new Label ();
			levelHeightLabel.Text = "Height";
			levelHeightBox = new EditableText ();
			levelHeightBox.DefaultText = "108";
			

			// Text is set as well as DefaultText so the getters read these starting values even if
			// the user never edits a box.
			levelNameBox.Text = "New Level";
			levelWidthBox.Text = "2";
			levelHeightBox.Text = "108";
			
			levelWidthLabel.PivotType = PivotType.BottomCenter;
			levelWidthLabel.HorizontalAlignment = HorizontalAlignment.Center;

			levelWidthBox.PivotType = PivotType.TopCenter;

			levelHeightLabel.PivotType = PivotType.BottomCenter;
			levelHeightLabel.HorizontalAlignment = HorizontalAlignment.Center;

			levelHeightBox.PivotType = PivotType.TopCenter;

			// Each label has a bottom-centre pivot and its box a top-centre pivot at the same
			// point, so the label sits directly above its box, both centred at x 480 on the
			// 960-wide panel.
			levelWidthLabel.SetPosition(480, 232);
			levelWidthBox.SetPosition(480, 232);
			levelHeightLabel.SetPosition(480, 322);
			levelHeightBox.SetPosition(480, 322);
			
			errorOutput = new Label ();
			errorOutput.PivotType = PivotType.BottomLeft;
			// The bottom-left pivot at y 544 pins the error label to the panel's bottom-left
			// corner.
			errorOutput.SetPosition(0,544);
			errorOutput.Text = "";
			errorOutput.Width = 544;
			errorOutput.TextColor = new UIColor (1, 0, 0, 1);
			
			finishLevelCreateButton = new Button();
			finishLevelCreateButton.Text = "Finish";


			finishLevelCreateButton.PivotType = PivotType.BottomRight;
			finishLevelCreateButton.SetPosition(960,544);
		


			AddChildLast(levelNameLabel);
			AddChildLast(levelNameBox);
			AddChildLast(levelWidthLabel);
			AddChildLast(levelWidthBox);
			AddChildLast(levelHeightLabel);
			AddChildLast(levelHeightBox);
			AddChildLast(errorOutput);
			AddChildLast(finishLevelCreateButton);


		} //end constructor for NewLevelPanel

		public string GetLevelName()
		{
			return levelNameBox.Text;
		}

		public int GetLevelHeight()
		{
			int height = 0;
			// Parses the raw box text: "108" returns 108, while "12a" or an empty box replaces the
			// text with "Invalid Entry" and returns 0, so later calls also return 0 until the user
			// retypes the value. Negative numbers parse and are returned unchanged.
			if(int.TryParse(levelHeightBox.Text, out height)){
				return height;
			}
			levelHeightBox.Text = "Invalid Entry";
			return 0;
			
		}

		public int GetLevelWidth()
		{
			int width = 0;
			// Same parsing rule as GetLevelHeight, applied to the width box.
			if(int.TryParse(levelWidthBox.Text, out width)){
				return width;
			}
			levelWidthBox.Text = "Invalid Entry";
			return 0;
		}


		private void SaySomething(object sender, TouchEventArgs e)
		{
			// Only the release of the primary touch writes to the console.
			if(e.TouchEvents.PrimaryTouchEvent.Type == TouchEventType.Up){
				Console.WriteLine("hi");
			}

		}

		public void SetButtonAction(EventHandler<TouchEventArgs> handler)
		{
			// Handlers add up; calling this twice runs both handlers on each press.
			finishLevelCreateButton.ButtonAction += handler;
		}
		
		public void ShowError(string error)
		{
			errorOutput.Text = error;
		}



	}

	
}
