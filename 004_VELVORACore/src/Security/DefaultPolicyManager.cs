/*
 * Serves the single policy given at construction for every lookup; GetPolicyBy ignores its
 * argument, null included.
 */
using VELVORA.Core.Contracts;

namespace VELVORA.Core.Security
{
    public class DefaultPolicyManager : IPolicyManager
    {
        private readonly IPolicy policy;

        public DefaultPolicyManager(IPolicy policy)
        {
            this.policy = policy;
        }

        public IPolicy GetPolicyBy(object value)
        {
            return policy;
        }
    }
}
