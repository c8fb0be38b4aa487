namespace WPFPropertiesPanel.Tests
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Remoting.Messaging;
    using System.Runtime.Remoting.Proxies;
    using WPFCommonFiles.Interfaces;

    // The editor's IPropertiesPanel (or another interface it hands in) as a double: every call is
    // recorded as "Name arg arg", a query answers through Answer (by method name and arguments),
    // from Returns (by method name) or with its type's default. A proxy stands in for a class
    // because the panel's interface has about a hundred members.
    public class PanelDouble : RealProxy
    {
        public readonly List<string> Calls = new List<string>();

        public readonly Dictionary<string, object> Returns = new Dictionary<string, object>();

        public Func<string, object[], object> Answer;

        public PanelDouble() : this(typeof(IPropertiesPanel))
        {
        }

        private PanelDouble(Type type) : base(type)
        {
            Panel = GetTransparentProxy() as IPropertiesPanel;
        }

        public IPropertiesPanel Panel { get; }

        public static T Fake<T>(Func<string, object[], object> answer = null) => (T)new PanelDouble(typeof(T)) { Answer = answer }.GetTransparentProxy();

        public override IMessage Invoke(IMessage message)
        {
            var call = (IMethodCallMessage)message;
            var method = (MethodInfo)call.MethodBase;
            var result = Answer?.Invoke(call.MethodName, call.InArgs);
            if (result == null && !Returns.TryGetValue(call.MethodName, out result) && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
            {
                result = Activator.CreateInstance(method.ReturnType);
            }

            if (method.ReturnType == typeof(void))
            {
                Calls.Add(string.Join(" ", new[] { call.MethodName }.Concat(call.InArgs.Select(Text))));
            }

            return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
        }

        private static string Text(object argument) =>
            argument is IEnumerable items && !(argument is string) ? string.Join(",", items.Cast<object>()) : Convert.ToString(argument, System.Globalization.CultureInfo.InvariantCulture);
    }
}
