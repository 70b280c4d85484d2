// Stand-in for Google Mobile Ads' AdRequest and its Builder: a request carries nothing here, as
// every ad loads.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
