// Stand-in for SQL Server Compact (System.Data.SqlServerCe), a database engine that can't be had here:
// only SqlCeEngine(string) and Shrink(), which says that the engine is missing.
using System;

namespace System.Data.SqlServerCe
{
    public class SqlCeEngine
    {
        private readonly string connectionString;

        public SqlCeEngine(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void Shrink()
        {
            throw new NotSupportedException("SQL Server Compact não está disponível nesta máquina: " + connectionString);
        }
    }
}
