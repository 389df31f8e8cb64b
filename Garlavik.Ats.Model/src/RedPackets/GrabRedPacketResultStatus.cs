/*
 * Outcome codes for a red-packet grab attempt, where zero means Invalid.
 */
namespace Garlavik.Ats.Model.RedPackets
{
    public enum GrabRedPacketResultStatus
    {
        Invalid = 0,
        Succeed = 1,
        Took = 2,
        Over = 3,
        CanJoinActivity = 4
    }
}
