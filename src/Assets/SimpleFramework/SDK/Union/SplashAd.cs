/*
 * Declares an empty ad type with no members or behaviour.
 */
namespace ByteDance.Union
{
    public class SplashAd
    {
    }
}
