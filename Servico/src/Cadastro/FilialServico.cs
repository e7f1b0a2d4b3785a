/*
 * Supplies the Filial persistence and validation steps that ServicoCRUDBase calls, plus read-only
 * lists of branch codes, names, CNPJs and logo values. Each implemented operation delegates to the
 * static FilialDAL and catches exceptions, adding them to Notificacoes under the method's name.
 * Methods whose DAL call returns a message treat an empty message as success. Methods that read a
 * DataSet copy the rows of its first table, in row order, into small model objects. The failure
 * result depends on the method: null for most, false for the existence and validation checks, and
 * an empty list for PersistenciaGetList.
 */
using Modelo.Cadastro;
using Modelo.Configuracao;
using Modelo._Util;
using Persistencia.Base;
using Persistencia.Cadastro;
using Servico.Base;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Servico.Cadastro
{
    public class FilialServico : ServicoCRUDBase<Filial>, IFilialServico
    {
        #region Construtores
        public FilialServico(string tela = "FmFiliais") : base(tela, new PersistenciaBase<Filial>(), true) { }
        #endregion Construtores

        #region Métodos abstratos da classe base

        /// <summary>
        /// The FilialDAL.Alterar message is returned unchanged. Null comes back only when the call
        /// throws.
        /// </summary>
        internal override string PersistenciaAlterar(Filial entidade)
        {
            string metodo = "PersistenciaAlterar";
            try
            {
                return FilialDAL.Alterar(entidade);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }
        /// <summary>
        /// Follows the same pattern as PersistenciaAlterar: the FilialDAL.Excluir message is
        /// returned unchanged, or null after a recorded exception.
        /// </summary>
        internal override string PersistenciaExcluir(Filial entidade)
        {
            string metodo = "PersistenciaExcluir";
            try
            {
                return FilialDAL.Excluir(entidade);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }
        /// <summary>
        /// Existence is checked by the entity's Codigo alone. A null entidade throws on the
        /// property access and ends as false, with the error recorded.
        /// </summary>
        internal override bool PersistenciaExiste(Filial entidade)
        {
            string metodo = "PersistenciaExiste";
            try
            {
                return FilialDAL.Existe(entidade.Codigo);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return false;
            }
        }
        internal override bool PersistenciaExiste(object CodigoIDEntidade)
        {
            string metodo = "PersistenciaExiste";
            try
            {
                // A null key is reported through AdicionaErro rather than Notificacoes, and counts
                // as not existing.
                if (CodigoIDEntidade == null)
                {
                    AdicionaErro("CodigoIDEntidade não pode ser nulo.");
                    return false;
                }
                // The key must be a string. Any other type, such as a boxed int 5, fails the cast
                // with InvalidCastException, which the catch records and turns into false.
                return FilialDAL.Existe((string)CodigoIDEntidade);
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return false;
            }
        }
        internal override string PersistenciaIncluir(Filial entidade)
        {
            throw new NotImplementedException("METODO NAO IMPLEMENTADO - " + MethodBase.GetCurrentMethod().Name + ".");
        }
        internal override List<CodigoNomeModelo> PersistenciaGetList()
        {
            string metodo = "PersistenciaGetList";
            try
            {
                var ds = FilialDAL.GetCombo();
                var list = new List<CodigoNomeModelo>();

                // Each row of the first table from FilialDAL.GetCombo becomes a code/name pair, in
                // row order. A DataSet with no tables throws at Tables[0] and ends in the catch.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    var dr = ds.Tables[0].Rows[i];
                    list.Add(new CodigoNomeModelo(dr["Codigo"], dr["Nome"]));
                }
                return list;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                // On failure this override returns an empty list instead of null, so every path
                // hands its caller a list.
                return new List<CodigoNomeModelo>();
            }
        }

        internal override Filial PersistenciaLer(object idCodigoEntidade)
        {
            string metodo = "PersistenciaLer";
            try
            {
                // A null key becomes a null code instead of throwing on ToString, and
                // FilialDAL.Ler decides what to make of it.
                Filial filial = new Filial(idCodigoEntidade == null ? null : idCodigoEntidade.ToString());
                string msg = FilialDAL.Ler(filial);
                // Only an exactly empty message counts as success. A non-empty message is recorded
                // and null is returned instead of the entity.
                if (!msg.Equals(""))
                {
                    Notificacoes.AdicionaErro(msg, metodo);
                    return null;
                }
                return filial;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        public override bool Valida(Filial entidade)
        {
            string metodo = "Valida";
            try
            {
                string msg = FilialDAL.Consistir(entidade);
                if (!msg.Equals(""))
                {
                    Notificacoes.AdicionaErro(msg, metodo);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return false;
            }
        }

        internal override string RetornaCodigoIDEntidade(Filial entidade)
        {
            // Null code and name are mapped to empty strings, so these two overrides never return
            // null.
            return entidade.Codigo == null ? "" : entidade.Codigo;
        }

        internal override string RetornaNomeDescricaoEntidade(Filial entidade)
        {
            return entidade.Nome == null ? "" : entidade.Nome;
        }

        #endregion Métodos abstratos da classe base

        public Filial LerPorCNPJ(string cnpj)
        {
            string metodo = "LerPorCNPJ";
            try
            {
                Filial filial = new Filial();
                // FilialDAL.LerPorCNPJ receives this empty Filial along with the CNPJ. A non-blank
                // message means the lookup failed, and null is returned.
                string msg = FilialDAL.LerPorCNPJ(filial, cnpj);
                if (!Util.StringVaziaNulaEmBranco(msg))
                {
                    Notificacoes.AdicionaErro(msg, metodo);
                    return null;
                }
                return filial;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        public List<CodigoNomeModelo> ListarCNPJsFiliais()
        {
            string metodo = "ListarCNPJsFiliais";
            try
            {
                var ds = FilialDAL.ListarCNPJsFiliais();
                var list = new List<CodigoNomeModelo>();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    var dr = ds.Tables[0].Rows[i];

                    // These pairs put the CNPJ in the code position, so consumers get CNPJ/name
                    // pairs rather than code/name pairs.
                    list.Add(new CodigoNomeModelo(dr["CNPJ"], dr["Nome"]));
                }
                return list;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        public List<CodigoValorModelo> ListaLogoFiliais()
        {
            string metodo = "ListaLogoFiliais";
            try
            {
                var ds = FilialDAL.ListaLogoFiliais();

                var list = new List<CodigoValorModelo>();

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    var dr = ds.Tables[0].Rows[i];
                    var k1 = Util.ConverteParaString(dr["Codigo"]);
                    var k2 = Util.ConverteParaString(dr["Logomarca"]);
                    // A blank logo value is replaced by "0". For example, a row with Codigo "01"
                    // and an empty Logomarca gives the pair ("01", "0"), while a filled Logomarca
                    // is kept as converted.
                    k2 = k2.StringVaziaNulaEmBranco() ? "0" : k2;

                    list.Add(new CodigoValorModelo(k1, k2));

                }

                return list;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }
        public List<CodigoCNPJNomeFilial> ListarCodigoNomeCNPJsFiliais()
        {
            string metodo = "ListarCodigoNomeCNPJsFiliais";
            try
            {
                var ds = FilialDAL.ListarCodigoNomeCNPJsFiliais();
                var list = new List<CodigoCNPJNomeFilial>();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    var dr = ds.Tables[0].Rows[i];

                    // Each entry carries the code, name and CNPJ from one row of the first table,
                    // in the order the DAL returned them.
                    list.Add(new CodigoCNPJNomeFilial(dr["Codigo"], dr["Nome"], dr["CNPJ"]));
                }

                return list;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

        public List<CodigoNomeModelo> ListarCodigosFiliais()
        {
            string metodo = "ListarCodigosFiliais";
            try
            {
                // Uses the same source and mapping as PersistenciaGetList, but on failure this
                // public method returns null instead of an empty list.
                var ds = FilialDAL.GetCombo();
                var list = new List<CodigoNomeModelo>();


                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    var dr = ds.Tables[0].Rows[i];

                    list.Add(new CodigoNomeModelo(dr["Codigo"], dr["Nome"]));
                }

                return list;
            }
            catch (Exception ex)
            {
                Notificacoes.AdicionaErro(ex, metodo);
                return null;
            }
        }

    }
}
