/*
 * Character movement modes: GettingIn and BeingCarried.
 */
namespace VELMELIX.Entity.Inputs
{
    public enum CharacterMovementType
    {
        GettingIn,
        BeingCarried
    }
}
