using System.Collections.Generic;

namespace CORE.Application.Interfaces
{
    /// <summary>
    /// Consulta, inclusão, alteração e exclusão comuns a todas as entidades, repassadas ao serviço de domínio.
    /// </summary>
    public interface IApplicationBase<T> where T : class
    {
        List<T> Get();
        List<T> Get(T filter);
        T GetById(int id);
        int Create(T entity);
        void Edit(T entity);
        void Delete(int id);
    }
}
