/*
 * Makes a collectible its own single target point.
 */
namespace VELMELIX.Entity.AITargets
{
    public class CollectibleAITarget : AITarget
    {
        protected void Awake()
        {
            type = Type.Collectible;
            targets = new[] { transform };
        }
    }
}
