/*
 * Implements the repositories on top of RepositoryBase, each naming its table and key column for
 * the shared operations. Some override hooks: Exact picks out certain columns by name, Select
 * swaps in a joined SQL text that fills display-only fields, and Query lets Dapper split each
 * joined row into two objects. UserRepository also assembles the signed-in user from three
 * repositories that share one DBCore.
 */
using CORE.Domain.Entities;
using CORE.Domain.Interfaces.Repositories;
using Dapper;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CORE.Infrastructure.Repositories
{
    public class UserRepository : RepositoryBase<User>, IUserRepository
    {
        public UserRepository(DBCore db) : base(db, "users", "IdUser") { }

        /// <summary>
        /// Returns true only for Login and Email; every other User column answers false.
        /// </summary>
        protected override bool Exact(string column) { return column == "Login" || column == "Email"; }

        /// <summary>
        /// O usuário do login com o perfil, os acessos do perfil e a tela de cada acesso; null se não existe.
        /// </summary>
        public User SignIn(string login)
        {
            // A blank login returns null without querying; otherwise the first row matching the
            // login is taken.
            User user = string.IsNullOrWhiteSpace(login) ? null : Get(new User { Login = login }).FirstOrDefault();

            if (user != null)
            {
                // A missing profile row is replaced by an empty Profile, so the next line can
                // always set its access list.
                user.Profile = new ProfileRepository(db).GetById(user.IdProfile) ?? new Profile();
                // When IdProfile is zero or negative, the filter uses -1 instead of the raw value.
                user.Profile.ProfileXForm = new ProfileXFormRepository(db).Get(new ProfileXForm { ID_PROFILE = user.IdProfile > 0 ? user.IdProfile : -1 });
            }

            // Null only when the login is blank or matches no user.
            return user;
        }
    }

    public class ProfileXFormRepository : RepositoryBase<ProfileXForm>, IProfileXFormRepository
    {
        public ProfileXFormRepository(DBCore db) : base(db, "profilexform", "ID_PROFILE_FORM") { }

        protected override string Select
        {
            // The profilename alias fills the NotMapped ProfileName, and the form columns come
            // last so the multi-map below can split at them. Inner joins leave out access rows
            // whose profile or form row is missing.
            get { return "SELECT t.*, p.name AS profilename, f.* FROM profilexform t JOIN profile p ON p.idprofile = t.id_profile JOIN form f ON f.idform = t.id_form"; }
        }

        protected override List<ProfileXForm> Query(IDbConnection connection, string sql, object args)
        {
            // Dapper reads each row as two objects, splitting at the idform column that opens f.*,
            // and the Form part is attached to its access row before it is returned.
            return connection.Query<ProfileXForm, Form, ProfileXForm>(sql, (access, form) => { access.Form = form; return access; }, args, splitOn: "idform").ToList();
        }
    }

    public class ComputerXProductRepository : RepositoryBase<ComputerXProduct>, IComputerXProductRepository
    {
        public ComputerXProductRepository(DBCore db) : base(db, "computerxproduct", "IdComputerXProduct") { }

        protected override string Select
        {
            // The aliases fill the NotMapped ComputerDescription and ProductDescricao; inner joins
            // leave out links whose computer or product row is missing.
            get { return "SELECT t.*, c.description AS computerdescription, p.descricao AS productdescricao FROM computerxproduct t JOIN computer c ON c.idcomputer = t.idcomputer JOIN product p ON p.idproduct = t.idproduct"; }
        }
    }

    public class CustomerXProductRepository : RepositoryBase<CustomerXProduct>, ICustomerXProductRepository
    {
        public CustomerXProductRepository(DBCore db) : base(db, "customerxproduct", "IdCustomerXProduct") { }

        protected override string Select
        {
            // The customer side is joined to the funcionario table by matching idfuncionario to
            // idcustomer, and its nome becomes CustomerNome.
            get { return "SELECT t.*, c.nome AS customernome, p.descricao AS productdescricao FROM customerxproduct t JOIN funcionario c ON c.idfuncionario = t.idcustomer JOIN product p ON p.idproduct = t.idproduct"; }
        }
    }

    public class PageRepository : RepositoryBase<PAGE>, IPageRepository
    {
        public PageRepository(DBCore db) : base(db, "page", "ID_PAGE") { }

        /// <summary>
        /// For pages, only URL is reported as an exact column.
        /// </summary>
        protected override bool Exact(string column) { return column == "URL"; }
    }

    public class FuncionarioRepository : RepositoryBase<Funcionario>, IFuncionarioRepository
    {
        public FuncionarioRepository(DBCore db) : base(db, "funcionario", "IdFuncionario") { }
    }

    public class FormRepository : RepositoryBase<Form>, IFormRepository
    {
        public FormRepository(DBCore db) : base(db, "form", "IdForm") { }
    }

    public class ProfileRepository : RepositoryBase<Profile>, IProfileRepository
    {
        public ProfileRepository(DBCore db) : base(db, "profile", "IdProfile") { }
    }

    public class ConfigurationRepository : RepositoryBase<ConfigurationSystem>, IConfigurationRepository
    {
        public ConfigurationRepository(DBCore db) : base(db, "configurationsystem", "IdConfigurationSystem") { }
    }

    public class MapRepository : RepositoryBase<MAP>, IMapRepository
    {
        public MapRepository(DBCore db) : base(db, "map", "ID_MAP") { }
    }

    public class ProductRepository : RepositoryBase<Product>, IProductRepository
    {
        public ProductRepository(DBCore db) : base(db, "product", "IdProduct") { }
    }

    public class ProductTypeRepository : RepositoryBase<ProductType>, IProductTypeRepository
    {
        public ProductTypeRepository(DBCore db) : base(db, "producttype", "IdProductType") { }
    }

    public class ComputerRepository : RepositoryBase<Computer>, IComputerRepository
    {
        public ComputerRepository(DBCore db) : base(db, "computer", "IdComputer") { }
    }

    public class CargoRepository : RepositoryBase<Cargo>, ICargoRepository
    {
        public CargoRepository(DBCore db) : base(db, "cargo", "IdCargo") { }
    }

    public class LojaRepository : RepositoryBase<Loja>, ILojaRepository
    {
        public LojaRepository(DBCore db) : base(db, "loja", "IdLoja") { }
    }

    public class DocumentoRepository : IDocumentoRepository
    {
        public DocumentoRepository(DBCore db) { }
    }
}
