/*
 * Carries a product's composition (code, batch size, loss index, average cost and component list)
 * in one flat API object and converts it to and from per-component ProdutoComposicao rows. Going
 * to rows, the header values are repeated on every row. Going back from a Produto, the header
 * values are read from its first row only. A PCP plan converts into one composition per item that
 * has components. Invalida should be checked before converting to rows, because a null
 * ListaComponentes makes that conversion throw.
 */
using System.Collections.Generic;
using Modelo.Producao;
using Newtonsoft.Json;

namespace Modelo.Cadastro
{
    public class ProdutoComposicaoAPI
    {
        public string Codigo { get; set; } = "";
        public string Nome { get; set; } = "";
        public decimal Batelada { get; set; } = 1;
        public decimal IndicePerda { get; set; } = 0;
        public decimal CustoMedio { get; set; } = 0;
        public List<ProdutoComponenteAPI> ListaComponentes { get; set; } = new List<ProdutoComponenteAPI>();

        /// <summary>
        /// Returns true when any one of these holds: Codigo is null or empty, Batelada is exactly
        /// zero, or ListaComponentes is null or empty. A negative Batelada passes the check. A null
        /// argument throws.
        /// </summary>
        public static bool Invalida(ProdutoComposicaoAPI composicaoAPI)
        {
            bool invalida = !(
                !string.IsNullOrEmpty(composicaoAPI.Codigo)
                && composicaoAPI.Batelada != 0
                && composicaoAPI.ListaComponentes != null
                && composicaoAPI.ListaComponentes.Count > 0
                );
            return invalida;
        }

        public static string ExibeErroInvalido()
        {
            List<string> lista = new List<string>();
            lista.Add("Codigo do Produto não informado ou inválido.");
            lista.Add("Batelada informada como zero ou menor.");
            lista.Add("Lista de componentes vazia ou nula");
            // The header line is followed by the three messages, with "- " and a line break
            // between each pair.
            return "Composicao API inválida. Possíveis falhas:" + System.Environment.NewLine + string.Join("- " + System.Environment.NewLine, lista);
        }

        /// <summary>
        /// Builds one row per component, in list order. A composition with three components gives
        /// three rows, each with the same CodProduto, Batelada, IndicePerda and CustoMedio. An
        /// empty list gives an empty result. Nome is not copied to the rows.
        /// </summary>
        public static List<ProdutoComposicao> Converte(ProdutoComposicaoAPI composicaoAPI)
        {
            List<ProdutoComposicao> converteds = new List<ProdutoComposicao>();

            string codigoProduto = composicaoAPI.Codigo;
            string nomeProduto = composicaoAPI.Nome;
            decimal batelada = composicaoAPI.Batelada;
            decimal indicePerda = composicaoAPI.IndicePerda;
            decimal custoMedio = composicaoAPI.CustoMedio;

            for (int i = 0; i < composicaoAPI.ListaComponentes.Count; i++)
            {
                ProdutoComponenteAPI componenteAPI = composicaoAPI.ListaComponentes[i];

                ProdutoComposicao convertido = new ProdutoComposicao();
                convertido.CodProduto = codigoProduto;
                convertido.Batelada = batelada;
                convertido.IndicePerda = indicePerda;
                convertido.CustoMedio = custoMedio;
                convertido.CodComponente = componenteAPI.Codigo;
                convertido.NomeComponente = componenteAPI.Nome;
                convertido.Unidade = componenteAPI.Unidade;
                convertido.Quantidade = componenteAPI.Quantidade;

                converteds.Add(convertido);
            }

            return converteds;
        }

        /// <summary>
        /// Componentes[0] supplies Batelada, IndicePerda and CustoMedio, so a product with no
        /// component rows throws ArgumentOutOfRangeException. Those values on later rows are
        /// ignored.
        /// </summary>
        public static ProdutoComposicaoAPI Converte(Produto produtoComComposicao)
        {
            ProdutoComposicaoAPI api = new ProdutoComposicaoAPI();
            api.Codigo = produtoComComposicao.Codigo;
            api.Nome = produtoComComposicao.Nome;
            api.Batelada = produtoComComposicao.Componentes[0].Batelada;
            api.IndicePerda = produtoComComposicao.Componentes[0].IndicePerda;
            api.CustoMedio = produtoComComposicao.Componentes[0].CustoMedio;
            for (int i = 0; i < produtoComComposicao.Componentes.Count; i++)
            {
                ProdutoComposicao componente = produtoComComposicao.Componentes[i];
                ProdutoComponenteAPI componenteAPI = new ProdutoComponenteAPI();
                componenteAPI.Codigo = componente.CodComponente;
                componenteAPI.Nome = componente.NomeComponente;
                componenteAPI.Unidade = componente.Unidade;
                componenteAPI.Quantidade = componente.Quantidade;
                api.ListaComponentes.Add(componenteAPI);
            }
            return api;
        }

        /// <summary>
        /// Items with a null or empty component list are skipped. The rest keep the defaults: empty
        /// Nome, Batelada 1, zero loss and cost.
        /// </summary>
        public static List<ProdutoComposicaoAPI> Converte(PcpPlanoAPI pcpPlanoApi)
        {
            List<ProdutoComposicaoAPI> lista = new List<ProdutoComposicaoAPI>();

            foreach (PcpPlanoItemAPI itemAPI in pcpPlanoApi.Itens)
            {
                if (itemAPI.ListaComponentes == null || itemAPI.ListaComponentes.Count == 0)
                {
                    continue;
                }

                string codigoProduto = itemAPI.Codigo;

                ProdutoComposicaoAPI api = new ProdutoComposicaoAPI();
                api.Codigo = codigoProduto;
                // Assigns the item's list itself, so the item and the new composition share one
                // list instance and a change through either shows in both.
                api.ListaComponentes = itemAPI.ListaComponentes;

                lista.Add(api);
            }

            return lista;
        }
    }

    /// <summary>
    /// A component line; Unidade defaults to "UNID" when not given.
    /// </summary>
    public class ProdutoComponenteAPI
    {
        public string Codigo { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Unidade { get; set; } = "UNID";
        public decimal Quantidade { get; set; } = 0;
    }
}
