/*
 * Two-way bridge that runs JavaScript in the web view and receives JSON calls from it.
 */
namespace MobileTH.Core.Interfaces
{
    public interface IJsProvider
    {
        void CallJsInWebView(string jsCode);

        void OnCallJsFromWebView(string json);
    }
}
