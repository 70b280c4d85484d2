// Stand-in for Google Mobile Ads' AdSize: the banner sizes used.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");

        readonly string m_name;

        AdSize(string name)
        {
            m_name = name;
        }

        public override string ToString()
        {
            return m_name;
        }
    }
}
