/*
 * Completes the retry scene by building the widgets, then setting all four labels to a 48-point
 * Munro font. The play button is wired to call Retry on the Tuffy of the TuffLevel singleton. The
 * remaining methods write the final count, best score and new-best text, and can enable a slide
 * transition.
 */
using Tuffy;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

namespace TuffyUI
{
	public partial class RetryScene : Scene
	{
		public RetryScene ()
		{
			this.InitializeWidget ();
			var font = "/Application/assets/fonts/Munro.ttf";
			this.CountLabel.Font = new UIFont (font, 48, FontStyle.Regular);
			this.EpilogueLabel.Font = new UIFont (font, 48, FontStyle.Regular);
			this.BestLabel.Font = new UIFont (font, 48, FontStyle.Regular);
			this.NewBestLabel.Font = new UIFont (font, 48, FontStyle.Regular);

			PlayButton.ButtonAction += (sender, e) => TuffLevel.Instance.Tuffy.Retry ();
		}

		public void SetScore(uint score)
		{
			// Only a score of exactly 1 uses the singular "bone"; 0 gives "0 bones".
			if (score == 1) {
				this.CountLabel.Text = "Tuffy collected 1 bone . . .";
			} else {
				this.CountLabel.Text = "Tuffy collected " + score + " bones . . .";
			}
		}

		public void SetTopScore(uint score)
		{
			this.BestLabel.Text = "Best: " + score;
		}

		public void ShowNewBestScoreLabel()
		{
			this.NewBestLabel.Text = "New best!";
		}

		public void HideNewBestScoreLabel()
		{
			// Clearing the text hides the notice while the widget itself stays visible.
			this.NewBestLabel.Text = "";
		}

		/// <summary>
		/// Enables the slide transition when scene shown.
		/// </summary>
		public void EnableSlideTransition ()
		{
			Transition = new SlideTransition ();
		}
	}
}
