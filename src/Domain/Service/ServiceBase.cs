/*
 * Gives every domain service the six basic operations by delegating them straight to the injected
 * repository. Members are virtual so a concrete service can change one operation, and the
 * protected repository field lets subclasses such as UserService run extra queries and edits
 * through the same object.
 */
using CORE.Domain.Interfaces.Services;
using CORE.Domain.Interfaces.Repositories;
using System.Collections.Generic;

namespace CORE.Domain.Service
{
    /// <summary>
    /// Serviço de domínio comum: repassa a consulta e a gravação ao repositório da entidade.
    /// </summary>
    public abstract class ServiceBase<T> : IServiceBase<T> where T : class
    {
        /// <summary>
        /// Shared with subclasses; UserService reads and edits users through it directly.
        /// </summary>
        protected readonly IRepositoryBase<T> repository;

        protected ServiceBase(IRepositoryBase<T> repository)
        {
            this.repository = repository;
        }

        public virtual List<T> Get() { return repository.Get(); }
        public virtual List<T> Get(T filter) { return repository.Get(filter); }
        public virtual T GetById(int id) { return repository.GetById(id); }
        public virtual int Create(T entity) { return repository.Create(entity); }
        public virtual void Edit(T entity) { repository.Edit(entity); }
        public virtual void Delete(int id) { repository.Delete(id); }
    }
}
