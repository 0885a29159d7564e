/*
 * Sound names used as keys for the audio manager's play and stop calls.
 */
namespace cmdShared
{
    public static class Sounds
    {
        public const string AudioLoopMotor = "loop_motor";
        public const string AudioResultPointsLoop = "loop_result_points";
    }
}
