/*
 * Builds a loading screen of a full-size image and a progress bar, shown with a cross-fade
 * transition. The constructor lays the widgets out horizontally; in that layout the image is
 * hidden and only the bar is visible. When the scene starts showing, the bar is hidden, and once
 * the scene is fully shown a fade-in effect brings it back. Callers drive the bar through the
 * write-only Progress property.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

namespace TuffyUI
{
    public class LoadingScene : Scene
    {
    private ImageBox ImageBox_1;
    private ProgressBar ProgressBar_1;
    private LayoutOrientation _currentLayoutOrientation;


    private void InitializeWidget()
    {
        InitializeWidget(LayoutOrientation.Horizontal);
    }

    private void InitializeWidget(LayoutOrientation orientation)
    {
        this.ImageBox_1 = new ImageBox();
        ImageBox_1.Name = "ImageBox_1";
        this.ProgressBar_1 = new ProgressBar();
        ProgressBar_1.Name = "ProgressBar_1";
        this.RootWidget.AddChildLast(ImageBox_1);
        this.RootWidget.AddChildLast(ProgressBar_1);

        this.Transition = new CrossFadeTransition();
        // The handlers read _currentLayoutOrientation, which SetWidgetLayout below sets before
        // either event can fire.
        this.Showing += onShowing;
        this.Shown += onShown;

        this.ImageBox_1.Image = new ImageAsset(@"/Application/assets/UI/loading.png");
        this.ImageBox_1.ImageScaleType = ImageScaleType.Center;


    SetWidgetLayout(orientation);
    UpdateLanguage();

    }

    /// <summary>
    /// In the default branch the bar spans x 18 to 940 of the 960 width and y 520 to 536 of 544, a
    /// thin strip near the bottom edge. Portrait places a 362-wide bar at x 148, y 400.
    /// </summary>
    public void SetWidgetLayout(LayoutOrientation orientation)
    {
        switch(orientation)
        {
        case LayoutOrientation.Portrait:
            this.DesignWidth = 544.0000f;
            this.DesignHeight = 960.0000f;
            this.ImageBox_1.SetPosition(0.0000f, 0.0000f);
            this.ImageBox_1.SetSize(200.0000f, 200.0000f);
            this.ImageBox_1.Anchors = Anchors.None;
            this.ImageBox_1.Visible = true;
            this.ProgressBar_1.SetPosition(148.0000f, 400.0000f);
            this.ProgressBar_1.SetSize(362.0000f, 16.0000f);
            this.ProgressBar_1.Anchors = Anchors.Height;
            this.ProgressBar_1.Visible = true;
            break;
        default:
            this.DesignWidth = 960.0000f;
            this.DesignHeight = 544.0000f;
            this.ImageBox_1.SetPosition(0.0000f, 0.0000f);
            this.ImageBox_1.SetSize(960.0000f, 544.0000f);
            this.ImageBox_1.Anchors = Anchors.None;
            // The loading image is hidden in this layout, leaving the bar as the only visible
            // widget.
            this.ImageBox_1.Visible = false;
            this.ProgressBar_1.SetPosition(18.0000f, 520.0000f);
            this.ProgressBar_1.SetSize(922.0000f, 16.0000f);
            this.ProgressBar_1.Anchors = Anchors.Height;
            this.ProgressBar_1.Visible = true;
            break;
        }

        this._currentLayoutOrientation = orientation;
    }

    public void UpdateLanguage()
    {
        this.Title = "LoadingScene";
    }

    /// <summary>
    /// Hiding the bar before the transition gives the fade-in started in onShown an invisible
    /// starting point. Both branches do the same thing.
    /// </summary>
    private void onShowing(object sender, EventArgs e)
    {
        switch (this._currentLayoutOrientation)
        {
        case LayoutOrientation.Portrait:
            this.ProgressBar_1.Visible = false;
            break;
        default:
            this.ProgressBar_1.Visible = false;
            break;
        }
    }

    private void onShown(object sender, EventArgs e)
    {
        switch (this._currentLayoutOrientation)
        {
        case LayoutOrientation.Portrait:
            {
                FadeInEffect fadeInEffect = new FadeInEffect();
                fadeInEffect.Widget = this.ProgressBar_1;
                fadeInEffect.Start();
            }
            break;
        default:
            {
                FadeInEffect fadeInEffect = new FadeInEffect();
                fadeInEffect.Widget = this.ProgressBar_1;
                fadeInEffect.Start();
            }
            break;
        }
    }

        /// <summary>
        /// Write-only: the value goes straight to the progress bar, so callers cannot read it back
        /// from the scene.
        /// </summary>
        public float Progress { set { ProgressBar_1.Progress = value; } }

        public LoadingScene()
        {
            InitializeWidget();
        }
    }
}
