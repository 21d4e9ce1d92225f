/*
 * Tag name constants; COLORHDR holds ColorHDR.
 */
namespace VELMELIX.Constants
{
    public static class Tags
    {
        public const string COLORHDR = "ColorHDR";
    }
}
