/*
 * Makes a character its own single target point.
 */
namespace VELMELIX.Entity.AITargets
{
    public class CharacterAITarget : AITarget
    {
        protected void Awake()
        {
            type = Type.Character;
            targets = new[] { transform };
        }
    }
}
