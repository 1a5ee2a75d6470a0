/*
 * Ninject module that maps app interfaces to Android implementations; App passes it to the kernel,
 * which runs Load once when built.
 */
using Android.Graphics;
using Java.IO;
using MobileTH.Core.Interfaces;
using MobileTH.Droid.Components;
using MobileTH.Droid.Interfaces;
using MobileTH.Droid.Models;
using MobileTH.Droid.Pages;
using Ninject.Modules;

namespace MobileTH.Droid.IoC
{
    public class NinjectAppModule : NinjectModule
    {
        public override void Load()
        {
            //Pages
            Bind<Interfaces.IWebViewPage>().To<MainActivity>().InSingletonScope();

            //Models
            Bind<IUser>().To<User>().InSingletonScope();

            //Components
            Bind<IPush>().To<Push>().InSingletonScope();
            // Every binding is singleton-scoped, so each resolve of an interface from the same
            // kernel returns one shared instance, and any state it keeps is shared app-wide.
            Bind<IPreloader>().To<Preloader>().InSingletonScope();
            Bind<IJsProvider>().To<JsProvider>().InSingletonScope();
            Bind<IFileProvider<File>>().To<FileProvider>().InSingletonScope();
            Bind<IFileLoader>().To<FileLoader>().InSingletonScope();
            Bind<IMessage>().To<Message>().InSingletonScope();
            Bind<IDialog>().To<Dialog>().InSingletonScope();
            Bind<IAppUninstall>().To<AppUninstall>().InSingletonScope();
        }
    }
}
