/*
 * Wires the CRMOS entity into the generic CRUD service. Each persistence hook delegates to the
 * static CRMOSDAL, which reports failure as a non-empty error string rather than by throwing.
 * Listing is not supported here and yields an empty list.
 */
using Modelo.Chat;
using Modelo.Configuracao;
using Persistencia.Base;
using Persistencia.Chat;
using Servico.Base;
using System;
using System.Collections.Generic;

namespace Servico.Chat
{
    public class CRMOSDALServico : ServicoCRUDBase<CRMOS>
    {
        public CRMOSDALServico() : base("CRMOS", new PersistenciaBase<CRMOS>(), true, false, false) { }

        #region Metodos Abstratos

        internal override CRMOS PersistenciaLer(Object idCodigoEntidade)
        {
            // The id is converted to an int and placed in a fresh CRMOS that CRMOSDAL.Ler fills in
            // place. If an error message comes back, it is logged and null is returned instead of
            // the partly filled object.
            var parametro = new CRMOS() { Id = Modelo._Util.Util.ConverteParaInteiro(idCodigoEntidade) };

            string erro = CRMOSDAL.Ler(parametro);
            if (!Modelo._Util.Util.StringVaziaNulaEmBranco(erro))
            {
                Notificacoes.AdicionaErro(erro, "PersistenciaLer");
                return null;
            }
            return parametro;
        }

        internal override string PersistenciaIncluir(CRMOS entidade)
        {
            return CRMOSDAL.Incluir(entidade);
        }

        internal override string PersistenciaAlterar(CRMOS entidade)
        {
            return CRMOSDAL.Alterar(entidade);
        }

        internal override string PersistenciaExcluir(CRMOS entidade)
        {
            return CRMOSDAL.Excluir(entidade);
        }

        internal override bool PersistenciaExiste(CRMOS entidade)
        {
            return CRMOSDAL.Existe(entidade.Id);
        }

        internal override List<CodigoNomeModelo> PersistenciaGetList()
        {
            return new List<CodigoNomeModelo>();
        }

        public override bool Valida(CRMOS entidade)
        {
            string idErro = "Valida";
            try
            {
                // Consistir returns "" when the entity passes, and any other text becomes the
                // notification. A null return makes Equals throw, which the catch turns into a
                // logged error and false.
                string erro = CRMOSDAL.Consistir(entidade);
                if (!erro.Equals(""))
                {
                    Notificacoes.AdicionaErro(erro);
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                Notificacoes.AdicionaErro(e, idErro);
                return false;
            }
        }

        internal override string RetornaCodigoIDEntidade(CRMOS entidade)
        {
            return entidade.Id.ToString();
        }

        internal override string RetornaNomeDescricaoEntidade(CRMOS entidade)
        {
            return entidade.ToString();
        }
        #endregion
    }
}
