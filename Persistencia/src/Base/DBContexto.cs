/*
 * Holds the connection string given to the constructor, which is its only setter.
 */
namespace Persistencia.Base;

public class DBContexto : IDBContexto
{
    public string StringConexao { get; private set; }
    public DBContexto(string stringConexao) => StringConexao = stringConexao;
}
