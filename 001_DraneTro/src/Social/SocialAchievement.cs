/*
 * Abstract data holder for one achievement's state: id, whether it is revealed or unlocked, and
 * step progress. The setters are protected, so only subclasses fill these values.
 */
namespace DraneTro.Social
{
    public abstract class SocialAchievement
    {
        public string id { get; protected set; }
        public bool isRevealed { get; protected set; }
        public bool isUnlocked { get; protected set; }
        public bool isIncremental { get; protected set; }
        public int currentSteps { get; protected set; }
        public int totalSteps { get; protected set; }
    }
}
