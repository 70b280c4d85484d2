// Stand-in for Unity's UnityEngine.Playables.FrameData: the frame info handed to ProcessFrame;
// nothing reads it, so it carries nothing.
namespace UnityEngine.Playables
{
    public partial struct FrameData
    {
    }
}
