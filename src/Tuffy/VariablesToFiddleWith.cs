/*
 * Shared tuning values kept as static, non-readonly fields, so any code can change them at run
 * time and every reader sees the new value. Of those shown, the camera reads blockSize,
 * cameraFallOffset and playerMaxFallSpeed.
 */
using Sce.PlayStation.Core;

namespace Tuffy
{
	public class VariablesToFiddleWith
	{
		public static string permanentLvlPath = "/Application/assets/data/levels/permaLevel.level";
		
		/// <summary>
		/// The camera's lock zones are measured in multiples of this, so changing it moves every
		/// zone and lock value.
		/// </summary>
		public static float blockSize = 48;
		
		public static float airTurnSpeedDecay = 0.4f;
		public static float jumpForwardSpeed = 0f;
		public static float singleTurnSideJumpWindow = 0.25f;
		public static float doubleTurnLongJumpTimeWindow = 0.25f;
		public static float doubleTurnAddedLongJumpSpeed = 400f;
		public static float walkOffJumpTimeBuffer = 0.04f;
		
		public static Vector2 movingPlatformJump = new Vector2(500f, 900f);
		
		public static float playerAcceleration = 1000f;
		public static float playerDeceleration = 2500f;
		
		public static float playerMaxRunSpeed = 425f;
		
		public static float playerWallElasticity = 0.7f;

		public static float playerMinJumpLength = 0.05f; //This is 1 frame at 20 FPS
		public static float playerMaxJumpLength = 0.25f;
		
		public static float playerBaseJumpSpeed = 500f;
		public static float playerBoostJumpAcceleration = 777f;
		
		public static float playerFlutterLength = 0.25f;
		
		public static float playerMaxFallSpeed = 1000f;
		
		public static float playerWallJumpWindow = 0.2f;

		public static float playerStunFallTime = 0.5f; // In seconds
		
		public static float springMaxSpeed = 800f;
		public static float springVerticalAcceleration = 16000f;
		public static float springTime = 0.8f;

		public static float gravity = 6600f;
		public static float floatGravity = 500f;
		
		public static float enemyBounceMagnitude = 800f;
		public static float enemyBouceWindow = 0.05f;
		
		public static float enemyWalkSpeed = 64f;
		public static float enemyFallSpeed = 320f;
		public static float enemyAcceleration = 100f;
		
		public static float enemyRespawnTime = 2f;
		
		public static float springPower = 2000f;
		public static float springForwardAcceleration = 600f;
		
		/// <summary>
		/// The camera divides this by playerMaxFallSpeed to get its fall lead per unit of fall
		/// speed: 150 / 1000 = 0.15.
		/// </summary>
		public static float cameraFallOffset = 150;
		
		public static float freezeWallJump = 0.15f;
		public static float freezeEnemyBounce = 0.15f;
		public static float freezeSpring = 0.15f;
		public static float freezeDeath = 1.5f;
		
	}
}
