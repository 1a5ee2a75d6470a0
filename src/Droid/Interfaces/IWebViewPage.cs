/*
 * Combines the web view page and Android page contracts, adding the pending file-upload callback
 * and the URI of the last camera photo.
 */
using Android.Net;
using Android.Webkit;
using Android.Widget;
using System;
using MobileTH.Core.Interfaces;

namespace MobileTH.Droid.Interfaces
{
    public interface IWebViewPage : Core.Interfaces.IWebViewPage, IPage
    {
        IValueCallback UploadFileCallback { get; set; }

        Android.Net.Uri LastCameraPhotoFileUri { get; set; }
    }
}
