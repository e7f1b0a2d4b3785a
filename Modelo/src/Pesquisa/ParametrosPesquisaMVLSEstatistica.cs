/*
 * Parameters for the MVLS statistics search, holding filters, sum/subtract switches and a set of
 * grouping totals. Each Adiciona/Remove pair keeps two things in step: it appends or removes a
 * string tag in ListaTotalizadoresSelecionados and sets the matching Totalizar flag, whose private
 * setter means only this class changes it. The list keeps the order in which totals were added,
 * while the flags give a quick yes/no per total. The list is never created in this class, so it
 * must be assigned before any of these methods is called.
 */
using System;
using System.Collections.Generic;

namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaMVLSEstatistica : ParametrosPesquisaBase
    {
        /// <summary>
        /// Ordered record of the chosen totals as tags; tags do not always match flag names, e.g.
        /// "TotalizarCliente" drives TotalizarClienteNome and "CategoriaProduto" drives
        /// TotalizarProdutoCategoriaNome.
        /// </summary>
        public List<string> ListaTotalizadoresSelecionados { get; set; }
        public List<string> ListaTotalizadores;
        public List<string> ListaTotalizadoresDescricao;

        public bool TotalizarClienteNome { get; private set; }
        public bool TotalizarClienteCidade { get; private set; }
        public bool TotalizarClienteBairro { get; private set; }
        public bool TotalizarClienteTerritorio { get; private set; }
        public bool TotalizarClienteUF { get; private set; }
        public bool TotalizarDataEmissao { get; private set; }
        public bool TotalizarCentroCustoNome { get; private set;}
        public bool TotalizarVendedorEquipeNome { get; private set; }
        public bool TotalizarFornecedorNome { get; private set; }
        public bool TotalizarProdutoCategoriaNome { get; private set; }
        public bool TotalizarCentralizadora { get; private set; }
        public bool TotalizarNatureza { get; private set; }
        public bool TotalizarProdutoNCM { get; private set; }
        public bool TotalizarVendedorNome { get; private set; }
        public bool TotalizarFilial { get; private set; }
        public bool TotalizarOperacao { get; private set; }
        public bool TotalizarEspecie { get; private set; }
        public bool TotalizarProdutoTipo { get; private set;}
        public bool TotalizarProduto { get; private set; }
        public bool TotalizarCategoriaPrincipalProduto { get; private set; }

        /// <summary>
        /// Public switches, unlike the Totalizar flags: callers set them directly, and nothing here
        /// keeps them in step with the tag list.
        /// </summary>
        public bool MostrarTipoNormal { get; set; }
        public bool MostrarTipoRemessa { get; set; }
        public bool MostrarTipoSimbolica { get; set; }
        public bool FatoSAI { get; set; }
        public bool FatoSIN { get; set; }
        public bool FatoSTF { get; set; }
        public bool FatoENT { get; set; }
        public bool FatoEIN { get; set; }
        public bool FatoETF { get; set; }
        public bool UtilizarMVRemessaESimbolica { get; set; }
        public bool SomarItensProporcao { get; set; }
        public bool UtilizarServicoEntrada { get; set; }
        public bool UtilizarServicoSaida { get; set; }
        public bool OrdenarPorNomeProduto { get; set; }
        /// <summary>
        /// The Somar and Subtrair groups each split by saída/entrada and by normal, interna and
        /// transferência, giving six switches per group; this class only stores them.
        /// </summary>
        public bool SomarSaida { get; set; }
        public bool SomarSaidaInterna { get; set; }
        public bool SomarSaidaTransferencia { get; set; }
        public bool SomarEntrada { get; set; }
        public bool SomarEntradaInterna { get; set; }
        public bool SomarEntradaTransferencia { get; set; }
        public bool SubtrairSaida { get; set; }
        public bool SubtrairSaidaInterna { get; set; }
        public bool SubtrairSaidaTransferencia { get; set; }
        public bool SubtrairEntrada { get; set; }
        public bool SubtrairEntradaInterna { get; set; }
        public bool SubtrairEntradaTransferencia { get; set; }

        /// <summary>
        /// Filter values are held as plain strings and DateTime lists with no defaults, so they
        /// start null until a caller assigns them.
        /// </summary>
        public List<DateTime> DataEmissao { get; set; }
        public List<DateTime> DataEntradaSaida { get; set; }
        public string Operacao { get; set; }
        public string Serie { get; set; }
        public string Natureza { get; set; }
        public string CentroCusto { get; set; }
        public string TIC { get; set; }
        public string Filial { get; set; }
        public string CliFor { get; set; }
        public string CliForPerfil { get; set; }
        public string CliForCentralizadora { get; set; }
        public string Territorio { get; set; }
        public string Vendedor { get; set; }
        public string EquipeVenda { get; set; }
        public string Produto { get; set; }
        public string ProdutoCategoria { get; set; }
        public string ProdutoNCM { get; set; }
        public string MVItemCFOP { get; set; }
        public string ProdutoTipo { get; set; }
        public string ProdutoFornecedor { get; set; }

        /// <summary>
        /// Appends without checking for an existing entry, so two calls store "TotalizarCliente"
        /// twice; the flag is simply set to true again.
        /// </summary>
        public void AdicionaTotalizadorCliente()
        {
            ListaTotalizadoresSelecionados.Add("TotalizarCliente");
            TotalizarClienteNome = true;
        }

        /// <summary>
        /// FindIndex returns the first match or -1, so a missing tag is ignored and only one copy
        /// is removed; the flag is cleared either way, even if a duplicate tag is still in the
        /// list.
        /// </summary>
        public void RemoveTotalizadorCliente()
        {
            int index = ListaTotalizadoresSelecionados.FindIndex(x => x == "TotalizarCliente");
            if (index > -1) ListaTotalizadoresSelecionados.RemoveAt(index);
            this.TotalizarClienteNome = false;
        }

        /// <summary>
        /// The tag "TotalizarClienteCidade" matches the flag name exactly; the same add/remove
        /// rules as for the client total apply.
        /// </summary>
        public void AdicionaTotalizadorCidade()
        {
            ListaTotalizadoresSelecionados.Add("TotalizarClienteCidade");
            TotalizarClienteCidade = true;
        }

        public void RemoveTotalizadorCidade()
        {
            int index = ListaTotalizadoresSelecionados.FindIndex(x => x == "TotalizarClienteCidade");
            if (index > -1) ListaTotalizadoresSelecionados.RemoveAt(index);
            this.TotalizarClienteCidade = false;
        }

        /// <summary>
        /// Adding city and UF separately leaves both tags in the list in call order, e.g. city then
        /// UF gives [..., "TotalizarClienteCidade", "TotalizarClienteUF"].
        /// </summary>
        public void AdicionaTotalizadorUF()
        {
            ListaTotalizadoresSelecionados.Add("TotalizarClienteUF");
            TotalizarClienteUF = true;
        }

        public void RemoveTotalizadorUF()
        {
            int index = ListaTotalizadoresSelecionados.FindIndex(x => x == "TotalizarClienteUF");
            if (index > -1) ListaTotalizadoresSelecionados.RemoveAt(index);
            this.TotalizarClienteUF = false;
        }

        public void AdicionaTotalizadorBairro()
        {
            ListaTotalizadoresSelecionados.Add("TotalizarClienteBairro");
            TotalizarClienteBairro = true;
        }

        public void RemoveTotalizadorBairro()
        {
            int index = ListaTotalizadoresSelecionados.FindIndex(x => x == "TotalizarClienteBairro");
            if (index > -1) ListaTotalizadoresSelecionados.RemoveAt(index);
            this.TotalizarClienteBairro = false;
        }

        /// <summary>
        /// Groups by issue date through the tag "TotalizarDataEmissao"; the order of Adiciona calls
        /// decides where it sits among the other selected totals in the list.
        /// </summary>
        public void AdicionaTotalizadorDataEmissao()
        {
            ListaTotalizadoresSelecionados.Add("TotalizarDataEmissao");
            TotalizarDataEmissao = true;
        }

        public void RemoveTotalizadorDataEmissao()
        {
            int index = ListaTotalizadoresSelecionados.FindIndex(x => x == "TotalizarDataEmissao");
            if (index > -1) ListaTotalizadoresSelecionados.RemoveAt(index);
            this.TotalizarDataEmissao = false;
        }

        /// <summary>
        /// The tag is "TotalizarCentroCusto" while the flag is TotalizarCentroCustoNome;
        /// RemoveTotalizadorCentroCusto must search for the same tag string, or the list and the
        /// flag drift apart.
        /// </summary>
        public void AdicionaTotalizadorCentroCusto()
        {
            ListaTotalizadoresSelecionados.Add("TotalizarCentroCusto");
            TotalizarCentroCustoNome = true;
        }

        public void RemoveTotalizadorCentroCusto()
        {
            int index = ListaTotalizadoresSelecionados.FindIndex(x => x == "TotalizarCentroCusto");
            if (index > -1) ListaTotalizadoresSelecionados.RemoveAt(index);
            this.TotalizarCentroCustoNome = false;
        }

        /// <summary>
        /// The tag "TotalizarEquipeVenda" sets TotalizarVendedorEquipeNome, not a flag named after
        /// the tag.
        /// </summary>
        public void AdicionaTotalizadorEquipeVenda()
        {
            ListaTotalizadoresSelecionados.Add("TotalizarEquipeVenda");
            TotalizarVendedorEquipeNome = true;
        }

        public void RemoveTotalizadorEquipeVenda()
        {
            int index = ListaTotalizadoresSelecionados.FindIndex(x => x == "TotalizarEquipeVenda");
            if (index > -1) ListaTotalizadoresSelecionados.RemoveAt(index);
            this.TotalizarVendedorEquipeNome = false;
        }

        public void AdicionaTotalizadorFornecedor()
        {
            ListaTotalizadoresSelecionados.Add("TotalizarFornecedor");
            TotalizarFornecedorNome = true;
        }

        public void RemoveTotalizadorFornecedor()
        {
            int index = ListaTotalizadoresSelecionados.FindIndex(x => x == "TotalizarFornecedor");
            if (index > -1) ListaTotalizadoresSelecionados.RemoveAt(index);
            this.TotalizarFornecedorNome = false;
        }


        /// <summary>
        /// Adds the tag "CategoriaProduto" without the Totalizar prefix; its removal counterpart is
        /// RemoveTotalizadorGrupoProduto, which searches for that same tag and clears
        /// TotalizarProdutoCategoriaNome.
        /// </summary>
        public void AdicionaTotalizadorCategoriaProduto()
        {
            ListaTotalizadoresSelecionados.Add("CategoriaProduto");
            TotalizarProdutoCategoriaNome = true;
        }

        public void RemoveTotalizadorGrupoProduto()
        {
            int index = ListaTotalizadoresSelecionados.FindIndex(x => x == "CategoriaProduto");
            if (index > -1) ListaTotalizadoresSelecionados.RemoveAt(index);
            TotalizarProdutoCategoriaNome = false;
        }

        public void AdicionaTotalizadorCentralizadora()
        {
            ListaTotalizadoresSelecionados.Add("TotalizarCentralizadora");
            TotalizarCentralizadora = true;
        }

        public void RemoveTotalizadorCentralizadora()
        {
            int index = ListaTotalizadoresSelecionados.FindIndex(x => x == "TotalizarCentralizadora");
            if (index > -1) ListaTotalizadoresSelecionados.RemoveAt(index);
            TotalizarCentralizadora = false;
        }

        public void AdicionaTotalizadorNatureza()
        {
            ListaTotalizadoresSelecionados.Add("TotalizarNatureza");
            TotalizarNatureza = true;
        }

        public void RemoveTotalizadorNatureza()
        {
            int index = ListaTotalizadoresSelecionados.FindIndex(x => x == "TotalizarNatureza");
            if (index > -1) ListaTotalizadoresSelecionados.RemoveAt(index);
            TotalizarNatureza = false;
        }

        /// <summary>
        /// This method and RemoveTotalizadorNCM share the literal "TotalizarNCM" to find each
        /// other's entry, so renaming it in one means renaming it in both; it maps to the flag
        /// TotalizarProdutoNCM.
        /// </summary>
        public void AdicionaTotalizadorNCM()
        {
            ListaTotalizadoresSelecionados.Add("TotalizarNCM");
            TotalizarProdutoNCM = true;
        }

        public void RemoveTotalizadorNCM()
        {
            int index = ListaTotalizadoresSelecionados.FindIndex(x => x == "TotalizarNCM");
            if (index > -1) ListaTotalizadoresSelecionados.RemoveAt(index);
            TotalizarProdutoNCM = false;
        }

        /// <summary>
        /// The tag "TotalizarVendedor" drives TotalizarVendedorNome, separate from the team total,
        /// so both can be selected at once and appear as two list entries.
        /// </summary>
        public void AdicionaTotalizadorVendedor()
        {
            ListaTotalizadoresSelecionados.Add("TotalizarVendedor");
            TotalizarVendedorNome = true;
        }

        public void RemoveTotalizadorVendedor()
        {
            int index = ListaTotalizadoresSelecionados.FindIndex(x => x == "TotalizarVendedor");
            if (index > -1) ListaTotalizadoresSelecionados.RemoveAt(index);
            TotalizarVendedorNome = false;
        }
    }
}
