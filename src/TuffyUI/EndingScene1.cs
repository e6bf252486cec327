/*
 * Shows one image box on a UI scene and lets callers flip its picture between two victory images.
 * The constructor builds the widget in the horizontal layout with the first image showing.
 * ToggleImage then alternates the box between two preloaded assets, and showingImage1 records
 * which one is up. SetWidgetLayout stores the orientation it applied in _currentLayoutOrientation.
 */
using System;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.HighLevel.UI;

namespace TuffyUI
{
    public class EndingScene1 : Scene
    {
    private ImageBox ImageBox_1;
    private LayoutOrientation _currentLayoutOrientation;


    private void InitializeWidget()
    {
        InitializeWidget(LayoutOrientation.Horizontal);
    }

    /// <summary>
    /// Creates the image box and attaches it to the root before SetWidgetLayout runs, because that
    /// method sizes and positions ImageBox_1 and would fail on a null field.
    /// </summary>
    private void InitializeWidget(LayoutOrientation orientation)
    {
        this.ImageBox_1 = new ImageBox();
        ImageBox_1.Name = "ImageBox_1";
        this.RootWidget.AddChildLast(ImageBox_1);

        this.ImageBox_1.Image = new ImageAsset(@"/Application/assets/UI/victory1.png");
        this.ImageBox_1.ImageScaleType = ImageScaleType.Center;


    SetWidgetLayout(orientation);
    UpdateLanguage();

    }

    /// <summary>
    /// Portrait gives a 544x960 design area with a 200x200 box at the origin. Every other
    /// orientation takes the default branch: a 960x544 area that the box fills completely.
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
            break;
        default:
            this.DesignWidth = 960.0000f;
            this.DesignHeight = 544.0000f;
            this.ImageBox_1.SetPosition(0.0000f, 0.0000f);
            this.ImageBox_1.SetSize(960.0000f, 544.0000f);
            this.ImageBox_1.Anchors = Anchors.None;
            this.ImageBox_1.Visible = true;
            break;
        }

        this._currentLayoutOrientation = orientation;
    }

    public void UpdateLanguage()
    {
    }

    private void onShowing(object sender, EventArgs e)
    {
        switch (this._currentLayoutOrientation)
        {
        case LayoutOrientation.Portrait:
            break;
        case LayoutOrientation.Horizontal:
            break;
        }
    }

    private void onShown(object sender, EventArgs e)
    {
        switch (this._currentLayoutOrientation)
        {
        case LayoutOrientation.Portrait:
            break;
        case LayoutOrientation.Horizontal:
            break;
        }
    }

        /// <summary>
        /// Field initializers run before the constructor body, so both assets exist before the
        /// first ToggleImage call.
        /// </summary>
        ImageAsset image1 = new ImageAsset(@"/Application/assets/UI/victory1.png");
        ImageAsset image2 = new ImageAsset(@"/Application/assets/UI/victory2.png");
            /// <summary>
            /// Starts true because InitializeWidget displays victory1, so the first ToggleImage
            /// call switches to victory2.
            /// </summary>
            private bool showingImage1 = true;

        public EndingScene1()
        {
            InitializeWidget();
            
        }

        /// <summary>
        /// Each call flips the image and the flag together. From the initial state, one call shows
        /// victory2 and sets the flag false, and a second call shows image1 and sets it true.
        /// </summary>
        public void ToggleImage()
        {
            if (showingImage1)
            {
                this.ImageBox_1.Image = image2;
            }
            else
            {
                this.ImageBox_1.Image = image1;
            }
            showingImage1 = !showingImage1;
        }
    }
}
