/*
 * Wraps GcmService registration behind IPush. Each call runs on the thread pool, and any exception
 * goes to ExceptionHandler instead of producing a faulted task.
 */
using MobileTH.Core.Interfaces;
using System;
using System.Threading.Tasks;

using Android.Content;
using Android.App;
using Gcm.Client;
using Android.Widget;
using MobileTH.Core.Components;
using MobileTH.Core.Models;
using Newtonsoft.Json;

namespace MobileTH.Droid.Components
{
    public class Push : IPush
    {
        Activity Context { get; set; }
        public Push(Activity context)
        {
            Context = context;
        }

        public Task RegisterAsync(string[] tags)
        {
            return Task.Run(()=>
            {
                try
                {
                    // The device and manifest checks come first; if either throws, registration is
                    // skipped.
                    GcmClient.CheckDevice(Context);
                    GcmClient.CheckManifest(Context);

                    // Must come before Tags is set, since UnRegister clears Tags when a Hub
                    // exists; it also drops the previous hub registration.
                    GcmService.UnRegister(Context);

                    GcmService.Tags = tags;

                    // Hub has to exist before Register, because OnRegistered uses it when the id
                    // arrives.
                    GcmService.Initialize(Context, Config.Push.HubName);
                    GcmService.Register(Context);
                }
                catch(Exception x)
                {
                    ExceptionHandler.Handling(x);
                }
            });
            
        }

        public Task UnRegisterAllAsync()
        {
            return Task.Run(()=>
            {
                try
                {
                    GcmService.UnRegister(Context);
                }
                catch (Exception x)
                {
                    ExceptionHandler.Handling(x);
                }
            });
        }
    }
}
