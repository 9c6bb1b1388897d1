// Stand-in for the ad service that the game shows its ads through, which is not rebuilt here:
// showAds only prints that an ad was shown.
public class AdsControl
{
    public static AdsControl Instance { get; } = new AdsControl();

    public void showAds()
    {
        System.Console.WriteLine("Ad: an ad was shown");
    }
}
