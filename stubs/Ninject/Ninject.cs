// Stand-in for Ninject (not served here): the kernel members that App_Start/NinjectWebCommon calls.
// Bind<T>().To/ToSelf/ToMethod, InSingletonScope, constructor injection (the constructor with the most
// parameters) and implicit self-binding of concrete classes, as Ninject's StandardKernel does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ninject
{
    public interface IContext
    {
        IKernel Kernel { get; }
    }

    public interface IKernel : IDisposable
    {
        BindingSyntax<T> Bind<T>();
        object Get(Type service);
        object TryGet(Type service);
    }

    public class BindingSyntax<T>
    {
        private readonly StandardKernel kernel;
        private Func<object> factory;

        internal BindingSyntax(StandardKernel kernel)
        {
            this.kernel = kernel;
        }

        public BindingSyntax<T> To<TImplementation>() where TImplementation : T
        {
            return Use(() => kernel.Build(typeof(TImplementation)));
        }

        public BindingSyntax<T> ToSelf()
        {
            return Use(() => kernel.Build(typeof(T)));
        }

        public BindingSyntax<T> ToMethod(Func<IContext, T> method)
        {
            return Use(() => method(kernel));
        }

        public BindingSyntax<T> InSingletonScope()
        {
            var instance = new Lazy<object>(factory);
            kernel.Singletons.Add(instance);
            return Use(() => instance.Value);
        }

        private BindingSyntax<T> Use(Func<object> factory)
        {
            this.factory = factory;
            // A second Bind of the same type replaces the first in this stub, whereas Ninject
            // keeps both bindings and Get then throws because they are ambiguous.
            kernel.Bindings[typeof(T)] = factory;
            return this;
        }
    }

    public class StandardKernel : IKernel, IContext
    {
        internal readonly Dictionary<Type, Func<object>> Bindings = new Dictionary<Type, Func<object>>();
        internal readonly List<Lazy<object>> Singletons = new List<Lazy<object>>();

        public IKernel Kernel { get { return this; } }

        public BindingSyntax<T> Bind<T>()
        {
            return new BindingSyntax<T>(this);
        }

        public object Get(Type service)
        {
            Func<object> factory;
            return Bindings.TryGetValue(service, out factory) ? factory() : Build(service);
        }

        public object TryGet(Type service)
        {
            return Bindings.ContainsKey(service) || (service.IsClass && !service.IsAbstract) ? Get(service) : null;
        }

        internal object Build(Type type)
        {
            if (!type.IsClass || type.IsAbstract)
            {
                // Ninject throws ActivationException for a type it cannot resolve; this stub
                // throws InvalidOperationException, and a dependency cycle recurses without
                // Ninject's cycle check.
                throw new InvalidOperationException("No binding for " + type.FullName);
            }
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters().Select(p => Get(p.ParameterType)).ToArray());
        }

        public void Dispose()
        {
            foreach (var singleton in Singletons.Where(s => s.IsValueCreated))
            {
                (singleton.Value as IDisposable)?.Dispose();
            }
            Bindings.Clear();
        }
    }
}
