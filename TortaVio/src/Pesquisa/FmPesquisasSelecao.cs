using System.Collections.Generic;
using System.Data;
using System.Linq;
using Modelo.Cadastro;
using Persistencia.Cadastro;
using TortaVio.Pesquisa;

// Searches of notes and orders: the Selecao the caller gives, with the columns of its Formato,
// goes to the DAL's GetPesq, and the select it builds runs through PesquisaDAL.
namespace TortaVio.Pesquisa
{
    public abstract class FmSelecaoPesq : FmPesquisar
    {
        protected readonly Selecao Selecao;

        protected FmSelecaoPesq(Selecao selecao, string titulo, string[] colunasPadrao) : base("", titulo)
        {
            Selecao = selecao;
            if (Selecao.Colunas.Count > 0) return;
            Formato formato = new Formato { Codigo = Selecao.Formato ?? "" };
            if (formato.Codigo != "" && FormatoDAL.Ler(formato))
                Selecao.Colunas = formato.Colunas.Select(c => c.Coluna).ToList();
            if (Selecao.Colunas.Count == 0)
                Selecao.Colunas = new List<string>(colunasPadrao);
        }

        protected abstract string MontaQuery();

        protected override DataTable CarregaTabela()
        {
            DataSet ds = new DataSet();
            PesquisaDAL.Pesquisar(MontaQuery(), ds);
            return ds.Tables["Pesquisa"];
        }
    }
}

namespace TortaVio.Movimentacao
{
    /// <summary>
    /// Notes: Id first, then the Formato's columns (by default Filial, Série and Número, which
    /// callers read as columns 2 to 4). No fact or status chosen means all of them.
    /// </summary>
    public class FmMVPesq : FmSelecaoPesq
    {
        public FmMVPesq(Selecao selecao, bool mostrarItens)
            : base(selecao, "Notas", ["Filial", "Série", "Número", "Fato", "Agente", "Nome do Agente", "Data de Emissão", "Valor da Nota", "Status"])
        {
            Selecao.MostrarItens = mostrarItens;
            if (!(Selecao.FatoSAI || Selecao.FatoSIN || Selecao.FatoSTF || Selecao.FatoENT || Selecao.FatoEIN || Selecao.FatoETF))
                Selecao.FatoSAI = Selecao.FatoSIN = Selecao.FatoSTF = Selecao.FatoENT = Selecao.FatoEIN = Selecao.FatoETF = true;
            if (!(Selecao.StatusNormal || Selecao.StatusCancelado))
                Selecao.StatusNormal = Selecao.StatusCancelado = true;
        }

        protected override string MontaQuery() => MVDAL.GetPesq(Selecao);
    }
}

namespace TortaVio.Pedidos
{
    /// <summary>
    /// Orders of the fact given ("SAI", "ENT"; none: all), of every type.
    /// </summary>
    public class FmPedidosPesq : FmSelecaoPesq
    {
        public FmPedidosPesq(string fato = "")
            : base(new Selecao(), "Pedidos", ["Filial", "Número Interno", "Fato", "Agente", "Data", "Status", "Valor do Pedido"])
        {
            Selecao.FatoSAI = fato == "" || fato == "SAI";
            Selecao.FatoENT = fato == "" || fato == "ENT";
            Selecao.FatoSIN = fato == "" || fato == "SIN";
            Selecao.FatoSTF = fato == "" || fato == "STF";
            Selecao.TipoPedidoNormal = Selecao.TipoPedidoColeta = Selecao.TipoPedidoBackorder = true;
        }

        protected override string MontaQuery() => PedidoDAL.GetPesq(Selecao);
    }
}
