/*
 * Presents the end-of-game results screen: a black background panel, four centered text rows and a
 * play button that leads to the main menu. The constructor builds every widget in the horizontal
 * layout. It then swaps each label's 25-point system font for a 48-point font loaded from the
 * app's assets, and wires the button to replace the Director's scene with a new MainMenuScene.
 * Callers fill in the bones and time rows and may hide the epilogue through write-only properties;
 * until they do, the rows show the fixed text set in UpdateLanguage. The button is hidden as the
 * scene starts showing and slides in once it is shown.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;
using Tuffy;

namespace TuffyUI
{
    public class VictoryScene : Scene
    {
    private Panel sceneBackgroundPanel;
    private Label BonesLabel;
    private Label TimeLabel;
    private Label CongratsLabel;
    private Label EpilogueLabel;
    private Button PlayButton;
    private LayoutOrientation _currentLayoutOrientation;


    private void InitializeWidget()
    {
        InitializeWidget(LayoutOrientation.Horizontal);
    }

    /// <summary>
    /// Children are added to the root in creation order, background panel first and button last, so
    /// the panel comes before the labels and the button in the root's child list.
    /// </summary>
    private void InitializeWidget(LayoutOrientation orientation)
    {
        this.sceneBackgroundPanel = new Panel();
        sceneBackgroundPanel.Name = "sceneBackgroundPanel";
        this.BonesLabel = new Label();
        BonesLabel.Name = "BonesLabel";
        this.TimeLabel = new Label();
        TimeLabel.Name = "TimeLabel";
        this.CongratsLabel = new Label();
        CongratsLabel.Name = "CongratsLabel";
        this.EpilogueLabel = new Label();
        EpilogueLabel.Name = "EpilogueLabel";
        this.PlayButton = new Button();
        PlayButton.Name = "PlayButton";
        // Opaque black: all color channels are zero and alpha is 1.
        this.sceneBackgroundPanel.BackgroundColor = new UIColor(0.0000f, 0.0000f, 0.0000f, 1.0000f);
        this.RootWidget.AddChildLast(sceneBackgroundPanel);
        this.RootWidget.AddChildLast(BonesLabel);
        this.RootWidget.AddChildLast(TimeLabel);
        this.RootWidget.AddChildLast(CongratsLabel);
        this.RootWidget.AddChildLast(EpilogueLabel);
        this.RootWidget.AddChildLast(PlayButton);

        this.Showing += onShowing;
        this.Shown += onShown;

        this.BonesLabel.TextColor = new UIColor(1.0000f, 1.0000f, 1.0000f, 1.0000f);
        // This 25-point system font stays in place only until the constructor replaces it with the
        // 48-point font loaded from the assets folder.
        this.BonesLabel.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
        this.BonesLabel.LineBreak = LineBreak.Character;
        this.BonesLabel.HorizontalAlignment = HorizontalAlignment.Center;


        this.TimeLabel.TextColor = new UIColor(1.0000f, 1.0000f, 1.0000f, 1.0000f);
        this.TimeLabel.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
        this.TimeLabel.LineBreak = LineBreak.Character;
        this.TimeLabel.HorizontalAlignment = HorizontalAlignment.Center;


        this.CongratsLabel.TextColor = new UIColor(1.0000f, 1.0000f, 1.0000f, 1.0000f);
        this.CongratsLabel.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
        this.CongratsLabel.LineBreak = LineBreak.Character;
        this.CongratsLabel.HorizontalAlignment = HorizontalAlignment.Center;


        this.EpilogueLabel.TextColor = new UIColor(1.0000f, 1.0000f, 1.0000f, 1.0000f);
        this.EpilogueLabel.Font = new UIFont(FontAlias.System, 25, FontStyle.Regular);
        this.EpilogueLabel.LineBreak = LineBreak.Character;
        this.EpilogueLabel.HorizontalAlignment = HorizontalAlignment.Center;

        this.PlayButton.IconImage = new ImageAsset(@"/Application/assets/UI/buttonPlay.png");
        // The custom style with no background images leaves the icon image as the button's only
        // artwork.
        this.PlayButton.Style = ButtonStyle.Custom;
        this.PlayButton.CustomImage = new CustomButtonImageSettings
        {
            BackgroundNormalImage = null,
            BackgroundPressedImage = null,
            BackgroundDisabledImage = null,
            BackgroundNinePatchMargin = new NinePatchMargin(42, 27, 42, 27),
          };


    SetWidgetLayout(orientation);
    UpdateLanguage();

    }

    /// <summary>
    /// The default branch stacks the four labels as full-width rows, each 100 tall, at y 20, 120,
    /// 220 and 320. Each row starts where the one above ends, and the last ends at 420. The 72x72
    /// button at 848,447 ends at 920,519, leaving 40 units to the right edge and 25 to the bottom.
    /// Portrait uses a 544x960 area with 214-wide labels.
    /// </summary>
    public void SetWidgetLayout(LayoutOrientation orientation)
    {
        switch(orientation)
        {
        case LayoutOrientation.Portrait:
            this.DesignWidth = 544.0000f;
            this.DesignHeight = 960.0000f;
            this.sceneBackgroundPanel.SetPosition(0.0000f, 0.0000f);
            this.sceneBackgroundPanel.SetSize(544.0000f, 960.0000f);
            // Anchoring on all four edges lets the panel follow the root's edges, so the black
            // backdrop keeps covering the scene when its size differs from the design size.
            this.sceneBackgroundPanel.Anchors = Anchors.Top | Anchors.Bottom | Anchors.Left | Anchors.Right;
            this.sceneBackgroundPanel.Visible = true;
            this.BonesLabel.SetPosition(340.0000f, 124.0000f);
            this.BonesLabel.SetSize(214.0000f, 36.0000f);
            this.BonesLabel.Anchors = Anchors.None;
            this.BonesLabel.Visible = true;
            this.TimeLabel.SetPosition(0.0000f, 120.0000f);
            this.TimeLabel.SetSize(214.0000f, 36.0000f);
            this.TimeLabel.Anchors = Anchors.None;
            this.TimeLabel.Visible = true;
            this.CongratsLabel.SetPosition(0.0000f, 220.0000f);
            this.CongratsLabel.SetSize(214.0000f, 36.0000f);
            this.CongratsLabel.Anchors = Anchors.None;
            this.CongratsLabel.Visible = true;
            this.EpilogueLabel.SetPosition(0.0000f, 320.0000f);
            this.EpilogueLabel.SetSize(214.0000f, 36.0000f);
            this.EpilogueLabel.Anchors = Anchors.None;
            this.EpilogueLabel.Visible = true;
            this.PlayButton.SetPosition(560.0000f, 424.0000f);
            this.PlayButton.SetSize(214.0000f, 56.0000f);
            this.PlayButton.Anchors = Anchors.None;
            this.PlayButton.Visible = true;
            break;
        default:
            this.DesignWidth = 960.0000f;
            this.DesignHeight = 544.0000f;
            this.sceneBackgroundPanel.SetPosition(0.0000f, 0.0000f);
            this.sceneBackgroundPanel.SetSize(960.0000f, 544.0000f);
            this.sceneBackgroundPanel.Anchors = Anchors.Top | Anchors.Bottom | Anchors.Left | Anchors.Right;
            this.sceneBackgroundPanel.Visible = true;
            this.BonesLabel.SetPosition(0.0000f, 20.0000f);
            this.BonesLabel.SetSize(960.0000f, 100.0000f);
            this.BonesLabel.Anchors = Anchors.None;
            this.BonesLabel.Visible = true;
            this.TimeLabel.SetPosition(0.0000f, 120.0000f);
            this.TimeLabel.SetSize(960.0000f, 100.0000f);
            this.TimeLabel.Anchors = Anchors.None;
            this.TimeLabel.Visible = true;
            this.CongratsLabel.SetPosition(0.0000f, 220.0000f);
            this.CongratsLabel.SetSize(960.0000f, 100.0000f);
            this.CongratsLabel.Anchors = Anchors.None;
            this.CongratsLabel.Visible = true;
            this.EpilogueLabel.SetPosition(0.0000f, 320.0000f);
            this.EpilogueLabel.SetSize(960.0000f, 100.0000f);
            this.EpilogueLabel.Anchors = Anchors.None;
            this.EpilogueLabel.Visible = true;
            this.PlayButton.SetPosition(848.0000f, 447.0000f);
            this.PlayButton.SetSize(72.0000f, 72.0000f);
            this.PlayButton.Anchors = Anchors.None;
            this.PlayButton.Visible = true;
            break;
        }

        this._currentLayoutOrientation = orientation;
    }

    /// <summary>
    /// BonesText and TimeText overwrite the first two texts set here; the congratulation and
    /// epilogue lines keep theirs.
    /// </summary>
    public void UpdateLanguage()
    {
        this.Title = "VictoryScene";
        this.BonesLabel.Text = "# xx";
        this.TimeLabel.Text = "Clear time: mmm:ss";
        this.CongratsLabel.Text = "Congratulations!";
        this.EpilogueLabel.Text = "No one saw Tuffy ever again.";
    }

    /// <summary>
    /// Hiding the button before the transition means it appears only through the slide-in started
    /// by onShown. Both branches do the same thing.
    /// </summary>
    private void onShowing(object sender, EventArgs e)
    {
        switch (this._currentLayoutOrientation)
        {
        case LayoutOrientation.Portrait:
            this.PlayButton.Visible = false;
            break;
        default:
            this.PlayButton.Visible = false;
            break;
        }
    }

    /// <summary>
    /// Slides the button in from the top toward its laid-out position. Both branches start the same
    /// effect.
    /// </summary>
    private void onShown(object sender, EventArgs e)
    {
        switch (this._currentLayoutOrientation)
        {
        case LayoutOrientation.Portrait:
            {
                SlideInEffect slideInEffect = new SlideInEffect();
                slideInEffect.Widget = this.PlayButton;
                slideInEffect.MoveDirection = FourWayDirection.TopToBottom;
                slideInEffect.Start();
            }
            break;
        default:
            {
                SlideInEffect slideInEffect = new SlideInEffect();
                slideInEffect.Widget = this.PlayButton;
                slideInEffect.MoveDirection = FourWayDirection.TopToBottom;
                slideInEffect.Start();
            }
            break;
        }
    }

        public string BonesText { set { BonesLabel.Text = value; } }
        public string TimeText { set { TimeLabel.Text = value; } }
        /// <summary>
        /// SetWidgetLayout sets EpilogueLabel.Visible back to true, so a later layout call undoes a
        /// false written here.
        /// </summary>
        public bool EpilogueVisible { set { EpilogueLabel.Visible = value; } }

        public VictoryScene()
        {
            // Must come first: the font and button lines below dereference the widgets that
            // InitializeWidget creates.
            InitializeWidget();

            // Set custom font after initialization
            string fontPath = "/Application/assets/fonts/Munro.ttf";
            // Each label gets its own 48-point UIFont loaded from the same file path.
            BonesLabel.Font = new UIFont(fontPath, 48, FontStyle.Regular);
            TimeLabel.Font = new UIFont(fontPath, 48, FontStyle.Regular);
            CongratsLabel.Font = new UIFont(fontPath, 48, FontStyle.Regular);
            EpilogueLabel.Font = new UIFont(fontPath, 48, FontStyle.Regular);

            // The handler builds a fresh MainMenuScene on every press and hands it to the
            // GameEngine2D Director, which replaces its current scene with it.
            PlayButton.ButtonAction += (sender, e) =>
            {
                Sce.PlayStation.HighLevel.GameEngine2D.Director.Instance.ReplaceScene(new Tuffy.MainMenuScene());
            };
        }
    }
}
