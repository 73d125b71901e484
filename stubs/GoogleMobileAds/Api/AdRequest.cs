// Stand-in for the Google Mobile Ads type that the ad interfaces name; no ad service is here.
namespace GoogleMobileAds.Api {

public class AdRequest {}

}
