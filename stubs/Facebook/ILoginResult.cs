// Stand-in for the Facebook SDK's ILoginResult: what a login attempt reports.
namespace Facebook.Unity
{
    public interface ILoginResult
    {
        bool Cancelled { get; }
    }
}
