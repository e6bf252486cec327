/*
 * Shared file names for the player's jump and landing sounds.
 */
namespace Tuffy
{
    public class ResourceNames
    {
        public ResourceNames()
        {
        }

        public static string JumpSound = "player_jump.wav";
        public static string LandSound = "land.wav";

    }
}
