/*
 * A page that hosts a JsProvider and handles the commands it delivers.
 */
using MobileTH.Core.Components;

namespace MobileTH.Core.Interfaces
{
    public interface IWebViewPage
    {
        void JsProviderHandler(JsProviderCommand command);

        IJsProvider JsProvider { get; set; }
    }
}
