/*
 * Lets the user pick a level piece and set its per-piece options. The category popup selects an
 * index range inside pieceNames, the arrow labels step pieceIndex through that range, and every
 * change passes through WrapPieceIndex before RefreshPanelOptions, which shows the piece name and
 * only the controls that piece uses. The goal checkbox appears for the block pieces, and the
 * vertical checkbox and flight distance slider appear for the flying enemy. Callers read the
 * result through GetPieceIndex, GoalCheck, VerticalCheck and DistanceSlider.
 */
using System;
using System.Collections.Generic;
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
	public class ObjectEditPanel : Panel
    {

        /// <summary>
        /// One-based index into pieceNames; must stay inside the range that WrapPieceIndex allows
        /// for the selected category.
        /// </summary>
        private int pieceIndex = 1;

        /// <summary>
        /// Goal option, shown only for the block pieces 1 to 23.
        /// </summary>
        private Label goalLabel;
        private CheckBox goalCheck;

        /// <summary>
        /// Shown, together with the flight distance controls, only for piece 26.
        /// </summary>
        private Label verticalLabel;
        private CheckBox verticalCheck;

        private Slider flightDistanceSlider;
        private Label flightDistanceLabel;
        private Label flightDistanceValue;

        private PopupList category;

        private Label pieceName;
        private int pieceWidth;
        private int pieceHeight;
        private string pieceType;
        private string pieceTexture;

        /// <summary>
        /// Zero-based position in the popup list; WrapPieceIndex maps each value from 0 to 11 to a
        /// piece range.
        /// </summary>
        public int selectedCategory { get { return category.SelectedIndex; } }

		// Piece index and indexz commence at 1. If piece index is changed, don't forget to change this too!
		private string[] pieceNames = {"1x1 a", "1x1 b",
			"3x1 Grass", "3x1 Ground", 
			"3x2 Rocks", "3x2 Rocks Grassy", "3x2 Rocks Shale", "3x2 Rocks Blue", "3x2 Rocks Brown", "3x2 Rocks Silver", "3x2 Rocks Evil", "3x2 Rocks Left", "3x2 Rocks Middle", "3x2 Rocks Right", "3x2 Rocks Single",
			"3x2 Glyphs Left", "3x2 Glyphs Middle", "3x2 Glyphs Right", "3x2 Glyphs Single", "3x2 GrGlyphs Left", "3x2 GrGlyphs Middle", "3x2 GrGlyphs Right", "3x2 GrGlyphs Single",
			"1x1 Death", "Enemy", "Flying Enemy", "Collectibone", "2x1 Spring",
			"Sticker top left", "Sticker top", "Sticker top right", "Sticker left", "Sticker middle", "Sticker right", "Sticker bottom left", "Sticker bottom", "Sticker bottom right",
			"Sticker left right", "Sticker top bottom", "Sticker 3x2", "Sticker 3x3 window",
			"1x5 left edge", "1x5 right edge", "3x3", "5x5", "3x3 Column", "5x10 Column", "6x6 Big Window", "6x6 Four Windows", "5x7 Tall Window",
			"8x10 Column", "17x9 Huge Window", "18x9 Little Windows", "18x9 Little Windows Fewer", "20x9 Tall Window",
			"9x6 Stairs Left", "9x6 Stairs Right",
			"Column topper 5x1", "Column topper 8x1"};
		
			
        /// <summary>
        /// Tappable arrow labels in the bottom corners that step pieceIndex down and up.
        /// </summary>
        private Label prevObject;
        private Label nextObject;

        /// <summary>
        /// Right-aligned label that shows the name of the current piece.
        /// </summary>
        private Label pieceNameDisplay;

        public ObjectEditPanel()
        {

            // With a top-right pivot, the position the parent assigns refers to this panel's
            // top-right corner.
            PivotType = PivotType.TopRight;
            BackgroundColor = new UIColor(0.1f, 0.1f, 0.9f, 0.5f);
            SetSize(250, 250);
		

            Label title = new Label();
            title.PivotType = PivotType.TopCenter;
			title.HorizontalAlignment = HorizontalAlignment.Center;
            title.SetPosition(Width / 2, 0);
            title.Text = "Object Edit Panel";
			

            category = new PopupList();
            category.SetPosition(0, 0);
            category.ListItems.Clear();
            // The order of these entries must match the cases in WrapPieceIndex, which reads
            // SelectedIndex to choose the range.
            category.ListItems.AddRange(new string[] { "1x1 blocks", "3x1 blocks", "3x2 standalone blocks", "3x2 rocks pattern", "3x2 glyphs pattern", "3x2 grass glyphs pattern", "death block", "enemies", "collectibone", "spring", "stickers", "big stickers" });
			// Changing category wraps the current index into the new range and refreshes the
			// display.
			category.SelectionChanged += OnSelectionChanged;

            //Arrows around piece name that increment/decrement pieceIndex
            prevObject = new Label();
			prevObject.HorizontalAlignment = HorizontalAlignment.Left;
            prevObject.Text = "<-";
            prevObject.PivotType = PivotType.BottomLeft;
            prevObject.TouchEventReceived += PreviousPiece;

            nextObject = new Label();
			nextObject.HorizontalAlignment = HorizontalAlignment.Right;
            nextObject.Text = "->";
            nextObject.PivotType = PivotType.BottomRight;
            nextObject.TouchEventReceived += NextPiece;


            // Arrows sit in the bottom corners; pieceNameDisplay is placed one arrow height above
            // them.
            prevObject.SetPosition(0, Height );
            nextObject.SetPosition(Width , Height );


            goalCheck = new CheckBox();
            goalCheck.PivotType = PivotType.TopLeft;
            goalCheck.Style = CheckBoxStyle.Custom;
			//Use system checkboxes because my images are in Assets and don't really work
			goalCheck.CustomCheckBoxImage = new CustomCheckBoxImageSettings();
			goalCheck.CustomCheckBoxImage.NormalUncheckedImage = new ImageAsset(SystemImageAsset.CheckBoxUncheckedNormal);
			goalCheck.CustomCheckBoxImage.NormalCheckedImage = new ImageAsset(SystemImageAsset.CheckBoxCheckedNormal);
			goalCheck.CustomCheckBoxImage.PressedCheckedImage = new ImageAsset (SystemImageAsset.CheckBoxCheckedPressed);
			goalCheck.CustomCheckBoxImage.PressedUncheckedImage = new ImageAsset (SystemImageAsset.CheckBoxUncheckedPressed);
			goalCheck.CustomCheckBoxImage.DisabledCheckedImage = new ImageAsset (SystemImageAsset.CheckBoxCheckedDisabled);
			goalCheck.CustomCheckBoxImage.DisabledUncheckedImage = new ImageAsset (SystemImageAsset.CheckBoxUncheckedDisabled);

            goalCheck.SetSize(25, 25);
            // The goal and vertical checkboxes sit at different heights, with their labels 30
            // units to the right, but only one of them is visible at a time.
            goalCheck.SetPosition(0, 175);

            verticalCheck = new CheckBox();
            verticalCheck.PivotType = PivotType.TopLeft;
            verticalCheck.Style = CheckBoxStyle.Custom;
			verticalCheck.CustomCheckBoxImage = new CustomCheckBoxImageSettings();
			verticalCheck.CustomCheckBoxImage.NormalUncheckedImage = new ImageAsset(SystemImageAsset.CheckBoxUncheckedNormal);
			verticalCheck.CustomCheckBoxImage.NormalCheckedImage = new ImageAsset(SystemImageAsset.CheckBoxCheckedNormal);
			verticalCheck.CustomCheckBoxImage.PressedCheckedImage = new ImageAsset (SystemImageAsset.CheckBoxCheckedPressed);
			verticalCheck.CustomCheckBoxImage.PressedUncheckedImage = new ImageAsset (SystemImageAsset.CheckBoxUncheckedPressed);
			verticalCheck.CustomCheckBoxImage.DisabledCheckedImage = new ImageAsset (SystemImageAsset.CheckBoxCheckedDisabled);
			verticalCheck.CustomCheckBoxImage.DisabledUncheckedImage = new ImageAsset (SystemImageAsset.CheckBoxUncheckedDisabled);

            verticalCheck.SetSize(25, 25);
            verticalCheck.SetPosition(0, 140);



            flightDistanceSlider = new Slider();
            // Flight distance runs from 1 to 12 in whole steps. ValueChanging keeps the value
            // label current while the thumb is dragged.
            flightDistanceSlider.MinValue = 1;
            flightDistanceSlider.MaxValue = 12;
            flightDistanceSlider.SetPosition(0, 60);
            flightDistanceSlider.SetSize(170, 5);
            flightDistanceSlider.ValueChanging += UpdateSliderText;
            flightDistanceSlider.Step = 1.0f;


            goalLabel = new Label();
            goalLabel.Text = "Goal";
            goalLabel.SetPosition(30, 175);

            verticalLabel = new Label();
            verticalLabel.Text = "Vertical flying";
            verticalLabel.SetPosition(30,140);

            flightDistanceLabel = new Label();
            flightDistanceLabel.Text = "Flight distance";
            flightDistanceLabel.SetPosition(50, 40);


            flightDistanceValue = new Label();
            flightDistanceValue.SetPosition(180, 70);

            pieceNameDisplay = new Label();
            pieceNameDisplay.HorizontalAlignment = HorizontalAlignment.Right;
            // pieceIndex starts at 1, so the panel first shows "1x1 a".
            pieceNameDisplay.Text = pieceNames[pieceIndex - 1];
            pieceNameDisplay.PivotType = PivotType.BottomRight;
            pieceNameDisplay.SetPosition(Width, Height - nextObject.Height);

            AddChildLast(title);
            AddChildLast(category);
            AddChildLast(goalCheck);
            AddChildLast(verticalCheck);
            AddChildLast(flightDistanceSlider);
            AddChildLast(flightDistanceLabel);
            AddChildLast(flightDistanceValue);
            AddChildLast(goalLabel);
            AddChildLast(verticalLabel);
            AddChildLast(prevObject);
            AddChildLast(nextObject);
            AddChildLast(pieceNameDisplay);

			// Sets the starting control visibility for piece 1, which shows the goal checkbox. The
			// value label is filled here because ValueChanging fires only when the value changes.
			RefreshPanelOptions ();
            flightDistanceValue.Text = flightDistanceSlider.Value.ToString();
			
        }
		
		void PreviousPiece (object sender, TouchEventArgs e)
		{
			// Acting only on the Up event of the first touch makes one tap move one step.
			if (e.TouchEvents [0].Type != TouchEventType.Up) return;
			pieceIndex--;
			WrapPieceIndex ();
			RefreshPanelOptions ();
		}
		void NextPiece (object sender, TouchEventArgs e)
		{
			// Same tap rule as PreviousPiece, stepping forward.
			if (e.TouchEvents [0].Type != TouchEventType.Up) return;
			pieceIndex++;
			WrapPieceIndex ();
			RefreshPanelOptions ();
		}
		void WrapPieceIndex ()
		{
			// Fallback range, used when SelectedIndex matches no case.
			int min = 1;
			int max = 41;
			// Each case gives the one-based bounds of a category inside pieceNames. For example,
			// case 2 covers 5 to 11, "3x2 Rocks" to "3x2 Rocks Evil", and case 11 ends at 59, the
			// last name.
			switch (category.SelectedIndex) {
			case 0:
				min = 1;
				max = 2;
				break;
			case 1:
				min = 3;
				max = 4;
				break;
			case 2:
				min = 5;
				max = 11;
				break;
			case 3:
				min = 12;
				max = 15;
				//12, 13, 14, 15 = to-left, middle, to-right, single
				break;
			case 4:
				min = 16;
				max = 19;
				break;
			case 5:
				min = 20;
				max=23;
				break;
			case 6:
				min = 24;
				max = 24;
				break;
			case 7:
				min = 25;
				max = 26;
				break;
			case 8:
				min = 27;
				max = 27;
				break;
			case 9:
				min = 28;
				max = 28;
				break;
			case 10:
				min = 29;
				max = 39;
				break;
			case 11:
				min = 40;
				max = 59;
				break;

			}

			// Wrapping jumps to the opposite end. In category 2, next from 11 gives 12, which
			// becomes 5, and previous from 5 gives 4, which becomes 11. On a category change the
			// old index may lie far outside the new range: moving from index 2 to category 3 sets
			// it to 15, the range maximum, not 12.
			if (pieceIndex < min)
				pieceIndex = max;
			if (pieceIndex > max)
				pieceIndex = min;
		}

        /// <summary>
        /// One-based, and already wrapped into the selected category's range.
        /// </summary>
        public int GetPieceIndex()
        {
            return pieceIndex;

        }

        public bool GoalCheck()
        {
            return goalCheck.Checked;
        }

        public bool VerticalCheck()
        {
            return verticalCheck.Checked;
        }

        /// <summary>
        /// Whole numbers from 1 to 12, returned as a float.
        /// </summary>
        public float DistanceSlider()
        {
            return flightDistanceSlider.Value;
        }


        private void RefreshPanelOptions()
        {
			// An index outside 1 to 59 would throw here, so every caller wraps the index first.
			pieceNameDisplay.Text = pieceNames[pieceIndex - 1];

			// Blocks 1 to 23 show only the goal option. Piece 26, the flying enemy, shows only the
			// vertical and flight distance options. All other pieces hide every option.
			switch (pieceIndex) {
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6: 
			case 7:
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
			case 16:
			case 17:
			case 18:
			case 19:
			case 20:
			case 21:
			case 22:
			case 23:
				verticalCheck.Visible = false;
				goalCheck.Visible = true;
				verticalLabel.Visible = false;
				goalLabel.Visible = true;
				flightDistanceSlider.Visible = false;
				flightDistanceLabel.Visible = false;
				flightDistanceValue.Visible = false;
				break;
			case 26:
				verticalCheck.Visible = true;
				goalCheck.Visible = false;
				verticalLabel.Visible = true;
				goalLabel.Visible = false;
				flightDistanceSlider.Visible = true;
				flightDistanceLabel.Visible = true;
				flightDistanceValue.Visible = true;
				break;
			case 24:
			case 25:
			case 27:
			case 28:
			case 29:
			case 30:
			case 31:
			case 32:
			case 33:
			case 34:
			case 35:
			case 36:
			case 37:
			case 38:
			case 39:
			case 40:
			case 41:
			case 42:
			case 43:
			case 44:
			case 45:
			case 46:
			case 47:
			case 48:
			case 49:
			case 50:
			case 51:
			case 52:
			case 53:
			case 54:
			case 55:
			case 56:
			case 57:
			case 58:
			case 59:
				verticalCheck.Visible = false;
				goalCheck.Visible = false;
				verticalLabel.Visible = false;
				goalLabel.Visible = false; 
				flightDistanceSlider.Visible = false;
				flightDistanceLabel.Visible = false;
				flightDistanceValue.Visible = false;
				break;
			// Leaves visibility as it was, though wrapped indexes always fall within 1 to 59.
			default:
				break;
			}
		}

        private void UpdateSliderText(object sender, SliderValueChangeEventArgs e)
        {
            // Reads the slider itself rather than the event arguments.
            flightDistanceValue.Text = flightDistanceSlider.Value.ToString();
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
			// The order matters: the index must be wrapped before the refresh reads pieceNames.
			WrapPieceIndex ();
			RefreshPanelOptions ();
			
		}
	}
}
