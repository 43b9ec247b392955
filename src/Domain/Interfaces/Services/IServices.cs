/*
 * Domain-service contracts implemented in CORE.Domain.Service. Each extends IServiceBase for one
 * entity, and the user, employee and configuration contracts add operations on top; the
 * application classes depend on these contracts.
 */
using CORE.Domain.Entities;
using System.Collections.Generic;

namespace CORE.Domain.Interfaces.Services
{
    public interface IUserService : IServiceBase<User>
    {
        /// <summary>
        /// Matches on the login only, through IUserRepository.SignIn.
        /// </summary>
        User SignIn(User user);
        /// <summary>
        /// Throws FaultException for a blank or unknown e-mail; otherwise it stores a new hashed
        /// password and mails the plain one.
        /// </summary>
        void ResetPassword(string email);
        void ChangePassword(User user, string password, string newPassword, string confirmPassword);
    }

    public interface IFuncionarioService : IServiceBase<Funcionario>
    {
        /// <summary>
        /// Filters by company and by probation end dates falling from today through today plus
        /// DiasAviso.
        /// </summary>
        List<Funcionario> PrazoDeExperienciaProximoDoVencimento(int idCompany);
    }

    public interface IFormService : IServiceBase<Form> { }

    public interface IProfileService : IServiceBase<Profile> { }

    public interface IProfileXFormService : IServiceBase<ProfileXForm> { }

    public interface IConfigurationService : IServiceBase<ConfigurationSystem>
    {
        /// <summary>
        /// Never null: when no row exists, the result is a new, empty ConfigurationSystem.
        /// </summary>
        ConfigurationSystem GetConfiguration();
    }

    public interface IPageService : IServiceBase<PAGE> { }

    public interface IMapService : IServiceBase<MAP> { }

    public interface IProductService : IServiceBase<Product> { }

    public interface IProductTypeService : IServiceBase<ProductType> { }

    public interface IComputerService : IServiceBase<Computer> { }

    public interface IComputerXProductService : IServiceBase<ComputerXProduct> { }

    public interface ICustomerXProductService : IServiceBase<CustomerXProduct> { }

    public interface ICargoService : IServiceBase<Cargo> { }

    public interface ILojaService : IServiceBase<Loja> { }

    public interface IDocumentoService { }
}
