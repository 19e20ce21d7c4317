/*
 * Wraps an Autofac component context to resolve T on demand: Create throws when T isn't
 * registered, while the by-name and by-key variants return null when no matching registration
 * exists.
 */
using Autofac;
using VELVORA.Core.Contracts;

namespace VELVORA.Core
{
    public class ServiceCreator<T> : IServiceCreator<T> where T : class
    {
        private readonly IComponentContext context;

        public ServiceCreator(IComponentContext context)
        {
            this.context = context;
        }

        public T Create()
        {
            return context.Resolve<T>();
        }

        public T CreateByName(string name)
        {
            return context.ResolveOptionalNamed<T>(name);
        }

        public T CreateByKey(object key)
        {
            return context.ResolveOptionalKeyed<T>(key);
        }
    }
}
