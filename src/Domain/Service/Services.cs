/*
 * Implements the domain services. Most of them only bind a repository to ServiceBase. UserService
 * handles the sign-in lookup, password reset by e-mail and password change, FuncionarioService
 * finds employees whose probation ends soon, and ConfigurationService returns the stored settings.
 * Errors meant for the user are thrown as FaultException with a Portuguese message. Passwords are
 * stored only as PasswordHash.Hash output and checked with PasswordHash.Verify.
 */
using CORE.Domain.Entities;
using CORE.Domain.Interfaces.Repositories;
using CORE.Domain.Interfaces.Services;
using Core.Security;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using System.Net.Mail;
using System.ServiceModel;

namespace CORE.Domain.Service
{
    public class UserService : ServiceBase<User>, IUserService
    {
        /// <summary>
        /// The same object as the base repository, typed so its SignIn query can be reached.
        /// </summary>
        private readonly IUserRepository userRepository;

        public UserService(IUserRepository repository) : base(repository)
        {
            userRepository = repository;
        }

        public User SignIn(User user)
        {
            // Only the login is passed on; the repository returns null for an unknown login and
            // loads the profile and access rows for a known one.
            return userRepository.SignIn(user.Login);
        }

        /// <summary>
        /// Gera uma nova senha para o usuário do e-mail, grava o hash e envia a senha por e-mail (configuração SMTP do Web.config).
        /// </summary>
        public void ResetPassword(string email)
        {
            // A null or blank e-mail skips the query. Otherwise the trimmed address is the only
            // filter value, and UserRepository treats Email as an exact column; when several rows
            // match, the first is taken.
            User user = string.IsNullOrWhiteSpace(email) ? null : repository.Get(new User { Email = email.Trim() }).FirstOrDefault();

            if (user == null)
            {
                throw new FaultException("E-mail não cadastrado!");
            }

            // Format N gives 32 hexadecimal digits with no hyphens, and the first 8 of them become
            // the new password.
            string password = Guid.NewGuid().ToString("N").Substring(0, 8);
            user.Password = PasswordHash.Hash(password);
            // The hash is saved before any mail is sent, so an exception from Send leaves the
            // stored password already changed.
            repository.Edit(user);

            // Reads the smtp element under system.net/mailSettings in the configuration file; its
            // From address becomes the sender.
            var smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            using (var client = new SmtpClient { DeliveryMethod = smtp.DeliveryMethod })
            {
                // With pickup-directory delivery, the client writes the message as a file, so the
                // folder is created if missing and its full path is assigned.
                if (smtp.DeliveryMethod == SmtpDeliveryMethod.SpecifiedPickupDirectory)
                {
                    client.PickupDirectoryLocation = Directory.CreateDirectory(smtp.SpecifiedPickupDirectory.PickupDirectoryLocation).FullName;
                }
                client.Send(smtp.From, user.Email, "Nova senha", "Olá " + user.Name + ", sua nova senha é: " + password);
            }
        }

        /// <summary>
        /// Troca a senha do usuário autenticado, se a senha atual confere e a nova é igual à confirmação.
        /// </summary>
        public void ChangePassword(User user, string password, string newPassword, string confirmPassword)
        {
            // Reloads the user by IdUser so the check uses the saved hash rather than whatever the
            // caller's object holds; a null user is treated like an unknown one.
            User stored = user == null ? null : repository.GetById(user.IdUser);

            if (stored == null)
            {
                throw new FaultException("Usuário não autenticado!");
            }
            // The checks run in this order: unknown user, wrong current password, then an empty
            // new password or one that differs from confirmPassword. Each throws FaultException,
            // and nothing is saved until all three pass.
            if (!PasswordHash.Verify(password, stored.Password))
            {
                throw new FaultException("Senha atual inválida!");
            }
            if (string.IsNullOrEmpty(newPassword) || newPassword != confirmPassword)
            {
                throw new FaultException("A nova senha e a confirmação não conferem!");
            }

            stored.Password = PasswordHash.Hash(newPassword);
            repository.Edit(stored);
        }
    }

    public class FuncionarioService : ServiceBase<Funcionario>, IFuncionarioService
    {
        /// <summary>
        /// Dias de antecedência com que o fim do contrato de experiência é avisado.
        /// </summary>
        public const int DiasAviso = 10;

        public FuncionarioService(IFuncionarioRepository repository) : base(repository) { }

        /// <summary>
        /// Funcionários da empresa cujo contrato de experiência (45 ou 90 dias da admissão) vence nos próximos dias.
        /// </summary>
        public List<Funcionario> PrazoDeExperienciaProximoDoVencimento(int idCompany)
        {
            // Taken once so that every employee is compared against the same day.
            DateTime hoje = DateTime.Today;

            // The company id goes to the repository as a filter and is checked again in memory.
            // For each employee, an end date is formed by adding each ExperienciaVencer entry's
            // IdExperienciaVencer, in days, to the admission date. The employee is kept if any
            // such date falls from today through today plus DiasAviso, both ends included.
            // Example: with an entry of 45, someone admitted 40 days ago ends in 5 days and is
            // kept, while someone admitted 30 days ago ends in 15 and is kept only if another
            // entry matches.
            return repository.Get(new Funcionario { IdCompany = idCompany })
                .Where(f => f.IdCompany == idCompany && ExperienciaVencer.Get().Select(e => f.DataAdmissao.Date.AddDays(e.IdExperienciaVencer))
                    .Any(fim => fim >= hoje && fim <= hoje.AddDays(DiasAviso)))
                .ToList();
        }
    }

    public class ConfigurationService : ServiceBase<ConfigurationSystem>, IConfigurationService
    {
        public ConfigurationService(IConfigurationRepository repository) : base(repository) { }

        public ConfigurationSystem GetConfiguration()
        {
            // Returns the first row, or a new empty ConfigurationSystem when the list is empty.
            return repository.Get().FirstOrDefault() ?? new ConfigurationSystem();
        }
    }

    public class FormService : ServiceBase<Form>, IFormService
    {
        public FormService(IFormRepository repository) : base(repository) { }
    }

    public class ProfileService : ServiceBase<Profile>, IProfileService
    {
        public ProfileService(IProfileRepository repository) : base(repository) { }
    }

    public class ProfileXFormService : ServiceBase<ProfileXForm>, IProfileXFormService
    {
        public ProfileXFormService(IProfileXFormRepository repository) : base(repository) { }
    }

    public class PageService : ServiceBase<PAGE>, IPageService
    {
        public PageService(IPageRepository repository) : base(repository) { }
    }

    public class MapService : ServiceBase<MAP>, IMapService
    {
        public MapService(IMapRepository repository) : base(repository) { }
    }

    public class ProductService : ServiceBase<Product>, IProductService
    {
        public ProductService(IProductRepository repository) : base(repository) { }
    }

    public class ProductTypeService : ServiceBase<ProductType>, IProductTypeService
    {
        public ProductTypeService(IProductTypeRepository repository) : base(repository) { }
    }

    public class ComputerService : ServiceBase<Computer>, IComputerService
    {
        public ComputerService(IComputerRepository repository) : base(repository) { }
    }

    public class ComputerXProductService : ServiceBase<ComputerXProduct>, IComputerXProductService
    {
        public ComputerXProductService(IComputerXProductRepository repository) : base(repository) { }
    }

    public class CustomerXProductService : ServiceBase<CustomerXProduct>, ICustomerXProductService
    {
        public CustomerXProductService(ICustomerXProductRepository repository) : base(repository) { }
    }

    public class CargoService : ServiceBase<Cargo>, ICargoService
    {
        public CargoService(ICargoRepository repository) : base(repository) { }
    }

    public class LojaService : ServiceBase<Loja>, ILojaService
    {
        public LojaService(ILojaRepository repository) : base(repository) { }
    }

    public class DocumentoService : IDocumentoService
    {
        public DocumentoService(IDocumentoRepository repository) { }
    }
}
