// Stand-in for Ninject.Web.Common and Ninject.Web.Mvc (not served here): the Bootstrapper that keeps the kernel,
// the HTTP modules that NinjectWebCommon registers, and the MVC dependency resolver that Ninject's MVC
// integration installs so that controllers get their constructor arguments from the kernel.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        private static IKernel kernelInstance;

        public IKernel Kernel { get { return kernelInstance; } }

        public void Initialize(Func<IKernel> createKernelCallback)
        {
            kernelInstance = createKernelCallback();
            DependencyResolver.SetResolver(new NinjectDependencyResolver(kernelInstance));
        }

        public void ShutDown()
        {
            if (kernelInstance != null)
            {
                kernelInstance.Dispose();
                kernelInstance = null;
            }
        }
    }

    public class NinjectDependencyResolver : IDependencyResolver
    {
        private readonly IKernel kernel;

        public NinjectDependencyResolver(IKernel kernel)
        {
            this.kernel = kernel;
        }

        public object GetService(Type serviceType)
        {
            return kernel.TryGet(serviceType);
        }

        public IEnumerable<object> GetServices(Type serviceType)
        {
            object service = serviceType.IsInterface ? kernel.TryGet(serviceType) : null;
            return service == null ? new object[0] : new[] { service };
        }
    }

    /// <summary>
    /// Starts the HTTP modules bound in the kernel for each application instance.
    /// </summary>
    public class NinjectHttpModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            var module = new Bootstrapper().Kernel?.TryGet(typeof(IHttpModule)) as IHttpModule;
            module?.Init(context);
        }

        public void Dispose() { }
    }

    /// <summary>
    /// The stand-in kernel has no request scope, so there is nothing to release at the end of a request.
    /// </summary>
    public class OnePerRequestHttpModule : IHttpModule
    {
        public void Init(HttpApplication context) { }

        public void Dispose() { }
    }

    /// <summary>
    /// The stand-in kernel does no property injection, so the application instance needs nothing.
    /// </summary>
    public class HttpApplicationInitializationHttpModule : IHttpModule
    {
        public void Init(HttpApplication context) { }

        public void Dispose() { }
    }
}
