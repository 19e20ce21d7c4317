/*
 * Adapts up to three delegates to IServiceCreator, and each Create method simply invokes its own
 * delegate. Only create is required. The key-based and name-based delegates default to null, and
 * calling CreateByKey or CreateByName without them then throws NullReferenceException.
 */
using VELVORA.Core.Contracts;
using System;

namespace VELVORA.Core
{
    public class FuncServiceCreator<T> : IServiceCreator<T>
    {
        private readonly Func<object, T> byKey;
        private readonly Func<T> create;
        private readonly Func<string, T> byName;

        public FuncServiceCreator(Func<T> create, Func<object, T> createByKey = null, Func<string, T> createByName = null)
        {
            this.byName = createByName;
            this.byKey = createByKey;
            this.create = create;
        }

        public T Create()
        {
            return create.Invoke();
        }

        public T CreateByKey(object key)
        {
            return byKey.Invoke(key);
        }

        public T CreateByName(string name)
        {
            return byName.Invoke(name);
        }
    }
}
