/*
 * A walking enemy. It registers itself in the level's enemy list when constructed and builds seven
 * colliders around its body on Init. Each frame it falls, moves by its velocity, pushes itself out
 * of static level blocks and turns around at walls or ledges. A small state machine controls
 * movement. It stays inactive until WakeUp or Reset. Die moves it to startDead, which the next
 * Update turns into dead. After enemyRespawnTime it walks again. Collision resolution measures
 * candidate positions against lastPosition, which is stored at the end of each unfrozen Update.
 */
using System;
using System.Collections.Generic;
using Sce.PlayStation.Core;

namespace Tuffy
{
    public class Enemy : HittableObject
    {
        protected enum EnemyStates
        {
            inactive,
            regular,
            startDead,
            dead
        }
        
        protected float vibrateMagnitude = 10.0f;
        protected float enemyWidth = 80.0f;
        public Collider Collider { get { return collider; } }
        
        /// <summary>
        /// Body box edges relative to the object's position, passed to TuffRect in the order left,
        /// right, bottom, top. The other colliders are derived from these values.
        /// </summary>
        protected float collisionL = -26.666666f;
        protected float collisionR = 26.666666f;
        protected float collisionB = 4.0f;
        protected float collisionT = 53.333332f;
        
        /// <summary>
        /// Update, ChangeDirection, Destroy, WakeUp and Reset all use Sprite, so it must be
        /// assigned before any of them run.
        /// </summary>
        public ZalvoDor.MIVEFENSpriteTile Sprite;
        protected Vector2 velocity;
        protected Vector2 lastPosition;
        public Vector2 Velocity { get { return velocity; } }
        protected Vector2 startPosition;

        /// <summary>
        /// Cleared before each regular-state collision pass and set only when a push upward onto a
        /// block is chosen. It therefore reflects this frame alone.
        /// </summary>
        protected bool onGround;
        
        protected EnemyStates enemyState;
        /// <summary>
        /// Seconds spent in the dead state, compared against enemyRespawnTime.
        /// </summary>
        protected float stateTime;
        
        protected Collider collider;
        protected Collider leftCollider;
        protected Collider rightCollider;
        protected Collider botCollider;
        protected Collider topCollider;
        protected Collider botLeftCollider;
        protected Collider botRightCollider;

        protected TuffRect collisionBox;
        protected TuffRect topCollision;
        protected TuffRect rightCollision;
        protected TuffRect leftCollision;
        protected TuffRect bottomCollision;
        protected TuffRect bottomLeftCollision;
        protected TuffRect bottomRightCollision;

        public bool Dead { get { return enemyState == EnemyStates.dead; } }

        public Enemy()
        {
            TuffLevel.Instance.Enemies.Add(this);
            // Starting inactive means the enemy neither moves nor animates until WakeUp or Reset
            // is called.
            enemyState = EnemyStates.inactive;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            gameObject.ScheduleComponent(this);
            lastPosition = gameObject.Position;
            // Reset returns to startPosition, so this records where the enemy was placed.
            startPosition = gameObject.Position;

            velocity = new Vector2(0.0f, 0.0f);

            CollisionSet();
            // Init starts the walk to the right, while Reset starts it to the left.
            velocity.X = VariablesToFiddleWith.enemyWalkSpeed;
        }

        /// <summary>
        /// Builds the body box plus six sensors, each on its own Collider component. With the
        /// default bounds, the top and bottom bands span x ±17.78 and split at y 26.67. The side
        /// bands span 20 units across each body edge (for example x -36.67 to -16.67) between y
        /// 26.67 and 35.56. The bottom corner probes hang 10 units outside each edge between y -6
        /// and 4.
        /// </summary>
        protected void CollisionSet()
        {
            collisionBox = new TuffRect(collisionL,collisionR,collisionB,collisionT);
            collider = gameObject.AddComponent<Collider>();
            collider.SetBoundingRectangle(collisionBox);

            topCollision = new TuffRect(collisionL*4/6,collisionR*4/6,collisionT/2,collisionT);
            topCollider = gameObject.AddComponent<Collider>();
            topCollider.SetBoundingRectangle(topCollision);

            bottomCollision = new TuffRect(collisionL*4/6,collisionR*4/6,collisionB,collisionT/2);
            botCollider = gameObject.AddComponent<Collider>();
            botCollider.SetBoundingRectangle(bottomCollision);

            leftCollision = new TuffRect(collisionL-10,collisionL+10,collisionT/2,collisionT*2/3);
            leftCollider = gameObject.AddComponent<Collider>();
            leftCollider.SetBoundingRectangle(leftCollision);

            rightCollision = new TuffRect(collisionR-10,collisionR+10,collisionT/2,collisionT*2/3);
            rightCollider = gameObject.AddComponent<Collider>();
            rightCollider.SetBoundingRectangle(rightCollision);

            bottomLeftCollision = new TuffRect(collisionL-10,collisionL, collisionB-10,collisionB);
            botLeftCollider = gameObject.AddComponent<Collider>();
            botLeftCollider.SetBoundingRectangle(bottomLeftCollision);

            bottomRightCollision = new TuffRect(collisionR,collisionR+10,collisionB-10,collisionB);
            botRightCollider = gameObject.AddComponent<Collider>();
            botRightCollider.SetBoundingRectangle(bottomRightCollision);
        }

        public override void Update(float t)
        {
            // The enemy is visible only within 500 units vertically and 700 horizontally of the
            // camera centre. This runs before the freeze check, so visibility still tracks the
            // camera while frozen.
            if (FMath.Abs(gameObject.Position.Y - TuffLevel.Instance.tuffCam.Camera.Center.Y) < 500.0f && FMath.Abs(gameObject.Position.X - TuffLevel.Instance.tuffCam.Camera.Center.X) < 700.0f) {
                gameObject.Visible = true;
            }
            else {
                gameObject.Visible = false;
            }

            // A freeze skips movement, animation and the lastPosition update.
            if (FrameFreezer.Frozen()) { return; }

            base.Update(t);

            // Vertical speed is overwritten with the fall speed every frame. Any Y set by SetYVel
            // or zeroed by a collision lasts only until the next Update.
            velocity.Y = -VariablesToFiddleWith.enemyFallSpeed;

            if (gameObject.Position.Y < -200)
            {
                Destroy();
            }

            switch (enemyState)
            {
                case EnemyStates.regular:
                    gameObject.Translate(velocity * t);
                    onGround = false;
                    CheckHit(t);
                    // The ledge check runs only after landing this frame, so an enemy in mid-air
                    // never turns around.
                    if(onGround && CheckForPrecipice())
                    {
                        ChangeDirection();
                    }
                    break;
                // A one-frame transition that restarts the timer and starts the crumble animation
                // once. The dead state then only counts time and does not move.
                case EnemyStates.startDead:
                    stateTime = 0.0f;
                    enemyState = EnemyStates.dead;
                    Sprite.PlayAnimation("crumble",-1);
                    break;
                case EnemyStates.dead:
                    stateTime += t;
                    if (stateTime > VariablesToFiddleWith.enemyRespawnTime)
                    {
                        enemyState = EnemyStates.regular;
                        Sprite.PlayAnimation("walk",-1);
                    }
                    break;
                case EnemyStates.inactive:
                    break;
            }

            
            Sprite.UpdateAnimation(t);

            lastPosition = gameObject.Position;
        }

        public void Die()
        {
            enemyState = EnemyStates.startDead;
        }

        protected void FreezeFrameUpdate()
        {
        }

        /// <summary>
        /// Gathers every static-geometry collider overlapping the body box and resolves each one
        /// that belongs to a LevelBlock, one at a time.
        /// </summary>
        protected void CheckHit(float t)
        {
            List<Collider> theColliders = new List<Collider>();
            TuffLevel.Instance.staticGeometry.ColliderOverlaps(collider, ref theColliders);
            foreach (var thisCollider in theColliders)
            {
                LevelBlock thisBlock = thisCollider.gameObject.GetComponent<LevelBlock>();
                if(thisBlock != null)
                {
                    HandleCollisionWithPlatform(thisCollider, t);
                }
            }
        }

        /// <summary>
        /// Probes the ground just below and ahead of the leading bottom corner. It returns false if
        /// any non-sticker block is there. With zero X velocity no probe runs, the list stays empty
        /// and the result is true.
        /// </summary>
        protected bool CheckForPrecipice()
        {
            List<Collider> theColliders = new List<Collider>();
            if(velocity.X < 0)
            {
                TuffLevel.Instance.staticGeometry.ColliderOverlaps(botLeftCollider, ref theColliders);
            }
            else if(velocity.X > 0)
            {
                TuffLevel.Instance.staticGeometry.ColliderOverlaps(botRightCollider, ref theColliders);
            }

            foreach (var thisCollider in theColliders)
            {
                LevelBlock thisBlock = thisCollider.gameObject.GetComponent<LevelBlock>();
                if (thisBlock != null && !thisBlock.sticker) //there is geometry below the Nit space
                    return false;
            }
            return true;
        }

        public void SetXVel(float x){
            System.Console.WriteLine("set x to "+x);
            velocity.X = x;
        }
        public void SetYVel(float y){
            velocity.Y = y;
        }

        /// <summary>
        /// Sticker blocks are ignored. Otherwise, the side sensors propose at most one horizontal
        /// exit and the bottom or top sensors at most one vertical exit. Infinity marks a side with
        /// no proposal. The exit closest to lastPosition is applied. The distance names are crossed
        /// relative to the positions (leftDist measures rightPossy, upDist measures downPossy), and
        /// the selection chain uses the same pairing. On ties, horizontal exits are chosen before
        /// vertical ones. It returns true only when the object was moved.
        /// </summary>
        public bool HandleCollisionWithPlatform(Collider col, float t)
        {                
            LevelBlock block = col.gameObject.GetComponent<LevelBlock>();
            if (block.sticker)
                return false;
            //calculate where the following variables would place the player if they had to be out of the object
            var infinityVector = new Vector2(Single.PositiveInfinity, Single.PositiveInfinity);
            Vector2 result;
            Vector2 leftPossy, rightPossy, upPossy, downPossy;
            result=infinityVector; rightPossy=infinityVector; leftPossy=infinityVector; upPossy=infinityVector; downPossy=infinityVector;
            //moving Right
            if (col.Overlaps(rightCollider) && velocity.X > 0)
            {
                //calculate position to the left
                rightPossy = new Vector2(col.Left() - collider.BoundingRect.right, gameObject.Position.Y);
                // The direction flips as soon as a side sensor touches the block while moving that
                // way, even if a vertical exit is chosen below.
                ChangeDirection();
            }
            //moving left
            else if (col.Overlaps(leftCollider) && velocity.X <0)
            {
                //calculate position to the right
                leftPossy = new Vector2(col.Right() - collider.BoundingRect.left, gameObject.Position.Y);
                ChangeDirection();
            }
            //moving down
            if (col.Overlaps(botCollider) && velocity.Y < 0)
            {
                //calculate position above
                upPossy = new Vector2(gameObject.Position.X, col.gameObject.Position.Y + col.Height() - 4);
            }
            //moving up
            else if (col.Overlaps(topCollider))
            {
                // A top-sensor overlap yields an exit only while moving upward.
                if (velocity.Y > 0)
                {
                    //calculate position below
                    downPossy = new Vector2(gameObject.Position.X, col.gameObject.Position.Y - collider.Height());
                }
            }

            //get the distance to each possible position
            var upDist = downPossy.DistanceSquared(lastPosition);
            var downDist = upPossy.DistanceSquared(lastPosition);
            var leftDist = rightPossy.DistanceSquared(lastPosition);
            var rightDist = leftPossy.DistanceSquared(lastPosition);
            //choose the shortest one
            var smallest = TuffMath.Min(upDist, downDist, rightDist, leftDist);
            // If all four distances are infinite, no sensor proposed an exit and the object is
            // left in place.
            if (!float.IsInfinity(smallest))
            {
                //if it is a possible move and the shortest positon, move the player there
                if (leftDist == smallest)
                {
                    result = rightPossy;
                }
                else if (rightDist == smallest)
                {
                    result = leftPossy;
                }
                else if (upDist == smallest)
                {
                    result = downPossy;
                    velocity.Y = 0;
                }
                else if (downDist == smallest)
                {
                    // The -4 matches collisionB, so the collider bottom rests on the block top. A
                    // block at y 100 and 64 high puts the enemy at 160.
                    result = upPossy;
                    // Only this branch sets onGround, which enables the ledge check in Update.
                    onGround = true;
                    velocity.Y = 0.0f;
                }
                if (!result.IsInfinity())
                {
                    gameObject.Position = result; //moves the player
                    return true; //collision was sucessfully dodged via movement
                }
                //otherwise lose
            } //else already lost

            return false;
        }
        /// <summary>
        /// Negates the X speed. The sprite is flipped only when the new speed is positive, so
        /// unflipped means facing left. A zero speed stays zero and leaves the sprite unflipped.
        /// </summary>
        public virtual void ChangeDirection()
        {
            velocity.X *= -1;
            if (velocity.X > 0)
            {
                Sprite.FlipU = true;
            }
            else
            {
                Sprite.FlipU = false;
            }
        }

        public override void Destroy()
        {
            // Hides the sprite and unregisters the enemy from the level list after the base
            // destroy runs.
            base.Destroy();
            Sprite.Visible = false;
            TuffLevel.Instance.Enemies.Remove(this);
        }

        /// <summary>
        /// Enters the walking state from any state, which also ends a dead timer early.
        /// </summary>
        public virtual void WakeUp()
        {
            enemyState = EnemyStates.regular;
            Sprite.PlayAnimation("walk",-1);
        }

        /// <summary>
        /// Returns to the spawn point facing and walking left, then wakes the enemy.
        /// </summary>
        public void Reset()
        {
            Sprite.FlipU = false;
            velocity.X = -VariablesToFiddleWith.enemyWalkSpeed;
            gameObject.Position = startPosition;
            WakeUp();
        }
    }
}
