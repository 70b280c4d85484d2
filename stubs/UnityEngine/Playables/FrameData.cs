// Stand-in for Unity's UnityEngine.Playables.FrameData: timing of the frame being evaluated.
namespace UnityEngine.Playables
{
    public partial struct FrameData
    {
        public FrameData(ulong frameId, float deltaTime, float weight)
            : this()
        {
            this.frameId = frameId;
            this.deltaTime = deltaTime;
            this.weight = weight;
            effectiveWeight = weight;
        }

        public ulong frameId { get; private set; }
        public float deltaTime { get; private set; }
        public float weight { get; private set; }
        public float effectiveWeight { get; private set; }
    }
}
