// Small replacement of the rate-us pop-up (AppAdvisory.VSRATE.RateUsManager): it keeps whether the
// pop-up shows; nothing is drawn.
namespace AppAdvisory.VSRATE;

public static class RateUsManager
{
    private static bool visible;

    public static void ShowRateUs(bool show) => visible = show;
    public static bool RateUsIsVisible() => visible;
}
