// Stand-in for Cinemachine's timeline track, whose clips name the virtual cameras that a timeline
// cuts between.
using UnityEngine.Timeline;

namespace Cinemachine.Timeline
{
    public class CinemachineTrack : TrackAsset
    {
    }
}
