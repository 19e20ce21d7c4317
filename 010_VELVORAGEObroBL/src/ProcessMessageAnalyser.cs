/*
 * Answers addressing questions about an IProcessMessage. The instance methods compare its UserId
 * with the user id given at construction, where a null UserId means all users. The static methods
 * compare Host with the current host name, where a null Host means all hosts.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.BL
{
    public class ProcessMessageAnalyser
    {
        private readonly int? loggedInUserId;

        public ProcessMessageAnalyser(int? loggedInUserId)
        {
            this.loggedInUserId = loggedInUserId;
        }

        public static bool IsSentFromThisApplication(IProcessMessage message)
        {
            return message.SenderApp == ProcessMessage.GetCurrentProcessName();
        }

        public bool IsLoggedInUserReceiverOf(IProcessMessage message)
        {
            // This is a nullable comparison, so with no user logged in, a message whose UserId is
            // null also matches.
            return message.UserId == loggedInUserId;
        }

        public bool AreAllUsersReceiverOf(IProcessMessage message)
        {
            return !message.UserId.HasValue;
        }

        public bool IsUserLoggedIn()
        {
            return loggedInUserId.HasValue;
        }

        public static bool IsForThisHost(IProcessMessage message)
        {
            var currentHost = ProcessMessage.GetCurrentHostName();
            return message.Host == currentHost;
        }

        public static bool IsForAllHosts(IProcessMessage message)
        {
            return message.Host == null;
        }
    }
}
