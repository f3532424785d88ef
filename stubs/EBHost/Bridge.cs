// Stand-in for the EB CAD program (see Program.cs). The add-on carries its own embedded copy of
// the SYDATO.EB.Interop types; on Windows the runtime treats two such copies (same GUID,
// [TypeIdentifier]) as one type, Mono does not. This program compiles the add-on's interop files
// itself and joins the two copies here: an object crossing from one side to the other travels as a
// proxy that implements the other side's interfaces of the same names and forwards each call by
// name, converting its arguments and results the same way (interop enums by value).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Castle.DynamicProxy;

namespace SYDATO.Stubs.EBHost
{
    class Bridge
    {
        const string Namespace = "SYDATO.EB.Interop";
        private readonly ProxyGenerator generator = new ProxyGenerator();
        private readonly Assembly hostSide = typeof(Bridge).Assembly;
        private readonly Assembly addonSide;
        // Each object has one proxy on the other side, so identity (Equals) holds across the line.
        private readonly Dictionary<object, object> proxies = new Dictionary<object, object>(new Same());
        private readonly Dictionary<object, object> targets = new Dictionary<object, object>(new Same());

        public Bridge(Assembly addon) { addonSide = addon; }

        public object ToAddon(object value) { return Cross(value, addonSide); }
        public object ToHost(object value) { return Cross(value, hostSide); }
        public T ToHost<T>(object value) { return (T)ToHost(value); }

        private object Cross(object value, Assembly side)
        {
            if (value == null) return null;
            object target;
            lock (proxies) if (targets.TryGetValue(value, out target)) return target;
            Type type = value.GetType();
            if (type.IsEnum && type.Namespace == Namespace && type.Assembly != side)
                return Enum.ToObject(side.GetType(type.FullName, true), Convert.ToInt64(value));
            Type[] interfaces = Interfaces(value, side).ToArray();
            if (interfaces.Length == 0) return value;
            object proxy;
            lock (proxies) // the add-on's auto-save timer calls in from another thread
            {
                if (!proxies.TryGetValue(value, out proxy))
                {
                    proxy = generator.CreateInterfaceProxyWithoutTarget(interfaces[0], interfaces.Skip(1).ToArray(), new Forward(this, value, side));
                    proxies[value] = proxy;
                    targets[proxy] = value;
                }
            }
            return proxy;
        }

        /// <summary>The interfaces on the given side named like the interop interfaces the object implements.</summary>
        private static IEnumerable<Type> Interfaces(object value, Assembly side)
        {
            return value.GetType().GetInterfaces()
                .Where(i => i.Namespace == Namespace && i.Assembly != side)
                .Select(i => side.GetType(i.FullName))
                .Where(i => i != null);
        }

        class Forward : IInterceptor
        {
            private readonly Bridge bridge;
            private readonly object target;
            private readonly Assembly side;

            public Forward(Bridge bridge, object target, Assembly side)
            {
                this.bridge = bridge;
                this.target = target;
                this.side = side;
            }

            public void Intercept(IInvocation invocation)
            {
                MethodInfo called = invocation.Method;
                Assembly back = side == bridge.hostSide ? bridge.addonSide : bridge.hostSide;
                Type on = target.GetType().GetInterfaces().First(i => i.FullName == called.DeclaringType.FullName);
                MethodInfo method = on.GetMethods().First(m => m.Name == called.Name && m.GetParameters().Length == called.GetParameters().Length);
                object[] args = invocation.Arguments.Select(a => bridge.Cross(a, back)).ToArray();
                object result;
                try { result = method.Invoke(target, args); }
                catch (TargetInvocationException ex) { throw ex.InnerException; }
                var parameters = called.GetParameters();
                for (int i = 0; i < args.Length; i++)
                    if (parameters[i].ParameterType.IsByRef)
                        invocation.Arguments[i] = bridge.Cross(args[i], side);
                invocation.ReturnValue = bridge.Cross(result, side);
            }
        }

        class Same : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
        }
    }
}
