/*
 * Bundles the user, message, preloader and dialog services that a page exposes.
 */
namespace MobileTH.Core.Interfaces
{
    public interface IPage
    {
        IUser User { get; set; }

        IMessage Message { get; set; }

        IPreloader Preloader { get; set; }

        IDialog Dialog { get; set; }
    }
}
