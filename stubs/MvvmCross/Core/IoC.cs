// Stand-in for MvvmCross's IoC (Mvx.IoCProvider, IMvxIoCProvider, MvxIoCProvider): register and resolve
// singletons and types, and construct classes by resolving their constructor parameters.
using System.Reflection;
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        /// <summary>The provider made by MvxIoCProvider.Initialize; null before it.</summary>
        public static IMvxIoCProvider? IoCProvider { get; internal set; }
    }
}

namespace MvvmCross.IoC
{
    public interface IMvxIoCProvider
    {
        T Resolve<T>() where T : class;
        bool TryResolve<T>(out T resolved) where T : class;
        void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;
        void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom;
        T IoCConstruct<T>() where T : class;
        object IoCConstruct(Type type);
    }

    public class MvxIoCProvider : IMvxIoCProvider
    {
        private readonly object sync = new();
        // Each entry makes (or hands back) the object registered for a type.
        private readonly Dictionary<Type, Func<object>> resolvers = new();

        /// <summary>Makes a new empty provider and publishes it as Mvx.IoCProvider.</summary>
        public static IMvxIoCProvider Initialize()
        {
            var provider = new MvxIoCProvider();
            Mvx.IoCProvider = provider;
            return provider;
        }

        private void Set(Type type, Func<object> resolver)
        {
            lock (sync)
                resolvers[type] = resolver;
        }

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        private object Resolve(Type type)
        {
            if (TryResolve(type, out var resolved))
                return resolved!;
            throw new MvvmCross.Exceptions.MvxException($"Failed to resolve type {type.FullName}");
        }

        public bool TryResolve<T>(out T resolved) where T : class
        {
            var found = TryResolve(typeof(T), out var obj);
            resolved = (T)obj!;
            return found;
        }

        private bool TryResolve(Type type, out object? resolved)
        {
            Func<object>? resolver;
            lock (sync)
                resolvers.TryGetValue(type, out resolver);
            resolved = resolver?.Invoke();
            return resolver != null;
        }

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
            => Set(typeof(TInterface), () => theObject);

        public void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom
            => Set(typeof(TFrom), () => IoCConstruct(typeof(TTo)));

        public T IoCConstruct<T>() where T : class => (T)IoCConstruct(typeof(T));

        /// <summary>
        /// Uses the public constructor with the most parameters; each parameter is resolved, or gets its
        /// default value when it is optional and not registered.
        /// </summary>
        public object IoCConstruct(Type type)
        {
            var ctor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public)
                .OrderByDescending(c => c.GetParameters().Length)
                .FirstOrDefault()
                ?? throw new MvvmCross.Exceptions.MvxException($"No public constructor on {type.FullName}");
            var args = ctor.GetParameters()
                .Select(p => TryResolve(p.ParameterType, out var value) ? value
                    : p.IsOptional ? p.DefaultValue
                    : throw new MvvmCross.Exceptions.MvxException($"Failed to resolve parameter {p.Name} of type {p.ParameterType.FullName} for {type.FullName}"))
                .ToArray();
            return ctor.Invoke(args);
        }
    }
}

namespace MvvmCross.Exceptions
{
    public class MvxException(string message) : Exception(message);
}
