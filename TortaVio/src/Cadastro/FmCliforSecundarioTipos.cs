/*
 * Supplies FmCadastroGrade with the data calls for secondary-address types. Each hook casts the
 * grid's object to CliforSecundarioTipo and passes it to CliforSecundarioTipoDAL, with Codigo
 * serving as the key.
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
    /// Types of secondary addresses of customers/suppliers, kept with CliforSecundarioTipoDAL.
    /// </summary>
    public class FmCliforSecundarioTipos : FmCadastroGrade
    {
        public FmCliforSecundarioTipos()
        {
            Name = "FmCliforSecundarioTipos";
            Text = "Tipos de Secundário          [FmCliforSecundarioTipos]";
        }

        /// <summary>
        /// The filter is ignored: every secondary type is loaded.
        /// </summary>
        protected override IList Carregar(string filtro) => CliforSecundarioTipoDAL.GetTable().ToList();
        protected override object Novo(string filtro) => new CliforSecundarioTipo();
        /// <summary>
        /// Existence is checked by Codigo alone, so two items with the same code count as the same
        /// record.
        /// </summary>
        protected override bool Existe(object item) => CliforSecundarioTipoDAL.Existe(((CliforSecundarioTipo)item).Codigo);
        protected override string Incluir(object item) => CliforSecundarioTipoDAL.Incluir((CliforSecundarioTipo)item);
        protected override string Alterar(object item) => CliforSecundarioTipoDAL.Alterar((CliforSecundarioTipo)item);
        protected override string Excluir(object item) => CliforSecundarioTipoDAL.Excluir((CliforSecundarioTipo)item);
        protected override string Codigo(object item) => ((CliforSecundarioTipo)item).Codigo;
    }
}
