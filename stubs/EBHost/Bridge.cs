// Stand-in for the EB CAD program (see Program.cs). Each add-on assembly carries its own embedded
// copy of the SYDATO.EB.Interop types (the older add-on two: its commands and its CAD side); on
// Windows the runtime treats such copies (same GUID, [TypeIdentifier]) as one type, Mono does not.
// This program compiles the newer add-on's interop files itself and joins the copies here: an
// object crossing to another assembly travels as a proxy that implements that assembly's
// interfaces of the same names and forwards each call by name, converting its arguments and
// results to the types the called side declares (interop enums by value, numbers to the widths of
// that copy). A member the host's copy lacks is served by the host object's public method of that
// name. The host calls the add-on's reactors by interface and member name (Fire).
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
        // Each object has one proxy in each other assembly, so identity (Equals) holds across the line.
        private readonly Dictionary<Tuple<object, Assembly>, object> proxies = new Dictionary<Tuple<object, Assembly>, object>(new Same());
        private readonly Dictionary<object, object> targets = new Dictionary<object, object>(new Same());

        public Bridge(Assembly addon) { addonSide = addon; }

        public object ToAddon(object value) { return Cross(value, addonSide, null); }
        public object ToHost(object value) { return Cross(value, hostSide, null); }
        public T ToHost<T>(object value) { return (T)ToHost(value); }

        /// <summary>The object a proxy stands for (the object itself when it is none).</summary>
        public object Unwrap(object value)
        {
            object target;
            lock (proxies) return value != null && targets.TryGetValue(value, out target) ? target : value;
        }

        /// <summary>
        /// Calls the member of the add-on object's interface of that name (a reactor callback),
        /// its arguments crossed to that interface's assembly.
        /// </summary>
        public void Fire(object reactor, string interfaceName, string member, params object[] args)
        {
            object target = Unwrap(reactor);
            Type on = target.GetType().GetInterfaces().FirstOrDefault(i => i.Name == interfaceName);
            if (on == null) return;
            MethodInfo method = on.GetMethods().First(m => m.Name == member && m.GetParameters().Length == args.Length);
            var parameters = method.GetParameters();
            try { method.Invoke(target, args.Select((a, i) => Convert(a, parameters[i].ParameterType, on.Assembly)).ToArray()); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        /// <summary>
        /// The value as the expected type: numbers and enums converted, interop interfaces crossed
        /// to the assembly that declares them, other objects to the given side.
        /// </summary>
        private object Convert(object value, Type expected, Assembly side)
        {
            if (expected.IsByRef) expected = expected.GetElementType();
            if (value == null || expected != typeof(object) && expected.IsInstanceOfType(value)) return value;
            if (expected.IsEnum) return Enum.ToObject(expected, System.Convert.ToInt64(value));
            if (expected.IsPrimitive && value is IConvertible) return System.Convert.ChangeType(value, expected);
            if (expected.IsInterface && expected.Namespace == Namespace) return Cross(value, expected.Assembly, expected);
            if (expected == typeof(object)) return Cross(value, side, null);
            return value;
        }

        private object Cross(object value, Assembly side, Type expected)
        {
            if (value == null) return null;
            value = Unwrap(value);
            Type type = value.GetType();
            if (type.IsEnum && type.Namespace == Namespace && type.Assembly != side)
                return Enum.ToObject(side.GetType(type.FullName, true), System.Convert.ToInt64(value));
            if (expected != null ? expected.IsInstanceOfType(value) : type.Assembly == side) return value;
            var interfaces = Interfaces(value, side).ToList();
            if (expected != null && !interfaces.Contains(expected)) interfaces.Add(expected);
            if (interfaces.Count == 0) return value;
            var key = Tuple.Create(value, side);
            object proxy;
            lock (proxies) // the add-on's auto-save timer calls in from another thread
            {
                if (!proxies.TryGetValue(key, out proxy) || (expected != null && !expected.IsInstanceOfType(proxy)))
                {
                    if (proxy != null) interfaces = interfaces.Union(proxy.GetType().GetInterfaces().Where(i => i.Namespace == Namespace)).ToList();
                    proxy = generator.CreateInterfaceProxyWithoutTarget(interfaces[0], interfaces.Skip(1).ToArray(), new Forward(this, value));
                    proxies[key] = proxy;
                    targets[proxy] = value;
                }
            }
            return proxy;
        }

        /// <summary>The interfaces of the given side named like the interop interfaces the object implements.</summary>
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

            public Forward(Bridge bridge, object target)
            {
                this.bridge = bridge;
                this.target = target;
            }

            public void Intercept(IInvocation invocation)
            {
                MethodInfo called = invocation.Method;
                int count = called.GetParameters().Length;
                Type on = target.GetType().GetInterfaces().FirstOrDefault(i => i.FullName == called.DeclaringType.FullName);
                MethodInfo method = on == null ? null : on.GetMethods().FirstOrDefault(m => m.Name == called.Name && m.GetParameters().Length == count);
                if (method == null)
                    method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == called.Name && m.GetParameters().Length == count);
                if (method == null)
                    throw new NotImplementedException(called.DeclaringType.Name + "." + called.Name + " is not served here");
                var parameters = method.GetParameters();
                var calledParameters = called.GetParameters();
                Assembly targetSide = target.GetType().Assembly, callerSide = called.DeclaringType.Assembly;
                object[] args = invocation.Arguments.Select((a, i) => bridge.Convert(a, parameters[i].ParameterType, targetSide)).ToArray();
                object result;
                try { result = method.Invoke(target, args); }
                catch (TargetInvocationException ex) { throw ex.InnerException; }
                for (int i = 0; i < args.Length; i++)
                    if (calledParameters[i].ParameterType.IsByRef)
                        invocation.Arguments[i] = bridge.Convert(args[i], calledParameters[i].ParameterType, callerSide);
                if (called.ReturnType != typeof(void))
                    invocation.ReturnValue = bridge.Convert(result, called.ReturnType, callerSide);
            }
        }

        class Same : IEqualityComparer<object>, IEqualityComparer<Tuple<object, Assembly>>
        {
            public new bool Equals(object a, object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(object o) { return RuntimeHelpers.GetHashCode(o); }
            public bool Equals(Tuple<object, Assembly> a, Tuple<object, Assembly> b) { return ReferenceEquals(a.Item1, b.Item1) && a.Item2 == b.Item2; }
            public int GetHashCode(Tuple<object, Assembly> t) { return RuntimeHelpers.GetHashCode(t.Item1) ^ t.Item2.GetHashCode(); }
        }
    }
}
