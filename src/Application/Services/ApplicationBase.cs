/*
 * Holds the domain service for one entity type and forwards list, filtered list, lookup, create,
 * edit and delete to it without adding logic. All members are virtual, so an application class can
 * replace a single operation.
 */
using CORE.Application.Interfaces;
using CORE.Domain.Interfaces.Services;
using System.Collections.Generic;

namespace CORE.Application.Services
{
    /// <summary>
    /// Aplicação comum: repassa a consulta e a gravação ao serviço de domínio da entidade.
    /// </summary>
    public abstract class ApplicationBase<T> : IApplicationBase<T> where T : class
    {
        /// <summary>
        /// Shared with subclasses; those needing extra service methods keep a second, typed
        /// reference to this same object.
        /// </summary>
        protected readonly IServiceBase<T> service;

        protected ApplicationBase(IServiceBase<T> service)
        {
            this.service = service;
        }

        public virtual List<T> Get() { return service.Get(); }
        public virtual List<T> Get(T filter) { return service.Get(filter); }
        public virtual T GetById(int id) { return service.GetById(id); }
        public virtual int Create(T entity) { return service.Create(entity); }
        public virtual void Edit(T entity) { service.Edit(entity); }
        public virtual void Delete(int id) { service.Delete(id); }
    }
}
