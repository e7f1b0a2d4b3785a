/*
 * Filter values for a simplified commission search: emission, payment and due-date ranges, several
 * selections each held in one string, and boolean options. It does not derive from
 * ParametrosPesquisaBase and sets no defaults, so the dates start at DateOnly's default value and
 * the strings start as null.
 */
using System;

namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaComissaoSimplificada
    {
        public DateOnly EmissaoInicial { get; set; }
        public DateOnly EmissaoFinal { get; set; }
        public DateOnly PagamentoInicial { get; set; }
        public DateOnly PagamentoFinal { get; set; }
        public DateOnly VencimnetoInicial { get; set; }
        public DateOnly VencimnetoFinal { get; set; }
        /// <summary>
        /// Each of these lists is a single string; nothing in this class splits it or fixes a
        /// separator.
        /// </summary>
        public string FiliaisLista { get; set; }
        public string VendedoresLista { get; set; }
        public string UsuariosLista { get; set; }
        public string ClienteLista { get; set; }
        public string CarteiraLista { get; set; }
        public string MVIdLista { get; set; }
        public string MVSerieLista { get; set; }
        public string MVNumeroLista { get; set; }

        public bool OrigemVendas { get; set; }
        public bool IncluirTitulosEmAberto { get; set; }
        public bool UtilizarVendedorCadastro { get; set; }
        public bool OrdernarPorFilial { get; set; }
        public bool SubtrairAcrescimos { get; set; }
        public bool SubtrairImpostos { get; set; }
        public bool SomarDescontos { get; set; }
    }
}
