using VELMELIX.Entity.Passables;

namespace VELMELIX.Entity.AITargets
{
    public class PassableAITarget : AITarget
    {
        protected void Awake()
        {
        }
    }
}
