/*
 * Holds the goal and moving-block texture file names as string constants.
 */
using Sce.PlayStation.HighLevel.GameEngine2D.Base;

namespace Tuffy
{
    public static class TextureNames
    {
        public const string GoalTexture = "goal.png";
        public const string MovingBlockTexture = "movingblock.png";
    }
}
