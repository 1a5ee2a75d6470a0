/*
 * Android application entry that builds the Ninject kernel on start and exposes it statically;
 * Stop ends the whole process.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using MobileTH.Droid.IoC;
using Ninject;

namespace MobileTH.Droid
{
    [Application]
    public class App : Application
    {
        public App(IntPtr handle, JniHandleOwnership transfer)
            : base(handle, transfer)
        { }

        public override void OnCreate()
        {
            // Building the kernel first means Container is set before base startup code runs.
            Initialize();
            base.OnCreate();
        }

        public static StandardKernel Container { get; set; }

        private static void Initialize()
        {
            Container = new StandardKernel(new NinjectAppModule());
        }

        public static void Stop()
        {
            Process.KillProcess(Process.MyPid());
        }
    }
}
