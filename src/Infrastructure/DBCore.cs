using Npgsql;
using System.Configuration;
using System.Data;

namespace CORE.Infrastructure
{
    /// <summary>
    /// Acesso ao banco PostgreSQL da connection string "DBCore" (Web.config).
    /// </summary>
    public class DBCore
    {
        private readonly string connectionString = ConfigurationManager.ConnectionStrings["DBCore"].ConnectionString;

        public IDbConnection GetConnection()
        {
            return new NpgsqlConnection(connectionString);
        }
    }
}
