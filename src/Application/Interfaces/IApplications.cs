/*
 * Declares the application-layer contracts the UI depends on, one per entity. Each inherits the
 * shared operations of IApplicationBase and adds only entity-specific queries or account actions.
 * The classes in CORE.Application.Services implement them by forwarding to the matching domain
 * services.
 */
using CORE.Domain.Entities;
using System.Collections.Generic;

namespace CORE.Application.Interfaces
{
    public interface IUserApplication : IApplicationBase<User>
    {
        /// <summary>
        /// Returns the user found for user.Login, with profile and access rows loaded by the
        /// repository, or null when there is no such login.
        /// </summary>
        User SignIn(User user);
        void ResetPassword(string email);
        /// <summary>
        /// The current password must verify against the stored hash, and newPassword must be
        /// non-empty and equal confirmPassword; otherwise the domain service throws FaultException.
        /// </summary>
        void ChangePassword(User user, string password, string newPassword, string confirmPassword);
    }

    public interface IFuncionarioApplication : IApplicationBase<Funcionario>
    {
        /// <summary>
        /// Employees of the given company whose probation end falls within the next
        /// FuncionarioService.DiasAviso days, counting today.
        /// </summary>
        List<Funcionario> PrazoDeExperienciaProximoDoVencimento(int idCompany);
    }

    public interface IFormApplication : IApplicationBase<Form> { }

    public interface IProfileApplication : IApplicationBase<Profile> { }

    public interface IProfileXFormApplication : IApplicationBase<ProfileXForm>
    {
        List<ProfileXForm> GetProfileForm(ProfileXForm filter);
        ProfileXForm GetProfileFormById(int id);
    }

    public interface IConfigurationApplication : IApplicationBase<ConfigurationSystem>
    {
        ConfigurationSystem GetConfiguration();
    }

    public interface IPageApplication : IApplicationBase<PAGE>
    {
        List<PAGE> GetPage();
        List<PAGE> GetPage(PAGE filter);
        PAGE GetPageById(int id);
        /// <summary>
        /// Pages whose ID_MAP equals idMap, obtained by filtering with a PAGE that has only ID_MAP
        /// set.
        /// </summary>
        List<PAGE> GetPageByIdMap(int idMap);
    }

    public interface IMapApplication : IApplicationBase<MAP>
    {
        IList<MAP> GetMap();
    }

    public interface IProductApplication : IApplicationBase<Product> { }

    public interface IProductTypeApplication : IApplicationBase<ProductType> { }

    public interface IComputerApplication : IApplicationBase<Computer> { }

    public interface IComputerXProductApplication : IApplicationBase<ComputerXProduct>
    {
        List<ComputerXProduct> GetComputerProduct(ComputerXProduct filter);
        ComputerXProduct GetComputerProductById(int id);
    }

    public interface ICustomerXProductApplication : IApplicationBase<CustomerXProduct>
    {
        List<CustomerXProduct> GetCustomerProduct(CustomerXProduct filter);
        CustomerXProduct GetCustomerProductById(int id);
    }

    public interface ICargoApplication : IApplicationBase<Cargo> { }

    public interface ILojaApplication : IApplicationBase<Loja> { }

    public interface IDocumentoApplication { }
}
