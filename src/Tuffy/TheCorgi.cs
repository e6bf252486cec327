/*
 * Runs the player dog in a side-scrolling level: one component that reads gamepad and touch input,
 * moves the character, resolves collisions with level blocks, pickups and enemies, and drives the
 * pause, death, retry and ending screens. Update is the per-frame entry point and chooses one
 * path: the ending sequence, the paused state, a hit-pause freeze, the living physics step, or the
 * dead fall and retry flow. On the living path, GetInput sets jump and facing state, UpdateJump
 * and AccelerateForward change the velocity, the object is translated, and CheckHit snaps the
 * position back out of geometry and sets onGround for the next frame. Velocity, stateTime,
 * jumpState, the touch flags and the timers are fields shared across these methods, so their order
 * inside Update matters.
 */
using System;
using System.Collections.Generic;

using Sce.PlayStation.HighLevel.GameEngine2D;
using Sce.PlayStation.HighLevel.GameEngine2D.Base;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Audio;
using Sce.PlayStation.HighLevel.UI;
using ZalvoDor;

using FredokaOne = TuffAssets.Asset__Sprite_Fonts_FredokaOne;
using ComicText = TuffAssets.Asset__Sprite_Fonts_ComicText;

using TuffyUI;

namespace Tuffy
{
    /// <summary>
    /// Init must run before Update, because it creates the colliders, the stomp sprite and the UI
    /// scenes that Update, GetInput and CheckHit use. The sprite field is used but never assigned
    /// here, so it must be set on this component before the first Update.
    /// </summary>
    public class TheCorgi : Component
    {
        private const string sfxBoneGet = "boneget.wav";
        private const string sfxBonk = "bonk.wav";
        private const string sfxDeath = "death.wav";
        private const string sfxJump = "jump.wav";
        private const string sfxJumpLand = "jump_land.wav";
        private const string sfxEnemyStomp = "squashedenemy.wav";
        private const string sfxSpring = "trampoline.wav";

        /// <summary>
        /// The sprite is 112 by 136 units, which is four times a 28 by 34 pixel frame.
        /// </summary>
        public const float playerWidth  = 4.0f * 28;
        public const float playerHeight = 4.0f * 34;

        /// <summary>
        /// Left, right, bottom and top edges of the main collision box, relative to the object's
        /// origin. Init builds the four side sensors from these same values.
        /// </summary>
        private float playerColL = -37.333333f; // Half playerWidth
        private float playerColR =  14;
        private float playerColB =   4;
        private float playerColT =  68;

        /// <summary>
        /// The facing value is used directly as a sign multiplier, in AccelerateForward and in the
        /// FlipU test.
        /// </summary>
        private const int LEFT  = -1;
        private const int RIGHT =  1;

        /// <summary>
        /// Walk animation frame rate at full run speed; Update scales it in proportion to the
        /// current horizontal speed.
        /// </summary>
        private const float runAnimMaxFPS = 25;
        /// <summary>
        /// Seconds the bone counter stays on screen after a pickup before it slides away again.
        /// </summary>
        private const float counterTime = 2;

        /// <summary>
        /// When true, Die only logs and plays the death sound, and the player never enters the dead
        /// state.
        /// </summary>
        private bool immortalTuffy = false;
        public bool atEnding = false;
        private TalkPopup talk;

        /// <summary>
        /// Rendering stuff
        /// </summary>
        public ZalvoDor.MIVEFENSpriteTile sprite;
        /// <summary>
        /// onGround from the previous frame, copied at the end of Update; the landing sound in
        /// HandleCollisionWithPlatform plays only when this is false.
        /// </summary>
        private bool wasOnGround = true;

        /// <summary>
        /// Facing right or left
        /// </summary>
        private int facing = RIGHT;

        /// <summary>
        /// Collision stuff
        /// </summary>
        private Collider collider, leftCollider, rightCollider, botCollider, topCollider;

        /// <summary>
        /// Local rectangles for the main box and the four edge sensors; the matching Collider
        /// fields hold them after Init.
        /// </summary>
        private TuffRect collisionBox, topCollision, rightCollision, leftCollision, bottomCollision;
        
        /// <summary>
        /// lastPosition is the position before this frame's move. Both collision handlers choose
        /// their snap position by which candidate lies closest to it.
        /// </summary>
        private Vector2 lastPosition, lastVelocity, velocity;

        /// <summary>
        /// Actions
        /// </summary>
        private bool onGround;
        /// <summary>
        /// One stopwatch shared by the jump states and the ending states. Every transition resets
        /// it to zero, so it always measures time in the current state.
        /// </summary>
        private float stateTime;

        /// <summary>
        /// Endings
        /// </summary>
        private enum EndingState {
            /// <summary>
            /// Reading the intro speech at the end
            /// </summary>
            reading,
            /// <summary>
            /// Delay time before death flash appear
            /// </summary>
            startDying,
            /// <summary>
            /// Death flash occur
            /// </summary>
            dying,
            /// <summary>
            /// You are dead
            /// </summary>
            dead,
            /// <summary>
            /// Victory begins
            /// </summary>
            victoryStart,
            /// <summary>
            /// You get a bad ending thing
            /// </summary>
            victory
        }
        /// <summary>
        /// Advances only inside UpdateEnding, and only while atEnding is set.
        /// </summary>
        private EndingState endingState = EndingState.reading;
        private TuffyUI.EndingScene1 ending;

        public Vector2 GetPosition
        {
            get
            {
                return gameObject.Position;
            }
        }

        /// <summary>
        /// Vertical movement phases. A normal jump runs startJump, minJump, boostJump, flutter and
        /// back to notJumping; stomps, springs and hard landings enter their own states. UpdateJump
        /// advances these each frame.
        /// </summary>
        private enum JumpState
        {
            inactive,
            notJumping,
            startJump,
            minJump,
            boostJump,
            flutter,
            startBounce,
            bounced,
            springed,
            stunned
        }

        /// <summary>
        /// The initial state is notJumping, so gravity applies from the first frame.
        /// </summary>
        private JumpState jumpState = JumpState.notJumping;

        public Vector2 Velocity {
            get { return velocity; }
        }
        
        public bool OnGround
        {
            get { return onGround; }
        }

        public uint BonesCollected
        {
            get { return bonesCollected; }
        }
        
        /// <summary>
        /// Death
        /// </summary>
        private bool dead;
        /// <summary>
        /// Seconds since death, also used as a phase marker: 0 means the first dead frame, 666
        /// means the retry screen is up, and 200000000 means Retry has been called.
        /// </summary>
        private float deadTimer;

        /// <summary>
        /// Wall-jump window. BonkWall sets it; it counts down each unfrozen frame; while it is
        /// positive, a turn press in the air becomes a wall jump and boost-jump air control is off.
        /// </summary>
        private float bonkTimer;

        /// <summary>
        /// Ending
        /// </summary>
        private float victoryTimer;

        /// <summary>
        /// Once set, pressing Start on any later frame replaces the scene with the main menu.
        /// </summary>
        private bool showingVictoryScreen = false;

        /// <summary>
        /// Score
        /// </summary>
        private float levelTimer = 0;
        private uint bonesCollected = 0;

        /// <summary>
        /// Counts down from counterTime; while positive, Update slides the bone counter into view.
        /// </summary>
        private float counterTimer;

        /// <summary>
        /// Seconds spent at terminal fall speed. ApplyGravity clears it whenever the fall speed is
        /// below the cap; landing with more than playerStunFallTime stuns the player.
        /// </summary>
        private float fallTimer;

        /// <summary>
        /// Pause
        /// </summary>
        private bool touchingLeft  = false;
        /// <summary>
        /// Touch state for the current and previous frame. The Press helpers compare the two to
        /// turn a held touch into a single press.
        /// </summary>
        private bool touchingRight = false;
        private bool wasTouchingLeft  = true;
        private bool wasTouchingRight = true;
        public bool paused = false;
        
        private Camera2D camera;

        ZalvoDor.MIVEFENSpriteTile stompEffect;

        private TuffyUI.StatsScene statsScene;
        private TuffyUI.RetryScene retryScene;

        public override void Init(GameObject go)
        {
            base.Init (go);

            lastPosition = gameObject.Position;

            velocity = new Vector2(0, 0);
            // With the fields above, the main box spans x from -37.33 to 14 and y from 4 to 68.
            collisionBox = new TuffRect(playerColL, playerColR, playerColB, playerColT);
            collider = gameObject.AddComponent<Collider>();
            collider.SetBoundingRectangle(collisionBox);

            // Top sensor: the upper half of the box, narrowed to half width. That is x from -18.67
            // to 7 and y from 34 to 68.
            topCollision = new TuffRect(playerColL / 2, playerColR / 2, playerColT / 2, playerColT);
            topCollider = gameObject.AddComponent<Collider>();
            topCollider.SetBoundingRectangle(topCollision);

            // Bottom sensor: the lower half at four sixths of the width. That is x from -24.89 to
            // 9.33 and y from 4 to 34.
            bottomCollision = new TuffRect(playerColL * 4 / 6, playerColR * 4 / 6, playerColB, playerColT / 2);
            botCollider = gameObject.AddComponent<Collider>();
            botCollider.SetBoundingRectangle(bottomCollision);

            // Left sensor: a 20-unit-wide strip centred on the left edge, covering the middle half
            // of the height. That is x from -47.33 to -27.33 and y from 17 to 51. The right sensor
            // mirrors it around x = 14.
            leftCollision = new TuffRect(playerColL - 10, playerColL + 10, playerColT / 4, playerColT * 3 / 4);
            leftCollider = gameObject.AddComponent<Collider>();
            leftCollider.SetBoundingRectangle(leftCollision);

            rightCollision = new TuffRect(playerColR - 10, playerColR + 10, playerColT / 4, playerColT * 3 / 4);
            rightCollider = gameObject.AddComponent<Collider>();
            rightCollider.SetBoundingRectangle(rightCollision);

            camera = TuffLevel.Instance.tuffCam.Camera;

            // A four-frame impact sprite. It is added to the level foreground once and hidden;
            // ShowImpact moves it and shows it again for each stomp.
            stompEffect = ResourceManager.GetSprite("newsTuff/impact.png", 4, 1, false);
            stompEffect.AddAnimation("impact", new int[]{0, 1, 2, 3, 3}, 1.0f);
            stompEffect.Quad.S = new Vector2(4 * 23, 4 * 23);
            TuffLevel.Instance.foreground.AddChild(stompEffect);
            stompEffect.Visible = false;

            statsScene = new TuffyUI.StatsScene();

            retryScene = new TuffyUI.RetryScene();
            // The slide transition on the retry screen is turned on only when the camera bounds
            // measure exactly 960 by 544.
            Vector2 size = camera.CalcBounds().Size;
            if (size.X == 960 && size.Y == 544)
            {
                retryScene.EnableSlideTransition();
            }

            // Other code can find the player object by this tag.
            gameObject.tag = "corgi";
        }

        public void ShowImpact(Vector2 position)
        {
            stompEffect.Position = position;
            // The walk animation passes a frame rate as this argument. Read the same way, 4
            // divided by the enemy-bounce freeze time plays the four impact frames within the
            // freeze. Update hides the sprite again on the first unfrozen frame.
            stompEffect.PlayAnimation("impact", 4 / VariablesToFiddleWith.freezeEnemyBounce);
            stompEffect.Visible = true;
        }

        private void AccelerateForward(float t)
        {
            // When the current horizontal velocity does not point the way the dog faces, the
            // deceleration rate is used instead. That is how turning brakes before running the
            // other way. For example, facing LEFT with velocity.X = 300, the deceleration times t
            // is subtracted until the sign flips, and the result is then clamped to plus or minus
            // playerMaxRunSpeed.
            float acceleration = VariablesToFiddleWith.playerAcceleration;
            if (!TuffMath.SameSign(facing, velocity.X))
            {
                acceleration = VariablesToFiddleWith.playerDeceleration;
            }
            velocity.X = TuffMath.Clamp(
                velocity.X + acceleration * t * facing,
                -VariablesToFiddleWith.playerMaxRunSpeed,
                VariablesToFiddleWith.playerMaxRunSpeed
            );
        }

        public void ShowEndingSpeech()
        {
            // Pauses the music and opens a dialogue popup. Its text depends on the bone count,
            // with separate branches for 0, 1 to 107, and exactly 108. Every count other than 108
            // gets the two closing apology lines.
            MusicSystem.Instance.Pause();
            GameObject go = new GameObject();
            talk = new TalkPopup();
            go.AddComponent(talk);

            // The popup's x position is half the viewport width minus 400, and its y position is
            // 15.
            talk.talk.SetPosition(Director.Instance.GL.Context.GetViewport().Width / 2 - 400, 15);

            talk.AddMessage("Hello, Tuffy.");
            talk.AddMessage("You've come a long way to see me.");

            if (bonesCollected > 0 && bonesCollected < 108)
            {
                talk.AddMessage("I can't help noticing you only collected\n" + bonesCollected + " of the 108 bones.");
            }
            else if (bonesCollected == 0)
            {
                talk.AddMessage("Why didn't you pick up any bones, Tuffy?");
                talk.AddMessage("You're an interesting dog.");
            }
            else if (bonesCollected == 108)
            {
                talk.AddMessage("I see you've brought all 108 bones.");
                talk.AddMessage("All right, Tuffy.");
                talk.AddMessage("My soul is prepared.");
            }

            if (bonesCollected != 108)
            {
                talk.AddMessage(". . .");
                talk.AddMessage("I'm sorry, Tuffy.");
            }

            talk.Appear();
            // From now on, Update sends every frame to UpdateEnding and skips physics and input.
            atEnding = true;
        }

        public string FormatTimeHours(float seconds)
        {
            // Formats as hours:minutes:seconds with at least three hour digits. For example, 3725
            // seconds gives "001:02:05". TimeSpan.Seconds drops fractional seconds.
            TimeSpan t = TimeSpan.FromSeconds( seconds );
            return string.Format("{0:D3}:{1:D2}:{2:D2}", 
                            t.Hours, 
                            t.Minutes, 
                            t.Seconds);
        }

        public string FormatTimeHoursSingleDigit(float seconds)
        {
            // Same as FormatTimeHours, but the hour field has no zero padding, so 3725 seconds
            // gives "1:02:05".
            TimeSpan t = TimeSpan.FromSeconds( seconds );
            return string.Format("{0:D1}:{1:D2}:{2:D2}", 
                            t.Hours, 
                            t.Minutes, 
                            t.Seconds);
        }

        public string FormatTimeMinutes(float seconds)
        {
            // Runs longer than an hour switch to the hour format. Below that, the result is
            // "MM:SS", so 75.4 seconds gives "01:15".
            if (seconds > 3600.0f)
            {
                return FormatTimeHoursSingleDigit(seconds);
            }

            TimeSpan t = TimeSpan.FromSeconds( seconds );

            return string.Format("{0:D2}:{1:D2}", 
                            t.Minutes, 
                            t.Seconds);
        }

        private void Pause()
        {
            // Pauses the level, then fills the stats screen from the saved profile. The totals add
            // the current run's unsaved levelTimer and bonesCollected.
            TuffLevel.Instance.PauseGame();

            ProfileSaveData savedata = DataManager.LoadStats();
            statsScene.MostBones = ": " + savedata.mostBones.ToString();
            if (savedata.mostBones < 108)
            {
                // The star is hidden unless a saved run has collected all 108 bones.
                statsScene.Star.Visible = false;
            }

            string fastClear = "N/A";
            // A best time of zero or less counts as no clear yet, and "N/A" is shown.
            if (savedata.bestTime > 0)
            {
                fastClear = FormatTimeMinutes(savedata.bestTime);
            }
            statsScene.FastestClear = fastClear + " (" + savedata.bestTimeBones.ToString();

            string fastAllBones = "N/A";
            if (savedata.bestAllBoneTime > 0)
            {
                fastAllBones = FormatTimeMinutes(savedata.bestAllBoneTime);
            }
            statsScene.FastestAllBonesClear = ": " + fastAllBones;

            statsScene.TotalTime = "Total time spent playing: " + FormatTimeHours(savedata.totalTime + levelTimer);
            statsScene.TotalDeaths = "Tuffy # " + DataManager.GetDeathCount().ToString();
            statsScene.TotalBones = "collected: " + (savedata.totalBones + bonesCollected).ToString();

            UISystem.SetScene(statsScene);
        }

        public void EndingDeath()
        {
            // Moves the ending out of the reading state; UpdateEnding handles startDying on its
            // next call.
            endingState = EndingState.startDying;
        }

        private void UpdateEnding(float t)
        {
            // During the ending the dog is held still in the idle animation, whatever state the
            // ending is in.
            velocity = Vector2.Zero;
            sprite.PlayAnimation("idle", -1);
            sprite.UpdateAnimation(t);
            switch (endingState)
            {
                case EndingState.reading:
                    stateTime += t;
                    // The 0.2 second minimum between advances stops one press from skipping
                    // several messages.
                    if ((JumpButtonPress() || Input2.Touch00.Press) && stateTime > 0.2f)
                    {
                        talk.NextMessage();
                        stateTime = 0;
                    }
                    break;
                case EndingState.startDying:
                    // startDying lasts a single frame: it hides the dog, shows the death flash in
                    // front and picks the sound by whether all bones were collected.
                    stateTime = 0;
                    MusicSystem.Instance.Pause();
                    this.gameObject.Visible = false;
                    TuffLevel.Instance.MoveDeathFlashToForeground();
                    TuffLevel.Instance.ShowDeathFlash();
                    endingState = EndingState.dying;
                    if (bonesCollected == 108)
                    {
                        AudioManager.PlaySound(sfxEnemyStomp);
                    }
                    else
                    {
                        AudioManager.PlaySound(sfxDeath);
                    }
                    break;
                case EndingState.dying:
                    stateTime += t;
                    // After the death-flash delay, a partial collection goes straight to the
                    // results screen. A full collection first plays the victory sequence.
                    if (stateTime > VariablesToFiddleWith.freezeDeath)
                    {
                        if (bonesCollected != 108)
                        {
                            ShowVictoryScene();
                        }
                        else
                        {
                            endingState = EndingState.victoryStart;
                        }
                    }
                    break;
                case EndingState.victoryStart:
                    stateTime = 0;
                    // victoryStart also lasts a single frame: it shows the ending scene, starts
                    // the tune and plays the crush sound.
                    ending = new TuffyUI.EndingScene1();
                    UISystem.SetScene(ending);
                    endingState = EndingState.victory;
                    MusicSystem.Instance.PlayNoClobber("dogtune.mp3", true);
                    AudioManager.PlaySound("screamcrush.wav");
                    break;
                case EndingState.victory:
                    stateTime += t;
                    victoryTimer += t;
                    // Toggles the ending image once per second. From 3 seconds on, a tap or a held
                    // jump button opens the results screen.
                    if (stateTime > 1)
                    {
                        stateTime = 0;
                        ending.ToggleImage();
                    }
                    if ((Input2.Touch00.Press || JumpButtonDown()) && victoryTimer > 3) {
                        ShowVictoryScene();
                    }
                    break;
                case EndingState.dead:
                    break;
                default:
                    break;
            }
        }

        public void ShowVictoryScene()
        {
            showingVictoryScreen  = true;
            // Putting the ending in the dead state makes UpdateEnding do nothing from now on, so
            // this runs once even though the dying and victory states call it from a per-frame
            // loop.
            endingState = EndingState.dead; // Dirty
            // Saves this run as a clear, using the current bone count and levelTimer.
            ReportScore(true);

            // Stop tune if you let the explosion run
            if (bonesCollected != 108)
            {
                MusicSystem.Instance.StopAll();
            }
            
            TuffyUI.VictoryScene victoryScene = new TuffyUI.VictoryScene();
            victoryScene.BonesText = "Bones collected: " + bonesCollected + " / 108";
            victoryScene.TimeText = "Clear time: " + FormatTimeMinutes(levelTimer);

            if (bonesCollected == 108)
            {
                // With all 108 bones the results screen leaves out the epilogue.
                victoryScene.EpilogueVisible = false;
            }

            UISystem.SetScene(victoryScene);
        }

        public override void Update(float t)
        {
            if (showingVictoryScreen && Input2.GamePad0.Start.Press)
            {
                Director.Instance.ReplaceScene(new MainMenuScene());
            }

            TuffyUI.GameOverlay overlay = TuffLevel.Instance.overlay;
            // The bone counter slides at 500 units per second: in toward 0 while counterTimer is
            // positive, and out toward -80 after that. For example, a pickup resets the timer to
            // 2, the counter moves from -80 to 0 in about 0.16 s, stays up for the rest of the 2
            // s, then slides back out.
            counterTimer -= t;

            if (counterTimer > 0)
            {
                if (overlay.BonesY < 0)
                {
                    overlay.BonesY += t * 500;
                    overlay.BoneImageY = overlay.BonesY;
                }
            }
            else
            {
                if (overlay.BonesY > -80)
                {
                    overlay.BonesY -= t * 500;
                    overlay.BoneImageY = overlay.BonesY;
                }
            }

            // Bad ending lol
            if (atEnding)
            {
                UpdateEnding(t);
                return;
            }

            // While paused, Start unpauses. Both touch-history flags are set to true so that a
            // touch held through the unpause is not read as a new press on the next frame.
            if (paused) {
                if (Input2.GamePad0.Start.Press)
                {
                    TuffLevel.Instance.UnpauseGame();
                    wasTouchingLeft = true;
                    wasTouchingRight = true;
                }
                else
                {
                    wasTouchingLeft = false;
                }
                return;
            }

            if (Input2.GamePad0.Start.Press && !dead)
            {
                Pause();
            }

            // During a hit-pause freeze the living dog still reads input, so a jump or turn
            // pressed mid-freeze is not lost, but physics stays still. The dead dog does nothing
            // until the freeze ends.
            if (FrameFreezer.Frozen() && !dead)
            {
                stompEffect.UpdateAnimation(t);
                GetInput(t);
                return;
            }
            else if (FrameFreezer.Frozen())
            {
                return;
            }

            // The impact effect is visible only while the freeze that came with it lasts.
            stompEffect.Visible = false;

            bonkTimer -= t;

            if (!dead)
            {
                lastVelocity = velocity;
                lastPosition = gameObject.Position;
                // Input runs before UpdateJump, so a jump press sets startJump and gets its launch
                // velocity in the same frame.
                GetInput(t);

                UpdateJump(t);

                // onGround here still holds the previous frame's collision result, because it is
                // cleared only after the move below.
                if (!onGround)
                {
                    // Falling below y = -100 counts as falling out of the level.
                    if (gameObject.Position.Y < -100)
                    {
                        Die();
                    }
                }
                else
                {
                    float animationSpeed = FMath.Abs(velocity.X);
                    if (animationSpeed != 0)
                    {
                        // For example, at half of playerMaxRunSpeed the walk plays at 12.5 frames
                        // per second.
                        sprite.PlayAnimation("walk", animationSpeed / VariablesToFiddleWith.playerMaxRunSpeed * runAnimMaxFPS);
                    }
                    else
                    {
                        sprite.PlayAnimation("idle", -1);
                    }

                    // Running acceleration applies only on the ground; in the air it comes from
                    // the jump states in UpdateJump.
                    if (jumpState != JumpState.stunned)
                    {
                        AccelerateForward(t);
                    }
                }

                gameObject.Translate(velocity * t);
                // Clearing onGround before CheckHit means the dog is grounded only if a platform's
                // bottom-side contact sets it again this frame.
                onGround = false;
                
                CheckHit(t);
                // A hard landing: landing after more than playerStunFallTime at terminal speed
                // stuns the dog and plays the bonk sound.
                if (onGround && fallTimer > VariablesToFiddleWith.playerStunFallTime)
                {
                    fallTimer = 0;
                    Stun();
                    AudioManager.PlaySound(sfxBonk);
                }

                // Increase timer
                levelTimer += t;
            }
            else
            {
                // The dead body falls at half gravity. On the first dead frame it is launched up
                // at 1000 with a tenth of its horizontal speed and flipped upside down.
                velocity.Y -= VariablesToFiddleWith.gravity / 2 * t;
                gameObject.Translate(velocity * t);
                if (deadTimer == 0)
                {
                    velocity.X *= 0.1f;
                    velocity.Y = 1000;
                    sprite.FlipV = true;
                    sprite.PlayAnimation("bonked", -1);
                    TuffLevel.Instance.RemoveDeathFlash();
                }
                deadTimer += t;

                // Runs once, on the first frame past one second. The saved best is read before
                // ReportScore stores this run, so the comparison is against the old record.
                // Setting deadTimer to 666 ends this window.
                if (deadTimer > 1 && deadTimer < 600)
                {
                    bool newBestRun = false;
                    ProfileSaveData savedata = DataManager.LoadStats();
                    if (savedata != null && bonesCollected > savedata.mostBones)
                    {
                        newBestRun = true;
                    }
                    ReportScore(false);
                    DataManager.IncrementDeathCouter();

                    retryScene.SetScore(bonesCollected);
                    if (newBestRun)
                    {
                        retryScene.ShowNewBestScoreLabel();
                            retryScene.SetTopScore(bonesCollected);
                    }
                    else
                    {
                        retryScene.HideNewBestScoreLabel();
                        retryScene.SetTopScore(savedata.mostBones);
                    }

                    UISystem.SetScene(retryScene);
                    
                    velocity = Vector2.Zero;                    
                    // The dog is moved back to the start while the retry screen is up. The other
                    // run values are reset in Reset.
                    gameObject.Position = TuffLevel.playerStartPosition;
                    deadTimer = 666;
                }
                else
                {
                    // The death jingle is requested on every dead frame outside the one-time
                    // window above.
                    TuffLevel.Instance.PlayDeathJingle();
                }
                
                // Retry input is accepted only after one more second has passed since the retry
                // screen appeared, when deadTimer goes past 667. Retry pushes deadTimer past
                // 100000, which closes this window.
                if (deadTimer > 667 && deadTimer < 100000)
                {
                    if (Input2.GamePad0.Start.Press || JumpButtonPress())
                    { Retry(); }
                }
            }

            sprite.UpdateAnimation(t);

            wasOnGround = onGround;
        }

        public void Retry()
        {
            // This value lies beyond the retry window's upper bound, so further presses are
            // ignored until deadTimer is cleared again in Reset.
            deadTimer = 200000000;
            camera.Center = TuffLevel.playerStartPosition;
            // Turns camera updates back on after Die turned them off, and centres the camera on
            // the start position.
            TuffLevel.Instance.tuffCam.gameObject.ScheduleUpdate(0);
            TuffLevel.Instance.ShowDeathCounter(false);
        }

        private void Spring()
        {
            // Vertical speed starts at zero, and the springed state builds it up in UpdateJump.
            // Frame-freezing is paused at the same time.
            onGround = false;
            velocity.Y = 0;
            stateTime = 0;
            jumpState = JumpState.springed;
            FrameFreezer.Freeze(VariablesToFiddleWith.freezeSpring);
            AudioManager.PlaySound(sfxSpring);
        }

        private void Stun()
        {
            stateTime = 0;
            // A stun hop: the dog bounces up at 600 with no horizontal speed. Update gives no run
            // acceleration while in this state.
            velocity.Y = 600;
            velocity.X = 0;
            jumpState = JumpState.stunned;
        }
        
        private void UpdateJump(float t)
        {
            switch (jumpState)
            {
                case JumpState.inactive:
                    break;
                case JumpState.notJumping:
                    // Free fall with the terminal-speed clamp. Without air control here, the dog
                    // keeps the horizontal speed it left the ground with.
                    ApplyGravity(t);
                    if (!onGround)
                    {
                        sprite.PlayAnimation("falling", -1);
                    }
                    break;
                case JumpState.startJump:
                    // startJump lasts one frame: it sets the launch speed and moves on to minJump.
                    onGround = false;
                    stateTime = 0;
                    jumpState = JumpState.minJump;
                    sprite.PlayAnimation("minJump", -1);
                    velocity.Y = VariablesToFiddleWith.playerBaseJumpSpeed;
                    break;
                case JumpState.minJump:
                    stateTime += t;
                    // Vertical speed is held at the base jump speed for playerMinJumpLength, even
                    // if the button is released, so a tap still gives a jump of minimum height.
                    if (stateTime >= VariablesToFiddleWith.playerMinJumpLength)
                    {
                        stateTime = 0;
                        jumpState = JumpState.boostJump;
                    }
                    velocity.Y = VariablesToFiddleWith.playerBaseJumpSpeed;
                    break;
                case JumpState.boostJump:
                    stateTime += t;
                    // Releasing the button or reaching playerMaxJumpLength moves to flutter. Until
                    // then, vertical speed keeps rising by the boost acceleration.
                    if (!JumpButtonDown() ||
                        stateTime >= VariablesToFiddleWith.playerMaxJumpLength)
                    {
                        stateTime = 0;
                        jumpState = JumpState.flutter;
                    }
                    else
                    {
                        sprite.PlayAnimation("boostJump", -1);
                    }
                    velocity.Y += VariablesToFiddleWith.playerBoostJumpAcceleration * t;
                    
                    // Check turning
                    if (bonkTimer <= 0)
                    {
                        AccelerateForward(t);
                    }
                    break;
                case JumpState.flutter:
                    stateTime += t;
                    if (!JumpButtonDown() ||
                        stateTime >= VariablesToFiddleWith.playerFlutterLength)
                    {
                        stateTime = 0;
                        jumpState = JumpState.notJumping;
                        sprite.PlayAnimation("falling", -1);
                    }
                    else
                    {
                        sprite.PlayAnimation("flutter", -1);
                    }

                    // While rising, normal gravity applies. Once the dog starts falling, the
                    // lighter floatGravity applies, which gives the slow flutter descent. This
                    // state does not clamp to the terminal fall speed.
                    if (velocity.Y > 0)
                    {
                        velocity.Y -= VariablesToFiddleWith.gravity * t;
                    }
                    else
                    {
                        velocity.Y -= VariablesToFiddleWith.floatGravity * t;
                    }

                    AccelerateForward(t);

                    break;
                case JumpState.startBounce:
                    stateTime = 0;
                    // After a stomp the dog is launched at enemyBounceMagnitude. If jump is still
                    // held when enemyBouceWindow ends, the bounce turns into a boost jump.
                    velocity.Y = VariablesToFiddleWith.enemyBounceMagnitude;
                    jumpState = JumpState.bounced;
                    break;
                case JumpState.bounced:
                    stateTime += t;
                    ApplyGravity(t);

                    if (stateTime >= VariablesToFiddleWith.enemyBouceWindow)
                    {
                        stateTime = 0;
                        if (JumpButtonDown())
                        {
                            jumpState = JumpState.boostJump;
                        }
                        else
                        {
                            jumpState = JumpState.notJumping;
                        }
                    }
                    break;
                case JumpState.springed:
                    stateTime += t;
                    // The spring accelerates the dog upward up to springMaxSpeed for springTime,
                    // with air control on.
                    velocity.Y += VariablesToFiddleWith.springVerticalAcceleration * t;

                    if (velocity.Y > VariablesToFiddleWith.springMaxSpeed)
                    {
                        velocity.Y = VariablesToFiddleWith.springMaxSpeed;
                    }

                    sprite.PlayAnimation("flutter", -1);

                    if (stateTime > VariablesToFiddleWith.springTime)
                    {
                        stateTime = 0;
                        jumpState = JumpState.notJumping;
                        sprite.PlayAnimation("falling", -1);
                    }

                    // Controls
                    AccelerateForward(t);

                    break;
                case JumpState.stunned:
                    stateTime += t;
                    // Raw gravity with no fall-speed clamp. After one second the dog returns to
                    // notJumping, which also lets Update apply run acceleration again.
                    velocity.Y -= VariablesToFiddleWith.gravity * t;

                    if (stateTime > 1)
                    {
                        jumpState = JumpState.notJumping;
                    }
                    break;
            }
        }

        private void GetInput(float t)
        {
            // Touches are rebuilt from scratch every frame; the previous frame's values are kept
            // in the was flags at the end of this method.
            List<Sce.PlayStation.Core.Input.TouchData> touches = TouchManager.GetFrontTouches();

            touchingLeft = false;
            touchingRight = false;

            foreach (TouchData touch in touches)
            {
                // Pressed
                if ((touch.X + 0.5f) * camera.X().X * 2 < 75 &&
                            (touch.Y + 0.5f) * camera.Y().Y * 2 < 75 &&
                            touch.Status == TouchStatus.Down)
                {
                    Pause();
                    wasTouchingLeft = true;
                    return;
                }

                // The screen's vertical midline divides the two controls: left-half touches turn,
                // right-half touches jump.
                if (touch.X < 0)
                {
                    touchingLeft = true;
                }

                if (touch.X > 0)
                {
                    touchingRight = true;
                }
            }

            if (JumpButtonPress())
            {
                // A jump can start only from the ground, using the previous frame's onGround.
                if (onGround)
                {
                    jumpState = JumpState.startJump;
                    AudioManager.PlaySound(sfxJump);
                }
            }

            if (TurnButtonPress())
            {
                if (!onGround)
                {
                    // A turn in the air during the wall-bounce window becomes a wall jump: a new
                    // jump, a brief freeze and the spring sound. BonkWall has already reversed the
                    // horizontal speed.
                    if (bonkTimer > 0)
                    {
                        jumpState = JumpState.startJump;
                        bonkTimer = 0;
                        FrameFreezer.Freeze(VariablesToFiddleWith.freezeWallJump);
                        AudioManager.PlaySound(sfxSpring);
                    }
                    else if (TuffMath.SameSign(facing, velocity.X))
                    {
                        velocity.X *= VariablesToFiddleWith.airTurnSpeedDecay;
                    }
                }

                // Every turn press flips the facing and the sprite, whichever branch ran above.
                facing *= -1;
                sprite.FlipU = (facing < 0);
            }
            wasTouchingLeft = touchingLeft;
            wasTouchingRight = touchingRight;
        }

        private void CheckHit(float t)
        {
            List<Collider> intersections = new List<Collider>();
            // Collects every static collider overlapping the main box. The loop then splits them
            // into solid blocks and pickups.
            TuffLevel.Instance.staticGeometry.ColliderOverlaps(collider, ref intersections);

            LevelBlock lb;
            Collectible collectible;
            foreach (Collider hit in intersections)
            {
                lb = hit.gameObject.GetComponent<LevelBlock>();
                if (lb != null)
                {
                    // Sticker blocks never collide.
                    if (!lb.sticker)
                    {
                        HandleCollisionWithPlatform(hit, t);
                    }
                }
                else
                {
                    collectible = hit.gameObject.GetComponent<Collectible>();
                    if (collectible != null)
                    {
                        // Each collectible counts only once. Collecting it raises the count,
                        // updates the HUD and brings the bone counter back into view.
                        if (!collectible.Collected())
                        {
                            collectible.Collect();
                            bonesCollected++;
                            AudioManager.PlaySound(sfxBoneGet);
                            TuffLevel.Instance.UpdateBoneCounter(bonesCollected);
                            ResetCounterTimer();
                        }
                    }
                }
            }

            // Enemies are tested by their transformed rectangles, not through static geometry.
            foreach (Enemy e in TuffLevel.Instance.Enemies)
            {
                if (e.Collider.TransformedRectangle.Intersects(collider.TransformedRectangle))
                {
                    HandleCollisionWithEnemy(e, t);
                }
            }
        }

        public void ResetCounterTimer()
        {
            counterTimer = counterTime;
        }
        
        /// <summary>
        /// Each of the four sensors proposes a snap position, but only if the dog is moving toward
        /// that side. Any side contact with a death block kills at once. The candidate closest to
        /// lastPosition wins, with ties going to left, then right, then up, then down. For example,
        /// falling onto a block's top corner while running right sets both the right and the down
        /// candidate; if lastPosition was above the block, the down snap is closer and the dog
        /// lands instead of hitting the wall. Returns true when the position was changed.
        /// </summary>
        public bool HandleCollisionWithPlatform(Collider col, float t)
        {
            LevelBlock lb = col.gameObject.GetComponent<LevelBlock>();
            if (lb.sticker)
            {
                return false;
            }

             // left
            Vector2 leftResult  = new Vector2(float.PositiveInfinity, float.PositiveInfinity);
            // right
            Vector2 rightResult = new Vector2(float.PositiveInfinity, float.PositiveInfinity);
            // down
            Vector2 downResult  = new Vector2(float.PositiveInfinity, float.PositiveInfinity);
            // up
            Vector2 upResult    = new Vector2(float.PositiveInfinity, float.PositiveInfinity);

            bool wallCollide = false;

            if (col.Overlaps(rightCollider) && velocity.X > 0)
            {
                if (lb.deathBlock)
                {
                    Die();
                    return false;
                }
                rightResult = new Vector2(col.Left() - collider.BoundingRect.right, gameObject.Position.Y);
                wallCollide = true;
            }

            if (col.Overlaps(leftCollider) && velocity.X < 0)
            {
                if (lb.deathBlock)
                {
                    Die();
                    return false;
                }
                leftResult = new Vector2(col.Right() - collider.BoundingRect.left, gameObject.Position.Y);
                wallCollide = true;
            }

            if (col.Overlaps(botCollider) && velocity.Y < 0)
            {
                if (lb.deathBlock)
                {
                    Die();
                    return false;
                }
                // Subtracting 4 matches playerColB, the height of the collision box's bottom above
                // the origin.
                downResult = new Vector2(gameObject.Position.X, col.gameObject.Position.Y + col.Height() - 4);
                // A floor or ceiling contact with the same block cancels a wall bonk found on the
                // sensors checked before it.
                wallCollide = false;

                if (lb.goalBlock)
                {
                    Win();
                }

                // A spring block skips snapping entirely. The dog keeps its position and starts
                // the springed state.
                if (lb.springBlock)
                {
                    Spring();
                    lb.Spring();
                    return true;
                }

                if (!wasOnGround)
                {
                    AudioManager.PlaySound(sfxJumpLand);
                }
            }

            if (col.Overlaps(topCollider) && velocity.Y > 0)
            {
                if (lb.deathBlock)
                {
                    Die();
                    return false;
                }
                // The dog is snapped below the block by the full collider height, and the bonk
                // sound plays.
                upResult   = new Vector2(gameObject.Position.X, col.gameObject.Position.Y - collider.Height());
                wallCollide = false;
                AudioManager.PlaySound(sfxBonk);
            }

            if (wallCollide)
            {
                BonkWall();
            }

            // Squared distances are enough for the comparison. A side left at infinity never wins,
            // and when all four are infinite nothing moves.
            float upDist    = upResult.DistanceSquared(lastPosition);
            float downDist  = downResult.DistanceSquared(lastPosition);
            float rightDist = rightResult.DistanceSquared(lastPosition);
            float leftDist  = leftResult.DistanceSquared(lastPosition);

            float minDist   = TuffMath.Min(upDist, downDist, rightDist, leftDist);

            Vector2 result = new Vector2(float.PositiveInfinity, float.PositiveInfinity);
            if (!float.IsInfinity(minDist))
            {
                if (leftDist == minDist)
                {
                    result = leftResult;
                }
                else if (rightDist == minDist)
                {
                    result = rightResult;
                }
                else if (upDist == minDist)
                {
                    result = upResult;
                    // A ceiling hit ends any jump; gravity then pulls the dog back down.
                    velocity.Y = 0;
                    jumpState = JumpState.notJumping;
                }
                else if (downDist == minDist)
                {
                    result = downResult;
                    onGround = true;
                    // Landing keeps the stunned and springed states, so a stun's one-second timer
                    // or a spring launch is not cut short by touching the ground.
                    if (jumpState != JumpState.stunned &&
                        jumpState != JumpState.springed)
                    {
                        jumpState = JumpState.notJumping;
                    }
                    velocity.Y = 0;
                }

                if (!result.IsInfinity())
                {
                    gameObject.Position = result;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the velocity relative to the enemy, so a moving enemy can run into a dog that is
        /// standing still. Side or top contact with a live enemy kills the dog; contact from above
        /// stomps it. The dog's position is never changed here. Returns true only for a stomp.
        /// </summary>
        private bool HandleCollisionWithEnemy(Enemy e, float time)
        {
            Collider col = e.Collider;

            Vector2 infinityVector = new Vector2(float.PositiveInfinity, float.PositiveInfinity);

             // left
            Vector2 leftResult  = infinityVector;
            // right
            Vector2 rightResult = infinityVector;
            // down
            Vector2 downResult  = infinityVector;
            // up
            Vector2 upResult    = infinityVector;

            Vector2 collidedVelocity = (velocity - e.Velocity);

            if (col.Overlaps(rightCollider) && collidedVelocity.X > 0)
            {
                rightResult = new Vector2(col.Left() - collider.BoundingRect.right, gameObject.Position.Y);
            }

            if (col.Overlaps(leftCollider) && collidedVelocity.X < 0)
            {
                leftResult = new Vector2(col.Right() - collider.BoundingRect.left, gameObject.Position.Y);
            }

            if (col.Overlaps(botCollider) && collidedVelocity.Y < 0)
            {
                downResult = new Vector2(gameObject.Position.X, col.gameObject.Position.Y + col.Height());
            }

            if (col.Overlaps(topCollider) && collidedVelocity.Y > 0)
            {
                upResult    = new Vector2(gameObject.Position.X, col.gameObject.Position.Y - collider.Height());
            }

            float upDist    = upResult.DistanceSquared(lastPosition);
            float downDist  = downResult.DistanceSquared(lastPosition);
            float rightDist = rightResult.DistanceSquared(lastPosition);
            float leftDist  = leftResult.DistanceSquared(lastPosition);

            float minDist   = TuffMath.Min(upDist, downDist, rightDist, leftDist);

            Vector2 result = infinityVector;
            if (!float.IsInfinity(minDist))
            {
                if (leftDist == minDist)
                {
                    if (!e.Dead) { Die(); }
                }
                else if (rightDist == minDist)
                {
                    if (!e.Dead) { Die(); }
                }
                else if (upDist == minDist)
                {
                    if (!e.Dead) { Die(); }
                }
                else if (downDist == minDist)
                {
                    if (e.Dead)
                    {
                        // A dead ground enemy cannot be stomped again. A dead flying enemy can
                        // still be bounced on.
                        if (!(e is FlyingEnemy)) // Cheesy hack
                        {
                            return false;
                        }
                    }
                    result = downResult;
                    // Holding jump during a stomp gives a full jump; otherwise the smaller fixed
                    // bounce follows.
                    if (!JumpButtonDown())
                    {
                        jumpState = JumpState.startBounce;
                    }
                    else
                    {
                        jumpState = JumpState.startJump;
                    }
                    e.Die();
                    FrameFreezer.Freeze(VariablesToFiddleWith.freezeEnemyBounce);
                    AudioManager.PlaySound(sfxEnemyStomp);
                    // Subtracting a scalar from a Vector2 shifts both coordinates, so the impact
                    // appears 56 units left of and below the dog's origin.
                    ShowImpact(gameObject.Position - 56);
                }
                if (!result.IsInfinity())
                {
                    return true;
                }
            }

            return false;
        }

        private void BonkWall()
        {
            // Above a speed of 200 the dog rebounds. For example, 400 with an elasticity of 0.5
            // becomes -200, and the wall-jump window opens. At 200 or below it simply stops.
            if (FMath.Abs(Velocity.X) > 200)
            {
                velocity.X *= -VariablesToFiddleWith.playerWallElasticity;
                if (!onGround)
                {
                    sprite.PlayAnimation("bonked", -1);
                }
                if (jumpState != JumpState.springed) // Turning off animation
                {
                    bonkTimer = VariablesToFiddleWith.playerWallJumpWindow;
                }
                AudioManager.PlaySound(sfxBonk);
            }
            else
            {
                velocity.X = 0;
            }
        }

        private void BonkCeiling()
        {
            velocity.Y = 0;
        }
        
        private void Die()
        {
            // A real death freezes the frame, stops the music and stops the camera from following.
            // Retry turns the camera back on. The death sound plays in both branches.
            if (!immortalTuffy)
            {
                sprite.PlayAnimation("dead", -1);
                TuffLevel.Instance.ShowDeathFlash();
                FrameFreezer.Freeze(VariablesToFiddleWith.freezeDeath);
                dead = true;
                MusicSystem.Instance.StopNoDispose();
                TuffLevel.Instance.tuffCam.gameObject.UnscheduleUpdate();
            }
            else
            {
                Console.WriteLine("YOU HAVE DIED");
            }
            AudioManager.PlaySound(sfxDeath);
        }

        private void Win()
        {
            ShowEndingSpeech();
        }

        public void ReportScore(bool cleared)
        {
            // DataManager receives the bones, time and cleared flag together. Both a death and the
            // victory screen call this.
            RoundStatistics stats = new RoundStatistics();
            stats.bones     = bonesCollected;
            stats.time      = levelTimer;
            stats.cleared   = cleared;
            DataManager.ReportStats(stats);
        }

        private void ApplyGravity(float t)
        {
            velocity.Y -= VariablesToFiddleWith.gravity * t;
            // Clamps at terminal fall speed. fallTimer grows only while the clamp is holding, so a
            // long drop at full speed leads to a stun on landing.
            if (velocity.Y < -VariablesToFiddleWith.playerMaxFallSpeed)
            {
                velocity.Y = -VariablesToFiddleWith.playerMaxFallSpeed;
                fallTimer += t;
            }
            else
            {
                fallTimer = 0;
            }
        }

        public void Reset()
        {
            // Clears the position, facing, death state, flips, bone count and timer for a new
            // attempt. jumpState and bonkTimer keep their current values.
            gameObject.Position = TuffLevel.playerStartPosition;
            facing = RIGHT;
            Console.WriteLine("dead: " + dead);
            dead = false;
            velocity = Vector2.Zero;
            deadTimer = 0;
            sprite.FlipV = false;
            sprite.FlipU = false;
            bonesCollected = 0;
            levelTimer = 0;
            ResetCounterTimer();
        }

        private bool TurnButtonPress()
        {
            bool pressed = false;
            // Turning uses L or any d-pad direction, or a left-half touch that was not down on the
            // previous frame.
            if(Input2.GamePad0.L.Press ||
                Input2.GamePad0.Left.Press ||
                Input2.GamePad0.Up.Press ||
                Input2.GamePad0.Right.Press ||
                Input2.GamePad0.Down.Press)
            {
                pressed = true;
            }

            if (touchingLeft && !wasTouchingLeft)
            {
                pressed = true;
            }

            return pressed;
        }

        private bool JumpButtonPress()
        {
            bool pressed = false;
            // Jumping uses R or any face button, or a right-half touch that started this frame.
            if(Input2.GamePad0.R.Press ||
                Input2.GamePad0.Square.Press ||
                Input2.GamePad0.Triangle.Press ||
                Input2.GamePad0.Circle.Press ||
                Input2.GamePad0.Cross.Press)
            {
                pressed = true;
            }

            if (touchingRight && !wasTouchingRight)
            {
                pressed = true;
            }

            return pressed;
        }
        /// <summary>
        /// Held version of the jump check: true while any jump button or a right-half touch is
        /// down. The boost, flutter and bounce states use it to tell whether the jump is still
        /// held.
        /// </summary>
        private bool JumpButtonDown()
        {
            bool pressed = false;
            if(Input2.GamePad0.R.Down ||
                Input2.GamePad0.Square.Down ||
                Input2.GamePad0.Triangle.Down ||
                Input2.GamePad0.Circle.Down ||
                Input2.GamePad0.Cross.Down)
            {
                pressed = true;
            }

            if (touchingRight)
            {
                pressed = true;
            }

            return pressed;
        }
    }
}
