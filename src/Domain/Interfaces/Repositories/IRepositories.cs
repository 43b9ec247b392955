/*
 * Data-access contracts, one per entity, each inheriting the shared operations of IRepositoryBase
 * and implemented in CORE.Infrastructure.Repositories. Only the user contract adds a method of its
 * own.
 */
using CORE.Domain.Entities;
using System.Collections.Generic;

namespace CORE.Domain.Interfaces.Repositories
{
    public interface IUserRepository : IRepositoryBase<User>
    {
        /// <summary>
        /// Returns the user with this login, along with its profile and the profile's access rows,
        /// or null when the login is blank or unknown.
        /// </summary>
        User SignIn(string login);
    }

    public interface IFuncionarioRepository : IRepositoryBase<Funcionario> { }

    public interface IFormRepository : IRepositoryBase<Form> { }

    public interface IProfileRepository : IRepositoryBase<Profile> { }

    public interface IProfileXFormRepository : IRepositoryBase<ProfileXForm> { }

    public interface IConfigurationRepository : IRepositoryBase<ConfigurationSystem> { }

    public interface IPageRepository : IRepositoryBase<PAGE> { }

    public interface IMapRepository : IRepositoryBase<MAP> { }

    public interface IProductRepository : IRepositoryBase<Product> { }

    public interface IProductTypeRepository : IRepositoryBase<ProductType> { }

    public interface IComputerRepository : IRepositoryBase<Computer> { }

    public interface IComputerXProductRepository : IRepositoryBase<ComputerXProduct> { }

    public interface ICustomerXProductRepository : IRepositoryBase<CustomerXProduct> { }

    public interface ICargoRepository : IRepositoryBase<Cargo> { }

    public interface ILojaRepository : IRepositoryBase<Loja> { }

    public interface IDocumentoRepository { }
}
