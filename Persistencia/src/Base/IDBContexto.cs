/*
 * Requires a database context to expose its connection string, read-only.
 */
namespace Persistencia.Base
{
    using System.Collections.Concurrent;

    public interface IDBContexto
    {
        string StringConexao { get; }
    }
}
