/*
 * Holds the user's domain name and access token, both settable.
 */
namespace MobileTH.Core.Interfaces
{
    public interface IUser
    {
        string DomainName { get; set; }

        string AccessToken { get; set; }
    }
}
