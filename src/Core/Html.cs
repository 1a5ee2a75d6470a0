/*
 * Builds a full-screen HTML error page from localized texts, rebuilt on every read.
 */
using MobileTH.Core.Models;

namespace MobileTH.Core
{
    public static class Html
    {
        /// <summary>
        /// The script shows 20, 19 … 1 at one-second ticks and navigates when the counter reaches
        /// 0, after about twenty seconds, or at once on a button press. The target is the '{url}'
        /// token in the markup.
        /// </summary>
        public static string CouldNotConnect =>
            "<html id='service' style=\"height:100%;overflow:hidden;\"><body style=\"height:100%\"><table style=\"width:100%;height:100%\"><tr><td style=\"text-align:center\"><div style=\"font-size:13px;margin-bottom:10px\">" +
            I18N.Main.CouldNotConnect +
            "</div><button onclick='reload()' style='background:#007aff;color:#fff;border:none;padding:7px 12px;'>" +
            I18N.Main.TryAgain +
            " <span id='counter' style='width:50px'><span></button></td></tr></table></body><script>function reload(){clearInterval(interval); location.href='{url}';} var counter=20;var el=document.getElementById('counter');var interval=setInterval(function(){el.innerHTML=counter; counter--; if (counter == 0) { reload(); } }, 1000); </script></html>";
    }
}
