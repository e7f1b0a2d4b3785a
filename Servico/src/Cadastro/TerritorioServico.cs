/*
 * Manages territories through the generic CRUD base, with each persistence step sent to
 * TerritorioDAL. The DAL returns text for each write, read and validation, and an empty string
 * means success. Read and validation failures are reported as notifications and return null or
 * false.
 */
using Modelo.Cadastro;
using Modelo.Configuracao;
using Notificacoes = Servico.Ferramenta.Notificacao.NotificacaoServico;

namespace Servico.Cadastro
{
    /// <summary>
    /// Interface de TerritorioServico <see cref="TerritorioServico"/>
    /// </summary>
    interface ITerritorioServico : Base.IServicoCRUDBase<Territorio>
    {
    }


    /// <summary>
    /// TerritorioServico
    /// </summary>
    public class TerritorioServico : Base.ServicoCRUDBase<Territorio>
    {
        /// <summary>
        /// TerritorioServico
        /// </summary>
        public TerritorioServico(string tela = "FmClifor")
            : base(tela, new Persistencia.Cadastro.TerritorioDAL())
        { }


        internal override string PersistenciaAlterar(Territorio entidade)
        {
            return Persistencia.Cadastro.TerritorioDAL.Alterar(entidade);
        }

        internal override string PersistenciaExcluir(Territorio entidade)
        {
            return Persistencia.Cadastro.TerritorioDAL.Excluir(entidade);
        }

        internal override bool PersistenciaExiste(Territorio entidade)
        {
            // Existence is checked by code alone, so two territories with the same code count as
            // the same entity.
            return Persistencia.Cadastro.TerritorioDAL.Existe(entidade.Codigo);
        }

        internal override string PersistenciaIncluir(Territorio entidade)
        {
            return Persistencia.Cadastro.TerritorioDAL.Incluir(entidade);
        }

        internal override List<CodigoNomeModelo> PersistenciaGetList()
        {
            var list = Persistencia.Cadastro.TerritorioDAL.GetTable();
            // Each territory is reduced to a code and name pair, as used for selection lists.
            var retorno = list.Select(x => new CodigoNomeModelo(x.Codigo, x.Nome)).ToList();
            return retorno;
        }

        internal override Territorio PersistenciaLer(object idCodigoEntidade)
        {
            string metodo = "PersistenciaLer";

            try
            {
                // A null identifier makes a territory with a null code rather than an exception
                // here.
                var entidade = new Territorio(idCodigoEntidade?.ToString());
                var retorno = Persistencia.Cadastro.TerritorioDAL.Ler(entidade);
                // Success is only an exactly empty string, so a response that is just whitespace
                // still counts as an error.
                if (!retorno.Equals(""))
                {
                    Notificacoes.AdicionaErro(retorno, metodo);
                    return null;
                }
                return entidade;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return null;
            }
        }


        public override bool Valida(Territorio entidade)
        {
            string metodo = "Valida";

            try
            {
                // Validation is handled by the DAL's consistency check, and any text it returns
                // becomes the error message.
                var retorno = Persistencia.Cadastro.TerritorioDAL.Consistir(entidade);
                if (!retorno.Equals(""))
                {
                    Notificacoes.AdicionaErro(retorno, metodo);
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, metodo);
                return false;
            }
        }

        internal override string RetornaCodigoIDEntidade(Territorio entidade)
        {
            // A null code maps to an empty string, so callers always receive a non-null
            // identifier.
            return entidade.Codigo ?? "";
        }

        internal override string RetornaNomeDescricaoEntidade(Territorio entidade)
        {
            // Likewise, a null name maps to an empty string.
            return entidade.Nome ?? "";
        }
    }
}
