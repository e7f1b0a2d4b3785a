/*
 * Keeps units of measure in an FmCadastroGrade grid, each override a thin call into UnidadeDAL on
 * an item cast to Unidade. The filter text is ignored when loading and creating.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Modelo.Cadastro;
using Modelo.Configuracao;
using Persistencia.Cadastro;
using Persistencia.Configuracao;
using TortaVio.Dialogos2;

namespace TortaVio.Configuracao
{
    /// <summary>
    /// Units of measure, kept with UnidadeDAL; a picked row hands its code back to the unit lookup.
    /// </summary>
    public class FmUnidades : FmCadastroGrade
    {
        public FmUnidades()
        {
            Name = "FmUnidades";
            Text = "Unidades          [FmUnidades]";
        }

        /// <summary>
        /// GetTable is copied into a list to give the grid an IList.
        /// </summary>
        protected override IList Carregar(string filtro) => UnidadeDAL.GetTable().ToList();
        protected override object Novo(string filtro) => new Unidade();
        protected override bool Existe(object item) => UnidadeDAL.Existe(((Unidade)item).Codigo);
        protected override string Incluir(object item) => UnidadeDAL.Incluir((Unidade)item);
        protected override string Alterar(object item) => UnidadeDAL.Alterar((Unidade)item);
        protected override string Excluir(object item) => UnidadeDAL.Excluir((Unidade)item);
        /// <summary>
        /// The unit's Codigo is the row's code.
        /// </summary>
        protected override string Codigo(object item) => ((Unidade)item).Codigo;
    }
}
