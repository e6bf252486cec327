/*
 * Runs an in-game level editor. The constructor lists every file in the save directory in a
 * selectable list. Load reads the chosen file as XML, and Create New collects a name and a size;
 * both paths build four layer nodes, a TuffLevel, a playable-area overlay and the editing
 * controls. After that, each tap lifted on the full-screen placement panel either erases matching
 * items under the finger or places the piece chosen in the object edit panel at the snapped block
 * position. Save & Play serialises the level and swaps in a GameScene; a path given to the
 * constructor is loaded only when OnEnter runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Sce.PlayStation.Core;
using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.HighLevel.UI;
using Label = Sce.PlayStation.HighLevel.UI.Label;


namespace Tuffy
{
	/// <summary>
	/// Works with two scene graphs at once: uiScene holds the panels and buttons and is installed
	/// globally through UISystem, while this GameEngine2D scene owns the level's layer nodes and
	/// Camera2D.
	/// </summary>
	public class LevelEditScene : Sce.PlayStation.HighLevel.GameEngine2D.Scene
	{
	
		// File System
		private const string SaveDirectory = "/Documents/";
		/// <summary>
		/// Wrapped around the level name with SaveDirectory in PlayLevel, so a level named "cave"
		/// gets the path "/Documents/cave.level".
		/// </summary>
		private const string LevelExtension = ".level";
		private const string IncludedLevelDirectory = "/Application/assets/data/levels/";
		
		// LoadPanel
		private Sce.PlayStation.HighLevel.UI.Panel loadPanel;
		/// <summary>
		/// Sits on loadPanel; its action loads whatever selectedLevelPath currently holds.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.Button loadButton;
		
		/// <summary>
		/// Shows one row per entry of savedLevels. Rows are built blank by ListItemCreator and
		/// given their text by ListItemUpdator.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.ListPanel listPanel;
		private Sce.PlayStation.HighLevel.UI.Panel createNewLevelPanel;
		private Sce.PlayStation.HighLevel.UI.EditableText levelNameBox;
		private Sce.PlayStation.HighLevel.UI.EditableText levelWidthBox;
		private Sce.PlayStation.HighLevel.UI.EditableText levelHeightBox;
		private Sce.PlayStation.HighLevel.UI.Button finishLevelCreateButton;
		/// <summary>
		/// Holds the full path of the row last selected in the list. PlayLevel later overwrites it
		/// with the save path built from the level name.
		/// </summary>
		private string selectedLevelPath;

		/// <summary>
		/// A single section whose item count decides how many rows listPanel asks the updater to
		/// fill.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.ListSectionCollection section;
		/// <summary>
		/// Row indices from listPanel index straight into this array, both in the selection handler
		/// and in the row updater.
		/// </summary>
		private string[] savedLevels;

		/// <summary>
		/// Stays null until CreateNewLevel or LoadLevelFromPath runs. OPPClick, PlaceBlock and
		/// SaveLevel all dereference it, so they only work once a level exists.
		/// </summary>
		private TuffLevel loadedLevel;
		
		/// <summary>
		/// The four layers are rebuilt on every load or create and are added to the scene in the
		/// order background, action, tuffyLayer, foreground. The playable-area sprite goes into
		/// background.
		/// </summary>
		private TuffNode background;
		private TuffNode action;
		private TuffNode tuffyLayer;
		private TuffNode foreground;
		
		/// <summary>
		/// Supplies the editing choices: the erase category, the piece index, and the goal,
		/// vertical and distance settings used when placing.
		/// </summary>
		private ObjectEditPanel oep;
		
		/// <summary>
		/// Exists only between the Create New tap and a successful CreateNewLevel. After that it is
		/// removed from the UI and set to null.
		/// </summary>
		private NewLevelPanel nlp;
	
		private Sce.PlayStation.HighLevel.UI.Scene uiScene;
		
		/// <summary>
		/// Covers the whole 960x544 screen with a faint tint so that every tap reaches OPPClick.
		/// </summary>
		private Sce.PlayStation.HighLevel.UI.Panel objectPlacementPanel;
		
		private Sce.PlayStation.HighLevel.UI.Button saveButton;
		private Sce.PlayStation.HighLevel.UI.Button playButton;
		
		/// <summary>
		/// A 1x1 white sprite stretched to the level's size and drawn in translucent blue to mark
		/// the editable bounds.
		/// </summary>
		private SpriteTile playableArea;
		
		/// <summary>
		/// Set from the constructor argument. Besides triggering the load in OnEnter, a non-null
		/// value also makes LoadLevelFromPath restore the camera centre from
		/// Game.Instance.cameraPosition.
		/// </summary>
		private string quickLoadPath;
		
		public LevelEditScene (string lvlPath = null)
		{	
			// A null result falls back to an empty section, so the list simply shows no rows.
			savedLevels = RetrieveSavedLevelPaths();
			if(savedLevels == null) {
				Console.WriteLine("null");
				section = new ListSectionCollection(){new ListSection()};
			} else {
				Console.WriteLine("not null");
			section = new ListSectionCollection(){ new ListSection("Custom Levels", savedLevels.Length)};
			}
			Camera.SetViewFromViewport();
			
			uiScene = new Sce.PlayStation.HighLevel.UI.Scene ();
			loadPanel = new Panel ();
			uiScene.RootWidget.AddChildLast (loadPanel);
			
			loadButton = new Button ();
			// Both load-screen buttons sit at y 480, just below the list, which spans y 60 to 460.
			loadButton.SetPosition (0.0f, 480f);
			loadButton.Text = "Load";
			loadButton.ButtonAction += LoadLevel;
			
			listPanel = new Sce.PlayStation.HighLevel.UI.ListPanel ();
			listPanel.SetPosition (0.0f, 60.0f);
			listPanel.SetSize (480.0f, 400.0f);
			listPanel.Anchors = Sce.PlayStation.HighLevel.UI.Anchors.Top
				| Sce.PlayStation.HighLevel.UI.Anchors.Height
				| Sce.PlayStation.HighLevel.UI.Anchors.Left
				| Sce.PlayStation.HighLevel.UI.Anchors.Width;
			listPanel.Visible = true;
			// The creator only builds empty rows; the updater below fills in each row's text by
			// index, so the list can reuse rows.
			listPanel.SetListItemCreator (ListItemCreator);
			
			listPanel.SetListItemUpdater (ListItemUpdator);
			
			listPanel.SelectItemChanged += listPanel_SelectItemChanged;
			
	
			
			listPanel.Sections = section;
			
			
			listPanel.ScrollBarVisibility = Sce.PlayStation.HighLevel.UI.ScrollBarVisibility.Visible;
			listPanel.BackgroundColor = new Sce.PlayStation.HighLevel.UI.UIColor (0.12f, 0.12f, 0.12f, 1.0f);

			
			loadPanel.AddChildLast(listPanel);
			loadPanel.AddChildLast(loadButton);
			
			Button createNewLevelButton = new Button();
			createNewLevelButton.SetPosition(240.0f, 480f);
			createNewLevelButton.Text = "Create New";
			createNewLevelButton.ButtonAction += CreateNewLevelPanel;
			
			loadPanel.AddChildLast(createNewLevelButton);
			
		
			
			// Makes uiScene the active UI scene; without this call none of the load-screen widgets
			// would be shown or receive touches.
			Sce.PlayStation.HighLevel.UI.UISystem.SetScene (uiScene);
			
			
			
			// Only stored here; the actual load is left to OnEnter.
			quickLoadPath = lvlPath;
		}
		
		public override void OnEnter()
		{
			// The base call comes first so the scene has entered before any level is built into
			// it.
			base.OnEnter();
			Console.WriteLine("in OnEnter()");
			
			if (quickLoadPath != null)
			{
				LoadLevelFromPath(quickLoadPath);
			}
		}
		
		/// <summary>
		/// Validation checks width, then height, then name, and stops at the first failure. The
		/// error is shown on the panel, which stays open so the user can correct the input.
		/// </summary>
		private void CreateNewLevel(object sender, TouchEventArgs e)
		{
			if(nlp.GetLevelWidth() <= 0) {
				nlp.ShowError("Enter a valid width.");
				return;
			}
			if(nlp.GetLevelHeight() <= 0) {
				nlp.ShowError("Enter a valid height.");
				return;
			}
			if(nlp.GetLevelName().Length == 0) {
				nlp.ShowError("Enter a name for the level.");
				return;
			}
			
			GameObject cameraObject = new GameObject();
			// A TuffCamDpadMoved component is attached and bound to Camera2D, so the editor view
			// is moved through that controller.
			TuffCam cameraController = cameraObject.AddComponent<TuffCamDpadMoved>();
			cameraController.Camera = Camera2D;
			
			
			background = new TuffNode ();
			action = new TuffNode ();
			tuffyLayer = new TuffNode ();
			foreground = new TuffNode ();
			
			float screenWidthInBlocks = Game.Instance.graphics.Screen.Width / VariablesToFiddleWith.blockSize;
			float screenHeightInBlocks = Game.Instance.graphics.Screen.Height / VariablesToFiddleWith.blockSize;
			// Width and height are entered in screens and converted to whole blocks, rounding up.
			// With a 960-pixel screen and 48-pixel blocks, one screen is 20 blocks wide. A height
			// of 1 screen gives 544/48 = 11.3, which becomes 12 blocks.
			int widthInBlocks = (int)System.Math.Ceiling(nlp.GetLevelWidth() * screenWidthInBlocks);
			int heightInBlocks = (int)System.Math.Ceiling(nlp.GetLevelHeight() * screenHeightInBlocks);
			
			// The layer nodes must already be in the scene before TuffLevel is constructed,
			// because it receives them as the layers to build into.
			AddChild (background);
			AddChild (action);
			AddChild (tuffyLayer);
			AddChild (foreground);
			
			loadedLevel = new TuffLevel(nlp.GetLevelName(), widthInBlocks, heightInBlocks, background, action, tuffyLayer, foreground, this, cameraController);
			// The level's Tuffy object is disabled while editing. Play does not reuse this level;
			// it builds a new GameScene from the saved XML.
			loadedLevel.Tuffy.enabled = false;
			
			
			//Sets up playable area bounds visualization
			uiScene.RootWidget.RemoveChild(nlp);
			playableArea = ResourceManager.GetSprite("white1x1.png", 1, 1, false);
			
			playableArea.Pivot = new Vector2(0.0f, 0.0f);
			// Sized in world units as blocks times blockSize. With 48-pixel blocks, a 20x12 level
			// gives a 960x576 rectangle whose origin is at the bottom-left.
			playableArea.Quad.S = new Vector2(widthInBlocks*VariablesToFiddleWith.blockSize, heightInBlocks*VariablesToFiddleWith.blockSize);
			playableArea.Color = new Vector4(0.0f, 0.0f, 0.5f, 0.4f);
			
			nlp = null;
			
			// Added only after nlp has been removed, so the placement panel and the controls that
			// follow replace the creation form in the UI tree.
			objectPlacementPanel = new Panel();
			uiScene.RootWidget.AddChildLast(objectPlacementPanel);
			objectPlacementPanel.SetSize(960.0f, 544.0f);
			objectPlacementPanel.BackgroundColor = new UIColor(0.0f, 0.0f, 0.0f, 0.1f);
			objectPlacementPanel.TouchEventReceived += OPPClick;
			
			oep = new ObjectEditPanel();
			uiScene.RootWidget.AddChildLast(oep);
			// Placed at x 960, the right edge of the 960-wide layout used throughout this class.
			oep.SetPosition(960.0f, 0.0f);
			
			
			
			background.AddChild(playableArea);
			
			saveButton = new Button();
			saveButton.PivotType = PivotType.BottomLeft;
			saveButton.SetSize(128.0f, 64.0f);
			saveButton.Text = "Save";
			// With a bottom-left pivot, the save button's bottom edge sits 5 pixels above the 544
			// bottom.
			saveButton.SetPosition(5.0f, 544-5.0f);
			saveButton.TouchEventReceived += ClickSave;
			uiScene.RootWidget.AddChildLast(saveButton);
			
			playButton = new Button();
			playButton.PivotType = PivotType.BottomLeft;
			playButton.SetSize(128.0f, 64.0f);
			playButton.Text = "Save & Play";
			// Stacked directly above Save: its bottom is at 539 - 64 = 475.
			playButton.SetPosition(5.0f, 544-5.0f-saveButton.Height);
			playButton.TouchEventReceived += PlayLevel;
			uiScene.RootWidget.AddChildLast(playButton);
			
			
			
			loadButton = new Button ();
			
		}
		
		/// <summary>
		/// Returns the bottom-left corner of the block cell that contains the position, so every
		/// placement lands on the grid.
		/// </summary>
		private Vector2 PositionToBlockAlignedPosition(Vector2 position) 
		{
			// The cast truncates toward zero. With a block size of 48, (130, 70) becomes (96,
			// 48). A negative coordinate such as -10 maps to 0 rather than -48, so cells left of
			// or below the origin share the cell at zero.
			int column = (int)(position.X / VariablesToFiddleWith.blockSize);
			int row = (int)(position.Y / VariablesToFiddleWith.blockSize);
			return new Vector2(column*VariablesToFiddleWith.blockSize, row*VariablesToFiddleWith.blockSize);
		}
		
		private void PlayLevel(object sender, TouchEventArgs e) {
			// This check reads selectedLevelPath before the next line overwrites it. For a newly
			// created level with no row selected, the value stays null.
			if(Game.Instance.currentLevelEditPath == null) {
				Game.Instance.currentLevelEditPath = selectedLevelPath;
			}
			selectedLevelPath = SaveDirectory + loadedLevel.levelName + LevelExtension;
			// The freshly serialised document goes straight to GameScene; selectedLevelPath is not
			// used by SaveLevel.
			XmlDocument levelDoc = SaveLevel();
			TuffyUI.GameOverlay overlay = new TuffyUI.GameOverlay();
			// Installing the game overlay replaces uiScene, so none of the editor widgets receive
			// input any more.
			UISystem.SetScene(overlay);
			Director.Instance.ReplaceScene(new GameScene(levelDoc));
			
			// Runs after GameScene has been constructed and wakes the enemies of whichever level
			// TuffLevel.Instance refers to at that point.
			foreach(Enemy enemy in TuffLevel.Instance.Enemies){
			   enemy.WakeUp();
			}
			
			
			
		}
		
		/// <summary>
		/// Converts a UI touch into world space. For example, a tap at UI (480, 100) becomes clickY
		/// 444 and an offset of (0, 172) from the screen centre; with the camera centred at (1000,
		/// 300) this gives the world point (1000, 472). One UI pixel is treated as one world unit.
		/// </summary>
		private void OPPClick(object sender, TouchEventArgs e)
		{
			bool erasedItem = false;
			
			Vector2 windowSpaceClickPos = e.TouchEvents [0].WorldPosition;
			float clickX = windowSpaceClickPos.X;
			// UI coordinates grow downward while world coordinates grow upward, so Y is flipped
			// against the 544-pixel screen height.
			float clickY = 544.0f - windowSpaceClickPos.Y;
			
			Vector2 screenCentre = new Vector2(480.0f, 272.0f);
			
			Vector2 offsetFromScreenCentre = new Vector2(clickX, clickY) - screenCentre;
			
			
			Vector2 cameraSpaceClickPos = Camera2D.Center + offsetFromScreenCentre;
			
			
			Vector2 alignedCameraSpaceClickPos = PositionToBlockAlignedPosition(cameraSpaceClickPos);
			
			List<Collider> overlapData = new List<Collider>();
			// The overlap query runs for every touch event type, but its result is only used when
			// the touch is lifted.
			loadedLevel.staticGeometry.PointOverlaps(cameraSpaceClickPos, ref overlapData);
			
			// Down and move events are ignored; an edit happens only when the finger is lifted.
			if(e.TouchEvents[0].Type == TouchEventType.Up)
			{
				Console.WriteLine("---------------------");
				
				// The category selects which kind of item a tap may erase: 7 enemies, 8
				// collectibles, 10 and 11 stickers, and 0 to 6 and 9 platforms. Any other category
				// erases nothing, so every tap places.
				switch (oep.selectedCategory)
				{
				case 7:
					// Walks from the last index down. If Destroy removes the enemy from Enemies,
					// the entries not yet visited keep their indices. Every enemy whose rectangle
					// contains the point is erased, not just the first.
					for (int i = loadedLevel.Enemies.Count-1; i > -1; i--)
					{
						var currentEnemy = loadedLevel.Enemies[i];
						TuffRect enemyRect = currentEnemy.Collider.TransformedRectangle;
						if (enemyRect.PointIsInside(cameraSpaceClickPos.X, cameraSpaceClickPos.Y))
						{
							erasedItem = true;
							currentEnemy.Destroy();
							Console.WriteLine("erased enemy");
						}
					}
					break;
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
				case 9:
					if (overlapData.Count > 0)
					{
						for (int i = 0; i < overlapData.Count; i++)
						{
							LevelBlock block = overlapData[i].gameObject.GetComponent<LevelBlock>(); 
							if (block == null)
							{
								Console.WriteLine("did not erase object (is not a level block of any type)");
								continue;
							}
							// Stickers are skipped here and plain blocks are skipped in the
							// sticker case, so each category erases only its own kind of item even
							// where the two overlap.
							if (block.sticker)
							{
								Console.WriteLine("did not erase platform (is a sticker)");
								continue;
							}
							loadedLevel.RemovePlatformComplete (overlapData [i]);
							erasedItem = true;
							Console.WriteLine("erased platform");
						}		
					}
					break;
					
				case 10:
				case 11:
					if (overlapData.Count > 0)
					{
						for (int i = 0; i < overlapData.Count; i++)
						{
							LevelBlock block = overlapData[i].gameObject.GetComponent<LevelBlock>(); 
							if (block == null)
							{
								Console.WriteLine("did not erase object (is not a level block of any type)");
								continue;
							}
							if (!block.sticker)
							{
								Console.WriteLine("did not erase sticker (is a level block)");
								continue;
							}
							loadedLevel.RemoveStickerComplete(overlapData [i]);
							erasedItem = true;
							Console.WriteLine("erased sticker");
						}		
					}
					break;
					
					
				case 8:
					// The backward walk is needed because RemoveAt shifts every later entry down
					// by one.
					for (int i = loadedLevel.Collectibles.Count-1; i > -1; i--)
					{
						var currentCollectible = loadedLevel.Collectibles[i];
						if (currentCollectible.Collider.TransformedRectangle.PointIsInside(cameraSpaceClickPos.X, cameraSpaceClickPos.Y))
						{
							erasedItem = true;
							currentCollectible.Destroy();
							// The collectible's collider is also taken out of the level through
							// RemovePlatformComplete, in addition to being destroyed and dropped
							// from the list.
							TuffLevel.Instance.RemovePlatformComplete(currentCollectible.Collider);
							loadedLevel.Collectibles.RemoveAt(i);
							Console.WriteLine("erased collectible");
						}
					}
					break;
				}
				
				// A tap on an existing item of the chosen category erases it; a tap on empty space
				// places a piece. Any item erased in the same tap prevents placement.
				if (!erasedItem) 
				{
					// Uses the snapped position rather than the raw tap point, so pieces align to
					// the block grid.
					PlaceBlock(alignedCameraSpaceClickPos, oep.GetPieceIndex());
					Console.WriteLine("placed object");
				}
			
			}
			
		}
		
		/// <summary>
		/// Maps a piece index to a factory call on the level. An index that has no case, such as 0
		/// or anything above 59, places nothing.
		/// </summary>
		private void PlaceBlock(Vector2 position, int blockIndex) {
			// The goal flag is read for every index but only the 1x1, 3x1 and 3x2 block cases,
			// indices 1 to 23, pass it on.
			bool isGoal = oep.GoalCheck();
			
			switch(blockIndex) {
			case 1:
				loadedLevel.Make1x1Block(position, isGoal, "tilesets/grass/block1x1A.png", false);
				break;
			case 2:
				loadedLevel.Make1x1Block(position, isGoal, "tilesets/grass/block1x1B.png", false);
				break;
				
			case 3:
				loadedLevel.Make3x1Block(position, isGoal, "tilesets/grass/groundGrass3x1.png");
				break;
			case 4:
				loadedLevel.Make3x1Block(position, isGoal, "tilesets/grass/ground3X1.png");
				break;
			case 5:
				loadedLevel.Make3x2Block(position, isGoal, "tilesets/grass/3x2rocks.png");
				break;
			case 6:
				loadedLevel.Make3x2Block(position, isGoal, "tilesets/grass/3x2grassy.png");
				break;
			case 7:
				loadedLevel.Make3x2Block(position, isGoal, "tilesets/grass/3x2shale.png");
				break;
			case 8:
				loadedLevel.Make3x2Block(position, isGoal, "tilesets/grass/3x2blue.png");
				break;
			case 9:
				loadedLevel.Make3x2Block(position, isGoal, "tilesets/grass/3x2brown.png");
				break;
			case 10:
				loadedLevel.Make3x2Block(position, isGoal, "tilesets/grass/3x2silver.png");
				break;
			case 11:
				loadedLevel.Make3x2Block(position, isGoal, "tilesets/grass/3x2evil.png");
				break;
				
			case 12:
				loadedLevel.Make3x2Block(position, isGoal, "tilesets/grass/rocksLeft.png");
				break;
			case 13:
				loadedLevel.Make3x2Block(position, isGoal, "tilesets/grass/rocksMiddle.png");
                break;
			case 14:
				loadedLevel.Make3x2Block(position, isGoal, "tilesets/grass/rocksRight.png");
				break;
			case 15:
				loadedLevel.Make3x2Block(position, isGoal, "tilesets/grass/rocksSingle.png");
				break;
			case 16:
				loadedLevel.Make3x2Block(position, isGoal, "tilesets/grass/glyphsLeft.png");
				break;
			case 17:
				loadedLevel.Make3x2Block(position, isGoal, "tilesets/grass/glyphsMiddle.png");
                break;
			case 18:
				loadedLevel.Make3x2Block(position, isGoal, "tilesets/grass/glyphsRight.png");
				break;
			case 19:
				loadedLevel.Make3x2Block(position, isGoal, "tilesets/grass/glyphsSingle.png");
				break;
			case 20:
				loadedLevel.Make3x2Block(position, isGoal, "tilesets/grass/grassyGlyphsLeft.png");
				break;
			case 21:
				loadedLevel.Make3x2Block(position, isGoal, "tilesets/grass/grassyGlyphsMiddle.png");
                break;
			case 22:
				loadedLevel.Make3x2Block(position, isGoal, "tilesets/grass/grassyGlyphsRight.png");
				break;
			case 23:
				loadedLevel.Make3x2Block(position, isGoal, "tilesets/grass/grassyGlyphsSingle.png");
                break;
			case 24:
				loadedLevel.Make1x1DeathBlock(position.X, position.Y);
                break;
			case 25:
				// The enemy is shifted 16 units right of the cell corner and given a 120x104 size.
				loadedLevel.MakeEnemy(new Vector2(position.X+16.0f, position.Y), new Vector2(120.0f, 104.0f), "newsTuff/catGridBig.png");
				break;
			case 26:
				bool isVertical = oep.VerticalCheck();
				float distance = oep.DistanceSlider();
				// The vertical flag and travel distance are read from the edit panel only for this
				// flying enemy.
				loadedLevel.MakeFlyingEnemy(new Vector2(position.X+16.0f, position.Y), new Vector2(120.0f,104.0f), "newsTuff/catGridBig.png", isVertical, distance);
				break;
			case 27:
				loadedLevel.MakeCollectible(position, new Vector2(Collectible.graphicWidth, Collectible.graphicHeight), "newsTuff/collectibone.png");
				break;
			case 28:
				loadedLevel.Make2x1SpringBlock(position);
				break;
			
			case 29:
				// The two integers passed after the image path are forwarded to MakeSticker
				// exactly as written in each case.
				loadedLevel.MakeSticker(position, "stickers/stickerRockTopLeft.png", 1, 1);
				break;
			case 30:
				loadedLevel.MakeSticker(position, "stickers/stickerRockTop.png", 1, 1);
				break;
			case 31:
				loadedLevel.MakeSticker(position, "stickers/stickerRockTopRight.png", 1, 1);
				break;
			case 32:
				loadedLevel.MakeSticker(position, "stickers/stickerRockLeft.png", 1, 1);
				break;
			case 33:
				loadedLevel.MakeSticker(position, "stickers/stickerRockMiddle.png", 1, 1);
				break;
			case 34:
				loadedLevel.MakeSticker(position, "stickers/stickerRockRight.png", 1, 1);
				break;
			case 35:
				loadedLevel.MakeSticker(position, "stickers/stickerRockBottomLeft.png", 1, 1);
				break;
			case 36:
				loadedLevel.MakeSticker(position, "stickers/stickerRockBottom.png", 1, 1);
				break;
			case 37:
				loadedLevel.MakeSticker(position, "stickers/stickerRockBottomRight.png", 1, 1);
				break;
			case 38:
				loadedLevel.MakeSticker(position, "stickers/stickerRockLeftRight.png", 1, 1);
				break;
			case 39:
				loadedLevel.MakeSticker(position, "stickers/stickerRockTopBottom.png", 1, 1);
				break;
			case 40:
				loadedLevel.MakeSticker(position, "stickers/stickerRock3X2.png", 3, 2);
				break;
			case 41:
				loadedLevel.MakeSticker(position, "stickers/stickerRockWindow.png", 3, 3);
				break;
				
			case 42:
				loadedLevel.MakeSticker(position, "stickersBig/1x5LeftEdge.png", 1, 5);
				break;
			case 43:
				loadedLevel.MakeSticker(position, "stickersBig/1x5RightEdge.png", 1, 5);
				break;
			case 44:
				loadedLevel.MakeSticker(position, "stickersBig/3x3.png", 3, 3);
				break;
			case 45:
				loadedLevel.MakeSticker(position, "stickersBig/5x5.png", 5, 5);
				break;
			case 46:
				loadedLevel.MakeSticker(position, "stickersBig/3x3Column.png", 3, 3);
				break;
			case 47:
				loadedLevel.MakeSticker(position, "stickersBig/5x10Column.png", 5, 10);
				break;
			case 48:
				loadedLevel.MakeSticker(position, "stickersBig/6x6BigWindow.png", 6, 6);
				break;
			case 49:
				loadedLevel.MakeSticker(position, "stickersBig/6x6FourWindows.png", 6, 6);
				break;
			case 50:
				loadedLevel.MakeSticker(position, "stickersBig/7x5TallWindow.png", 5, 7);
				break;
			case 51:
				loadedLevel.MakeSticker(position, "stickersBig/8x10Column.png", 8, 10);
				break;
			case 52:
				loadedLevel.MakeSticker(position, "stickersBig/9x17IndoorHugeWindow.png", 17, 9);
				break;
			case 53:
				loadedLevel.MakeSticker(position, "stickersBig/9x18IndoorLittleWindows.png", 18, 9);
				break;
			case 54:
				loadedLevel.MakeSticker(position, "stickersBig/9x18IndoorLittleWindowsFewer.png", 18, 9);
				break;
			case 55:
				loadedLevel.MakeSticker(position, "stickersBig/9x20IndoorTallWindows.png", 20, 9);
				break;
			case 56:
				loadedLevel.MakeSticker(position, "stickersBig/9X6StairsLeft.png", 9, 6);
				break;
			case 57:
				loadedLevel.MakeSticker(position, "stickersBig/9X6StairsRight.png", 9, 6);
				break;
			case 58:
				loadedLevel.MakeSticker(position, "stickersBig/columnTopper5x1.png", 5, 1);
				break;
			case 59:
				loadedLevel.MakeSticker(position, "stickersBig/columnTopper8x1.png", 8, 1);
				break;
			}
				
		}
		
		
		/// <summary>
		/// Hides and disables the load panel, then shows a NewLevelPanel whose button runs
		/// CreateNewLevel.
		/// </summary>
		private void CreateNewLevelPanel(object sender, TouchEventArgs e) {
			this.HideLoadPanel();
			nlp = new NewLevelPanel();
			nlp.SetButtonAction(CreateNewLevel);
			uiScene.RootWidget.AddChildLast(nlp);
			
			
		}
		
		
		/// <summary>
		/// Records the selected path and repaints every row: the selected row turns teal and all
		/// others go back to the list's default grey.
		/// </summary>
		void listPanel_SelectItemChanged (object sender, ListPanelItemSelectChangedEventArgs e)
		{
			selectedLevelPath = savedLevels[e.Index];
			for (int i = 0; i < listPanel.AllItemCount; i++) {
 				if(i == e.Index) {
					((Panel)listPanel.GetListItem(i)).BackgroundColor = new UIColor (0.12f, 0.3f, 0.3f, 1.0f);
				} else {
					((Panel)listPanel.GetListItem(i)).BackgroundColor = new UIColor (0.12f, 0.12f, 0.12f, 1.0f);
				}
			}

		}
		
		
		/// <summary>
		/// A list row holding one label; its default background matches the grey used by listPanel
		/// and by the selection handler.
		/// </summary>
		private class TuffPanelItem : ListPanelItem
		{
            public Label label;

			UIColor normalBGColor = new UIColor (0.12f, 0.12f, 0.12f, 1.0f);
			UIColor pressedBGColor = new UIColor (0.12f, 0.3f, 0.3f, 1.0f);

			public TuffPanelItem ()
			{
                label = new Label();
                label.Width = 450.0f;
				
				this.BackgroundColor = normalBGColor;
				
				this.AddChildLast (label);
			}

			protected override void OnPressStateChanged (PressStateChangedEventArgs e)
			{
				base.OnPressStateChanged (e);
			}
		}
		
		
		/// <summary>
		/// Rows are 400 by 30 units.
		/// </summary>
		private ListPanelItem ListItemCreator() {
			TuffPanelItem item = new TuffPanelItem ();

			item.Width = 400.0f;
			item.Height = 30.0f;

			return item;
		}
		
		/// <summary>
		/// Each row shows the full file path from savedLevels at the row's index, not just the
		/// level name.
		/// </summary>
		private void ListItemUpdator(ListPanelItem item)
		{
			if (item is TuffPanelItem)
			{
				var data = item as TuffPanelItem;
                data.label.Text = savedLevels[item.Index];
			}
		}
		
		private void CreateNewLevelPanel() {
				
			createNewLevelPanel = new Panel();
			Label levelNameLabel = new Label();
			levelNameLabel.Text = "Level Name";
			
			
			levelNameBox = new EditableText();
			levelNameBox.SetPosition(0.0f, 25.0f);
			
			Label levelWidthLabel = new Label();			
			
			levelWidthBox = new EditableText();
			
			levelWidthLabel.Text = "Level Width";
			
			Label levelHeightLabel = new Label();
			levelHeightLabel.Text = "Level Height";
			
			levelHeightBox = new EditableText();
			
		    levelWidthLabel.PivotType = PivotType.BottomCenter;
			levelWidthLabel.HorizontalAlignment = HorizontalAlignment.Center;
			levelWidthBox.PivotType = PivotType.TopCenter;
			
			levelHeightLabel.PivotType = PivotType.BottomCenter;
			levelHeightLabel.HorizontalAlignment = HorizontalAlignment.Center;
			levelHeightBox.PivotType = PivotType.TopCenter;
			
			levelWidthLabel.SetPosition(480.0f, 544.0f/2.0f - 40.0f);
			levelWidthBox.SetPosition(480.0f, 544.0f/2.0f - 40.0f);
			
			levelHeightLabel.SetPosition(480.0f, 544.0f/2.0f + 50.0f);
			levelHeightBox.SetPosition(480.0f, 544.0f/2.0f + 50.0f);
			
			finishLevelCreateButton = new Button();
			finishLevelCreateButton.Text = "Finish";
			finishLevelCreateButton.PivotType = PivotType.BottomRight;
			finishLevelCreateButton.SetPosition(960.0f, 544.0f);
			
			createNewLevelPanel.AddChildLast(levelNameLabel);
			createNewLevelPanel.AddChildLast(levelNameBox);
			createNewLevelPanel.AddChildLast(levelWidthLabel);
			createNewLevelPanel.AddChildLast(levelWidthBox);
			createNewLevelPanel.AddChildLast(levelHeightLabel);
			createNewLevelPanel.AddChildLast(levelHeightBox);
			createNewLevelPanel.AddChildLast(finishLevelCreateButton);
			
			uiScene.RootWidget.AddChildLast(createNewLevelPanel);
		}
		
		/// <summary>
		/// Does nothing until a row has been selected, because selectedLevelPath starts out empty.
		/// </summary>
		private void LoadLevel (object sender, TouchEventArgs e)
		{
			if (!string.IsNullOrEmpty(selectedLevelPath)) {
				LoadLevelFromPath(selectedLevelPath);
			}
		}
	
		/// <summary>
		/// Tears down the previous layer nodes, reads the whole file as XML text, rebuilds the
		/// layers and camera, and lets TuffLevel build its contents from the document. The level
		/// name comes from the file name, so "/Documents/cave.level" becomes "cave".
		/// </summary>
		private void LoadLevelFromPath(string lvlPath)
		{
			Console.WriteLine("loading level path " + lvlPath + " . . .");
			
			if (background != null) {
				RemoveChild(background, true);
			}
		
			if (action != null) {
				RemoveChild(action, true);
			}
			
			if (tuffyLayer != null) {
				RemoveChild(tuffyLayer, true);
			}
			
			if (foreground != null) {
				RemoveChild(foreground, true);
			}
			
			// A missing or unreadable file or malformed XML throws from here or from LoadXml,
			// before any new layer has been added.
			StreamReader streamReader = new StreamReader (lvlPath);
			string text = streamReader.ReadToEnd ();
			streamReader.Close ();
			XmlDocument levelDoc = new XmlDocument();
			levelDoc.LoadXml(text);
			XmlElement root = levelDoc.DocumentElement;
					
			background = new TuffNode ();
			action = new TuffNode ();
			tuffyLayer = new TuffNode ();
			foreground = new TuffNode ();
			
			AddChild (background);
			AddChild (action);
			AddChild (tuffyLayer);
			AddChild (foreground);
			GameObject cameraObject = new GameObject();
			TuffCam cameraController = cameraObject.AddComponent<TuffCamDpadMoved>();
			cameraController.Camera = Camera2D;
			cameraController.gameObject.Name = "the one camera";
			if(quickLoadPath != null) {
				// The camera centre is restored only for a quick load; a load started from the
				// list keeps the centre the controller starts with.
				cameraController.Camera.Center = Game.Instance.cameraPosition;
			}
			loadedLevel = new TuffLevel(background, action, tuffyLayer, foreground, this, cameraController, levelDoc);
			loadedLevel.levelName = Path.GetFileNameWithoutExtension(lvlPath);
			
			playableArea = ResourceManager.GetSprite("white1x1.png", 1, 1, false);
			
			playableArea.Pivot = new Vector2(0.0f, 0.0f);
			// The overlay spans from the origin to the right and top bounds of the loaded static
			// geometry.
			playableArea.Quad.S = new Vector2(loadedLevel.staticGeometry.Right, loadedLevel.staticGeometry.Top);
			playableArea.Color = new Vector4(0.0f, 0.0f, 0.5f, 0.4f);
			
			background.AddChild(playableArea);
			loadedLevel.Tuffy.enabled = false;

			// Stops all music before editing begins.
			MusicSystem.Instance.StopAll();
			loadPanel.Visible = false;
			
			// From here on, the editing UI is built in the same way as in CreateNewLevel.
			objectPlacementPanel = new Panel();
			uiScene.RootWidget.AddChildLast(objectPlacementPanel);
			objectPlacementPanel.SetSize(960.0f, 544.0f);
			objectPlacementPanel.BackgroundColor = new UIColor(0.0f, 0.0f, 0.0f, 0.1f);
			objectPlacementPanel.TouchEventReceived += OPPClick;
			
			oep = new ObjectEditPanel();
			uiScene.RootWidget.AddChildLast(oep);
			oep.SetPosition(960.0f, 0.0f);
		
	
			
			saveButton = new Button();
			saveButton.PivotType = PivotType.BottomLeft;
			saveButton.SetSize(128.0f, 64.0f);
			saveButton.Text = "save";
			saveButton.SetPosition(5.0f, 544-5.0f);
			saveButton.TouchEventReceived += ClickSave;
			uiScene.RootWidget.AddChildLast(saveButton);
			
			playButton = new Button();
			playButton.PivotType = PivotType.BottomLeft;
			playButton.SetSize(128.0f, 64.0f);
			playButton.Text = "Save & Play";
			playButton.SetPosition(5.0f, 544-5.0f-saveButton.Height);
			playButton.TouchEventReceived += PlayLevel;
			uiScene.RootWidget.AddChildLast(playButton);
			
			
		}
		
		/// <summary>
		/// Clears both Visible and Enabled, so the hidden panel also stops taking input.
		/// </summary>
		public void HideLoadPanel() {
			loadPanel.Visible = false;	
			loadPanel.Enabled = false;
		}
		
		public void ShowLoadPanel() {
			loadPanel.Visible = true;
			loadPanel.Enabled = true;
		}
		
		private string[] RetrieveSavedLevelPaths()
		{
			// Returns the full path of every file in the save directory, with no filter on the
			// extension.
			return System.IO.Directory.GetFiles(SaveDirectory);
		}

		public void ClickSave(object sender, TouchEventArgs e)
		{
			SaveLevel();
		}
		
		/// <summary>
		/// Returns the document produced by LevelData.OutputCurrentLevel for the current level
		/// name. ClickSave discards it, while PlayLevel passes it on to GameScene.
		/// </summary>
		public XmlDocument SaveLevel ()
		{
			return LevelData.OutputCurrentLevel(loadedLevel.levelName);
		}
		
		public Vector2 NodeToVector2 (XmlElement element)
		{
			// Single.Parse uses the current culture's number format, so the decimal separator
			// expected in the attribute text follows that culture.
			float x = Single.Parse(element.GetAttribute("x"));
			float y = Single.Parse(element.GetAttribute("y"));
			return new Vector2(x, y);
		}


	}
	
	
	
}
