/*
 * Keeps taxes in an FmCadastroGrade grid, each override a thin call into ImpostoDAL on an item
 * cast to Imposto. The filter text is ignored when loading and creating.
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
    /// Taxes and their formulas (Impostos), kept with ImpostoDAL.
    /// </summary>
    public class FmImpostos : FmCadastroGrade
    {
        public FmImpostos()
        {
            Name = "FmImpostos";
            Text = "Impostos          [FmImpostos]";
        }

        /// <summary>
        /// GetTable's result is returned as the IList directly, without the ToList copy the sibling
        /// forms make.
        /// </summary>
        protected override IList Carregar(string filtro) => ImpostoDAL.GetTable();
        protected override object Novo(string filtro) => new Imposto();
        // ImpostoDAL.Existe answers "" when the tax exists.
        protected override bool Existe(object item) => ImpostoDAL.Existe(((Imposto)item).Codigo) == "";
        protected override string Incluir(object item) => ImpostoDAL.Incluir((Imposto)item);
        protected override string Alterar(object item) => ImpostoDAL.Alterar((Imposto)item);
        protected override string Excluir(object item) => ImpostoDAL.Excluir((Imposto)item);
        /// <summary>
        /// The tax's Codigo is the row's code.
        /// </summary>
        protected override string Codigo(object item) => ((Imposto)item).Codigo;
    }
}
