/*
 * Generic persistence base whose read, insert, update, delete, existence and listing methods all
 * throw NotImplementedException until a derived class overrides them, so only overridden
 * operations may be called. Static helpers pick the connection string, falling back to
 * RegraNegocio.Conexao.
 */
using Modelo.Configuracao;

namespace Persistencia.Base;

public class PersistenciaBase<T> : IPersistenciaBase<T> where T : class
{
    private IDBContexto Contexto { get; set; }

    /// <summary>
    /// A null or empty argument falls back to RegraNegocio.Conexao; any other text is used as
    /// given.
    /// </summary>
    public static string RetornaStringConexao(string stringConexao = "") =>
        (string.IsNullOrEmpty(stringConexao) ? RegraNegocio.Conexao : stringConexao);
    /// <summary>
    /// A null configuration falls back to RegraNegocio.Conexao; otherwise the object's ToString
    /// supplies the connection string.
    /// </summary>
    public static string RetornaStringConexao( BancoStringConexao conexaoConfiguracao = null)
    {
        if (conexaoConfiguracao == null)
            return RegraNegocio.Conexao;
        return conexaoConfiguracao.ToString();
    }

    public virtual T Ler(object idCodigoEntidade)
    {
        throw new NotImplementedException("Método Ler não implementado.");
    }

    public virtual string Incluir(T entidade)
    {
        throw new NotImplementedException("Método Incluir não implementado.");
    }
    public virtual string Alterar(T entidade)
    {
        throw new NotImplementedException("Método Alterar não implementado.");
    }
    public virtual string  Excluir(T entidade)
    {
        throw new NotImplementedException("Método Excluir não implementado.");
    }

    public virtual bool VerSeExiste(object idCodigoEntidade)
    {
        throw new NotImplementedException("Método VerSeExiste não implementado.");
    }
    
    public virtual List<CodigoNomeModelo> GetList()
    {
        throw new NotImplementedException("Método GetList não implementado.");
    }
}
