// Stand-in for the cross-promotion SDK (Percent.CrossPromotion): headless, written from the project's calls.
namespace Percent
{
    public static class CrossPromotion
    {
        // Would show the SDK's promotion ads: nothing to show here.
        public static void showAds() { }
    }
}
