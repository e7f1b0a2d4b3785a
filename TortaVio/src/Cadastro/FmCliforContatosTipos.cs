/*
 * Supplies FmCadastroGrade with the data calls for contact types. Each hook casts the grid's
 * object to CliForContatoTipo and passes it to CliforContatoTipoDAL, with Codigo serving as the
 * key.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using Persistencia.Configuracao;
using TortaVio.Dialogos2;

namespace TortaVio.Cadastro
{
    /// <summary>
    /// Contact types of customers/suppliers, kept with CliforContatoTipoDAL.
    /// </summary>
    public class FmCliforContatosTipos : FmCadastroGrade
    {
        public FmCliforContatosTipos()
        {
            Name = "FmCliforContatosTipos";
            Text = "Tipos de Contatos          [FmCliforContatosTipos]";
        }

        /// <summary>
        /// The filter is ignored: every contact type is loaded.
        /// </summary>
        protected override IList Carregar(string filtro) => CliforContatoTipoDAL.GetTable().ToList();
        protected override object Novo(string filtro) => new CliForContatoTipo();
        /// <summary>
        /// Existence is checked by Codigo alone, so two items with the same code count as the same
        /// record.
        /// </summary>
        protected override bool Existe(object item) => CliforContatoTipoDAL.VerSeExiste(((CliForContatoTipo)item).Codigo);
        protected override string Incluir(object item) => CliforContatoTipoDAL.Incluir((CliForContatoTipo)item);
        protected override string Alterar(object item) => CliforContatoTipoDAL.Alterar((CliForContatoTipo)item);
        protected override string Excluir(object item) => CliforContatoTipoDAL.Excluir((CliForContatoTipo)item);
        protected override string Codigo(object item) => ((CliForContatoTipo)item).Codigo;
    }
}
