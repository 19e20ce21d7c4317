using System;
using System.Windows.Forms;
using VELVORA.Core.Contracts;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// Creates the message boxes and questions for the user, owned by the given window when it is
    /// one.
    /// </summary>
    public static class CoreFactory
    {
        public static IUserCommunicator CreateUserCommunicator(this Control owner)
        {
            return new UserCommunicator(owner);
        }

        public static IUserCommunicator CreateUserCommunicator(object owner = null)
        {
            return new UserCommunicator(owner as IWin32Window);
        }

        public static Lazy<IUserCommunicator> CreateUserCommunicatorLazy(object owner = null)
        {
            return new Lazy<IUserCommunicator>(() => CreateUserCommunicator(owner));
        }
    }
}
