/*
 * Builds SQL from an entity's properties and runs it with Dapper, opening one DBCore connection
 * per call. The constructor fixes the column list once. Get, Create and Edit take their column and
 * parameter names from that list, so each property name must match both a column and a Dapper
 * parameter. Subclasses can replace Select, Exact and Query, and every read goes through Query.
 */
using CORE.Domain.Interfaces.Repositories;
using Dapper;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using System.Reflection;

namespace CORE.Infrastructure.Repositories
{
    /// <summary>
    /// Consulta e gravação comuns com Dapper: as colunas da tabela são as propriedades simples da entidade
    /// (sem [NotMapped]), com o mesmo nome em minúsculas.
    /// </summary>
    public abstract class RepositoryBase<T> : IRepositoryBase<T> where T : class
    {
        protected readonly DBCore db;
        private readonly string table;
        /// <summary>
        /// Primary-key column: it is left out of INSERT and SET, and it is used for ORDER BY and
        /// for the WHERE of GetById, Edit and Delete.
        /// </summary>
        private readonly string key;
        private readonly PropertyInfo[] columns;

        protected RepositoryBase(DBCore db, string table, string key)
        {
            this.db = db;
            this.table = table;
            this.key = key;
            // Enum, Guid, collection and nested-object properties are left out, because IsColumn
            // accepts only primitives (bool included), string, DateTime and decimal, nullable or
            // not.
            columns = typeof(T).GetProperties().Where(p => IsColumn(p.PropertyType) && !p.IsDefined(typeof(NotMappedAttribute))).ToArray();
        }

        private static bool IsColumn(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type == typeof(string) || type == typeof(DateTime) || type == typeof(decimal);
        }

        /// <summary>
        /// Consulta de onde vêm as linhas; a tabela tem o apelido t.
        /// </summary>
        protected virtual string Select { get { return "SELECT t.* FROM " + table + " t"; } }

        /// <summary>
        /// Colunas de texto comparadas por igualdade no filtro; as demais por "contém".
        /// </summary>
        protected virtual bool Exact(string column) { return false; }

        protected virtual List<T> Query(IDbConnection connection, string sql, object args)
        {
            return connection.Query<T>(sql, args).ToList();
        }

        public List<T> Get()
        {
            return Get(null);
        }

        public List<T> Get(T filter)
        {
            var where = new List<string>();
            var args = new DynamicParameters();

            // A null filter adds no conditions, so Get() lists every row.
            foreach (PropertyInfo column in filter == null ? new PropertyInfo[0] : columns)
            {
                object value = column.GetValue(filter);

                // Blank or whitespace-only text adds no condition. Example: Nome = " ab " gives
                // t.Nome ILIKE @Nome with "%ab%", or t.Nome = @Nome with "ab" when Exact("Nome")
                // is true.
                if (value is string text && text.Trim() != "")
                {
                    where.Add(Exact(column.Name) ? "t." + column.Name + " = @" + column.Name : "t." + column.Name + " ILIKE @" + column.Name);
                    args.Add(column.Name, Exact(column.Name) ? text.Trim() : "%" + text.Trim() + "%");
                }
                else if (value is int id && id > 0)
                {
                    where.Add("t." + column.Name + " = @" + column.Name);
                    // Only positive ints filter, and a set int? counts because it boxes as int, so
                    // 0 means no filter. Bool, decimal and DateTime properties never filter.
                    args.Add(column.Name, id);
                }
            }

            using (IDbConnection connection = db.GetConnection())
            {
                // Conditions are joined with AND, and rows always come back ordered by the key.
                return Query(connection, Select + (where.Count > 0 ? " WHERE " + string.Join(" AND ", where) : "") + " ORDER BY t." + key, args);
            }
        }

        public T GetById(int id)
        {
            using (IDbConnection connection = db.GetConnection())
            {
                // Returns null when no row has the id.
                return Query(connection, Select + " WHERE t." + key + " = @id", new { id }).FirstOrDefault();
            }
        }

        public int Create(T entity)
        {
            // The key is left out so the database assigns it. RETURNING (PostgreSQL syntax, as is
            // ILIKE) hands the new key back through ExecuteScalar.
            var insert = columns.Where(c => c.Name != key).Select(c => c.Name).ToList();

            using (IDbConnection connection = db.GetConnection())
            {
                return connection.ExecuteScalar<int>("INSERT INTO " + table + " (" + string.Join(", ", insert) + ") VALUES (@" + string.Join(", @", insert) + ") RETURNING " + key, entity);
            }
        }

        /// <summary>
        /// Grava todas as colunas menos a chave e o usuário que criou o registro.
        /// </summary>
        public void Edit(T entity)
        {
            // Matching ignores case and underscores, so CreateUser and CREATE_USER are both kept
            // out of SET.
            var update = columns.Where(c => c.Name != key && c.Name.Replace("_", "").ToUpper() != "CREATEUSER").Select(c => c.Name + " = @" + c.Name);

            using (IDbConnection connection = db.GetConnection())
            {
                // An id that matches no row updates nothing and raises no error.
                connection.Execute("UPDATE " + table + " SET " + string.Join(", ", update) + " WHERE " + key + " = @" + key, entity);
            }
        }

        public void Delete(int id)
        {
            using (IDbConnection connection = db.GetConnection())
            {
                connection.Execute("DELETE FROM " + table + " WHERE " + key + " = @id", new { id });
            }
        }
    }
}
