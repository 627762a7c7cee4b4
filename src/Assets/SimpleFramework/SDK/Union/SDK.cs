// Stand-in for the ByteDance Union SDK's native side: no ad network here.
namespace ByteDance.Union
{
    public static class SDK
    {
        public static AdNative CreateAdNative()
        {
            return new AdNative();
        }
    }
}
