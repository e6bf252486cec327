// Stand-in for the PlayStation Mobile SDK: the enumerations of Sce.PlayStation.HighLevel.UI that the game uses.
using System;

namespace Sce.PlayStation.HighLevel.UI
{
	public enum LayoutOrientation
	{
		Portrait,
		Landscape,
		Horizontal,
		Vertical
	}

	[Flags]
	public enum Anchors
	{
		None = 0,
		Top = 1 << 0,
		Bottom = 1 << 1,
		Height = 1 << 2,
		Left = 1 << 3,
		Right = 1 << 4,
		Width = 1 << 5
	}

	// In this order the pivot's share of the width is (value % 3) / 2 and of the height value / 3.
	public enum PivotType
	{
		TopLeft,
		TopCenter,
		TopRight,
		BottomLeft,
		BottomCenter,
		BottomRight
	}

	public enum LineBreak
	{
		Character,
		Word
	}

	public enum HorizontalAlignment
	{
		Left,
		Center,
		Right
	}

	public enum VerticalAlignment
	{
		Bottom
	}

	public enum ButtonStyle
	{
		Image,
		Custom
	}

	public enum CheckBoxStyle
	{
		Custom
	}

	public enum ImageScaleType
	{
		Stretch,
		Center,
		AspectInside
	}

	public enum FourWayDirection
	{
		Left,
		Right,
		Up,
		Down,
		TopToBottom
	}

	public enum DialogBackgroundStyle
	{
		Custom
	}

	public enum ScrollBarVisibility
	{
		Visible
	}

	public enum TouchEventType
	{
		Down,
		Move,
		Up
	}

	public enum SystemImageAsset
	{
		CheckBoxUncheckedNormal,
		CheckBoxCheckedNormal,
		CheckBoxUncheckedPressed,
		CheckBoxCheckedPressed,
		CheckBoxUncheckedDisabled,
		CheckBoxCheckedDisabled
	}
}
