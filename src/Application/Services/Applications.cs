/*
 * Implements each application contract by passing calls down to the domain service injected into
 * its constructor. Classes that need operations beyond the shared set keep a second, typed
 * reference to the same service object, because the base field is only an IServiceBase. The others
 * reuse the inherited Get and GetById under entity-specific names. No class adds validation or
 * state of its own.
 */
using CORE.Application.Interfaces;
using CORE.Domain.Entities;
using CORE.Domain.Interfaces.Services;
using System.Collections.Generic;

namespace CORE.Application.Services
{
    public class UserApplication : ApplicationBase<User>, IUserApplication
    {
        /// <summary>
        /// The same object as the base field, typed as IUserService so SignIn, ResetPassword and
        /// ChangePassword can be reached.
        /// </summary>
        private readonly IUserService userService;

        public UserApplication(IUserService service) : base(service)
        {
            userService = service;
        }

        /// <summary>
        /// Forwards unchanged; a FaultException thrown by the service reaches the caller as is.
        /// </summary>
        public User SignIn(User user) { return userService.SignIn(user); }
        public void ResetPassword(string email) { userService.ResetPassword(email); }
        public void ChangePassword(User user, string password, string newPassword, string confirmPassword) { userService.ChangePassword(user, password, newPassword, confirmPassword); }
    }

    public class FuncionarioApplication : ApplicationBase<Funcionario>, IFuncionarioApplication
    {
        /// <summary>
        /// Typed copy of the injected service, used only for the probation query.
        /// </summary>
        private readonly IFuncionarioService funcionarioService;

        public FuncionarioApplication(IFuncionarioService service) : base(service)
        {
            funcionarioService = service;
        }

        public List<Funcionario> PrazoDeExperienciaProximoDoVencimento(int idCompany) { return funcionarioService.PrazoDeExperienciaProximoDoVencimento(idCompany); }
    }

    public class ConfigurationApplication : ApplicationBase<ConfigurationSystem>, IConfigurationApplication
    {
        private readonly IConfigurationService configurationService;

        public ConfigurationApplication(IConfigurationService service) : base(service)
        {
            configurationService = service;
        }

        public ConfigurationSystem GetConfiguration() { return configurationService.GetConfiguration(); }
    }

    public class PageApplication : ApplicationBase<PAGE>, IPageApplication
    {
        public PageApplication(IPageService service) : base(service) { }

        /// <summary>
        /// Alias of the inherited Get, returning every page.
        /// </summary>
        public List<PAGE> GetPage() { return Get(); }
        public List<PAGE> GetPage(PAGE filter) { return Get(filter); }
        public PAGE GetPageById(int id) { return GetById(id); }
        /// <summary>
        /// Only ID_MAP is set on the filter entity; the other properties keep their defaults, which
        /// are null for strings and zero for ints.
        /// </summary>
        public List<PAGE> GetPageByIdMap(int idMap) { return Get(new PAGE { ID_MAP = idMap }); }
    }

    public class MapApplication : ApplicationBase<MAP>, IMapApplication
    {
        public MapApplication(IMapService service) : base(service) { }

        /// <summary>
        /// Returns the inherited List&lt;MAP&gt; through the IList interface.
        /// </summary>
        public IList<MAP> GetMap() { return Get(); }
    }

    public class ProfileXFormApplication : ApplicationBase<ProfileXForm>, IProfileXFormApplication
    {
        public ProfileXFormApplication(IProfileXFormService service) : base(service) { }

        /// <summary>
        /// The results come from ProfileXFormRepository's joined query, so each item carries
        /// ProfileName and a filled Form.
        /// </summary>
        public List<ProfileXForm> GetProfileForm(ProfileXForm filter) { return Get(filter); }
        public ProfileXForm GetProfileFormById(int id) { return GetById(id); }
    }

    public class ComputerXProductApplication : ApplicationBase<ComputerXProduct>, IComputerXProductApplication
    {
        public ComputerXProductApplication(IComputerXProductService service) : base(service) { }

        /// <summary>
        /// The items come from ComputerXProductRepository's joined select, so ComputerDescription
        /// and ProductDescricao are filled.
        /// </summary>
        public List<ComputerXProduct> GetComputerProduct(ComputerXProduct filter) { return Get(filter); }
        public ComputerXProduct GetComputerProductById(int id) { return GetById(id); }
    }

    public class CustomerXProductApplication : ApplicationBase<CustomerXProduct>, ICustomerXProductApplication
    {
        public CustomerXProductApplication(ICustomerXProductService service) : base(service) { }

        /// <summary>
        /// CustomerNome on each item is taken from the funcionario row joined on IdCustomer.
        /// </summary>
        public List<CustomerXProduct> GetCustomerProduct(CustomerXProduct filter) { return Get(filter); }
        public CustomerXProduct GetCustomerProductById(int id) { return GetById(id); }
    }

    public class FormApplication : ApplicationBase<Form>, IFormApplication
    {
        public FormApplication(IFormService service) : base(service) { }
    }

    public class ProfileApplication : ApplicationBase<Profile>, IProfileApplication
    {
        public ProfileApplication(IProfileService service) : base(service) { }
    }

    public class ProductApplication : ApplicationBase<Product>, IProductApplication
    {
        public ProductApplication(IProductService service) : base(service) { }
    }

    public class ProductTypeApplication : ApplicationBase<ProductType>, IProductTypeApplication
    {
        public ProductTypeApplication(IProductTypeService service) : base(service) { }
    }

    public class ComputerApplication : ApplicationBase<Computer>, IComputerApplication
    {
        public ComputerApplication(IComputerService service) : base(service) { }
    }

    public class CargoApplication : ApplicationBase<Cargo>, ICargoApplication
    {
        public CargoApplication(ICargoService service) : base(service) { }
    }

    public class LojaApplication : ApplicationBase<Loja>, ILojaApplication
    {
        public LojaApplication(ILojaService service) : base(service) { }
    }

    public class DocumentoApplication : IDocumentoApplication
    {
        public DocumentoApplication(IDocumentoService service) { }
    }
}
