using System.Collections.Generic;

namespace CORE.Domain.Interfaces.Services
{
    /// <summary>
    /// Consulta, inclusão, alteração e exclusão comuns a todas as entidades. Get(filter) devolve as linhas
    /// que atendem aos campos preenchidos do filtro (texto contém, id igual); um filtro vazio devolve todas.
    /// </summary>
    public interface IServiceBase<T> where T : class
    {
        List<T> Get();
        List<T> Get(T filter);
        T GetById(int id);
        int Create(T entity);
        void Edit(T entity);
        void Delete(int id);
    }
}
