/*
 * Plain command holder: a name plus an untyped parameter object.
 */
namespace MobileTH.Core.Components
{
    public class JsProviderCommand
    {
        public string Name { get; set; }
        public object Params { get; set; }
    }
}
