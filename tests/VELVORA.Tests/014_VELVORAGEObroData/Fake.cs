using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace VELVORA.Tests.GEObueroData
{
    /// <summary>
    /// An interface whose properties and methods answer the values given by name, and default otherwise.
    /// </summary>
    internal class Fake<T> : RealProxy where T : class
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        private Fake() : base(typeof(T)) { }

        public static T Of(params (string name, object value)[] values)
        {
            var fake = new Fake<T>();
            foreach (var (name, value) in values)
                fake.values[name] = value;
            return (T)fake.GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var name = call.MethodName.StartsWith("get_") ? call.MethodName.Substring(4) : call.MethodName;
            var returnType = ((MethodInfo)call.MethodBase).ReturnType;
            if (!values.TryGetValue(name, out var result) && returnType.IsValueType && returnType != typeof(void))
                result = Activator.CreateInstance(returnType);
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
