/*
 * Holds the default maximum hit points as a const, so the value is copied into calling code at
 * compile time.
 */
namespace VELMELIX
{
    public static class MyConstants
    {
        public const int DefaultMaxHitPoint = 3;
    }
}
