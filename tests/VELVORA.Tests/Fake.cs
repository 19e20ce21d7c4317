using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace VELVORA.Tests
{
    /// <summary>
    /// An interface whose members answer the values given by name (default otherwise) and that
    /// records the names and arguments of the methods called.
    /// </summary>
    internal class Fake<T> : RealProxy where T : class
    {
        /// <summary>
        /// Answers are keyed by name only, so overloads share one answer, and a repeated name in Of
        /// keeps its last value.
        /// </summary>
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public List<string> Calls { get; } = new List<string>();
        public List<object[]> Arguments { get; } = new List<object[]>();

        private Fake() : base(typeof(T)) { }

        /// <summary>
        /// The Fake itself is discarded, so the caller gets only the proxy.
        /// </summary>
        public static T Of(params (string name, object value)[] values) => Of(out _, values);

        public static T Of(out Fake<T> fake, params (string name, object value)[] values)
        {
            fake = new Fake<T>();
            foreach (var (name, value) in values)
                fake.values[name] = value;
            return (T)fake.GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            Calls.Add(call.MethodName);
            Arguments.Add(call.Args);
            // Only "get_" is stripped, so a setter call such as "set_X" never matches a property's
            // answer and is only recorded.
            var name = call.MethodName.StartsWith("get_") ? call.MethodName.Substring(4) : call.MethodName;
            var returnType = ((MethodInfo)call.MethodBase).ReturnType;
            // Without an answer, a value type gets its default instance. A reference type stays
            // null, and void is excluded.
            if (!values.TryGetValue(name, out var result) && returnType.IsValueType && returnType != typeof(void))
                result = Activator.CreateInstance(returnType);
            // The ReturnMessage carries no out arguments, so out and ref parameters are not
            // filled.
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
