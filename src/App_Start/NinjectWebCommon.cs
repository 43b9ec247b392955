/*
 * Builds the application's Ninject dependency container before the web application starts, because
 * the assembly-level PreApplicationStartMethod attribute names Start. Start registers two HTTP
 * modules and hands CreateKernel to the shared bootstrapper. CreateKernel makes the kernel, adds
 * two infrastructure bindings and then calls RegisterServices. RegisterServices maps each
 * application, domain-service and repository interface to its implementation. Stop shuts down the
 * same bootstrapper instance.
 */
using CORE.Application.Interfaces;
using CORE.Application.Services;
using CORE.Domain.Interfaces.Repositories;
using CORE.Domain.Interfaces.Services;
using CORE.Domain.Service;
using CORE.Infrastructure;
using CORE.Infrastructure.Repositories;
using Microsoft.Web.Infrastructure.DynamicModuleHelper;
using Ninject;
using Ninject.Web.Common;
using System;
using System.Web;

[assembly: PreApplicationStartMethod(typeof(CORE.BackOffice.UI.App_Start.NinjectWebCommon), "Start")]

namespace CORE.BackOffice.UI.App_Start
{
    /// <summary>
    /// Classe responsável por gerenciar e disponibilizar as instâncias das interfaces para a injeção de dependência
    /// </summary>
    public static class NinjectWebCommon
    {
        /// <summary>
        /// Static, so Start and Stop share this one bootstrapper and the kernel it holds.
        /// </summary>
        private static readonly Bootstrapper bootstrapper = new Bootstrapper();

        /// <summary>
        /// Starts the application
        /// </summary>
        public static void Start()
        {
            // Modules are registered in code because Start runs before the application's module
            // list is built. OnePerRequestHttpModule releases request-scoped objects when each
            // request ends.
            DynamicModuleUtility.RegisterModule(typeof(OnePerRequestHttpModule));
            DynamicModuleUtility.RegisterModule(typeof(NinjectHttpModule));
            // The bootstrapper calls CreateKernel once and keeps the kernel it returns.
            bootstrapper.Initialize(CreateKernel);
        }

        /// <summary>
        /// Stops the application.
        /// </summary>
        public static void Stop()
        {
            // Releases the kernel created by Start, along with the objects it still tracks.
            bootstrapper.ShutDown();
        }

        /// <summary>
        /// Creates the kernel that will manage your application.
        /// </summary>
        /// <returns>The created kernel.</returns>
        private static IKernel CreateKernel()
        {
            var kernel = new StandardKernel();
            // If any binding throws, the half-built kernel is disposed and the original exception
            // is rethrown unchanged.
            try
            {
                // Lets injected code ask for the running kernel through a delegate instead of
                // taking a direct dependency on it.
                kernel.Bind<Func<IKernel>>().ToMethod(ctx => () => new Bootstrapper().Kernel);
                // Allows NinjectHttpModule to inject into the application's other HTTP modules.
                kernel.Bind<IHttpModule>().To<HttpApplicationInitializationHttpModule>();

                RegisterServices(kernel);
                return kernel;
            }
            catch
            {
                kernel.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Load your modules or register your services here!
        /// </summary>
        /// <param name="kernel">The kernel.</param>
        private static void RegisterServices(IKernel kernel)
        {
            //OBS: Toda classe que for usada nos controllers (Injeção de dependência) de CORE.BackOffice.UI devem estar dentro do método RegisterServices
            #region Application

            kernel.Bind<IUserApplication>().To<UserApplication>();
            // These application-layer bindings have no scope, so each resolution creates a new
            // instance.
            kernel.Bind<IFuncionarioApplication>().To<FuncionarioApplication>();
            kernel.Bind<IFormApplication>().To<FormApplication>();
            kernel.Bind<IProfileApplication>().To<ProfileApplication>();
            kernel.Bind<IProfileXFormApplication>().To<ProfileXFormApplication>();
            kernel.Bind<IConfigurationApplication>().To<ConfigurationApplication>();
            // The CMS URL route constraint resolves this binding on every incoming request to
            // check whether the URL belongs to a stored page.
            kernel.Bind<IPageApplication>().To<PageApplication>();
            kernel.Bind<IProductApplication>().To<ProductApplication>();
            kernel.Bind<IProductTypeApplication>().To<ProductTypeApplication>();
            kernel.Bind<IComputerApplication>().To<ComputerApplication>();
            kernel.Bind<IComputerXProductApplication>().To<ComputerXProductApplication>();
            kernel.Bind<ICustomerXProductApplication>().To<CustomerXProductApplication>();
            kernel.Bind<IDocumentoApplication>().To<DocumentoApplication>();
            kernel.Bind<IMapApplication>().To<MapApplication>();
            #endregion

            #region Domain
            // Domain-service bindings, also without scope, so a new instance is created each time
            // one is resolved.
            kernel.Bind<IUserService>().To<UserService>();
            kernel.Bind<IFuncionarioService>().To<FuncionarioService>();
            kernel.Bind<IFormService>().To<FormService>();
            kernel.Bind<IProfileService>().To<ProfileService>();
            kernel.Bind<IProfileXFormService>().To<ProfileXFormService>();
            kernel.Bind<IConfigurationService>().To<ConfigurationService>();
            kernel.Bind<IPageService>().To<PageService>();
            kernel.Bind<IProductService>().To<ProductService>();
            kernel.Bind<IProductTypeService>().To<ProductTypeService>();
            kernel.Bind<IComputerService>().To<ComputerService>();
            kernel.Bind<IComputerXProductService>().To<ComputerXProductService>();
            kernel.Bind<ICustomerXProductService>().To<CustomerXProductService>();
            kernel.Bind<IDocumentoService>().To<DocumentoService>();
            kernel.Bind<IMapService>().To<MapService>();
            #endregion

            #region Repositories
            // Repository bindings, one for each entity listed in the two layers above.
            kernel.Bind<IUserRepository>().To<UserRepository>();
            kernel.Bind<IFuncionarioRepository>().To<FuncionarioRepository>();
            kernel.Bind<IFormRepository>().To<FormRepository>();
            kernel.Bind<IProfileRepository>().To<ProfileRepository>();
            kernel.Bind<IProfileXFormRepository>().To<ProfileXFormRepository>();
            kernel.Bind<IConfigurationRepository>().To<ConfigurationRepository>();
            kernel.Bind<IPageRepository>().To<PageRepository>();
            kernel.Bind<IProductRepository>().To<ProductRepository>();
            kernel.Bind<IProductTypeRepository>().To<ProductTypeRepository>();
            kernel.Bind<IComputerRepository>().To<ComputerRepository>();
            kernel.Bind<IComputerXProductRepository>().To<ComputerXProductRepository>();
            kernel.Bind<ICustomerXProductRepository>().To<CustomerXProductRepository>();
            kernel.Bind<IDocumentoRepository>().To<DocumentoRepository>();
            kernel.Bind<IMapRepository>().To<MapRepository>();
            #endregion

            #region DB
            // The only singleton here: every resolution of DBCore returns the same instance for as
            // long as the kernel lives.
            kernel.Bind<DBCore>().ToSelf().InSingletonScope();
            #endregion
        }
    }
}
