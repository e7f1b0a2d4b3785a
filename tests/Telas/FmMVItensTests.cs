using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Modelo.Cadastro;
using Persistencia.Cadastro;
using Servico.Cadastro;
using Syncfusion.WinForms.DataGrid;
using TortaVio.Movimentacao;
using Xunit;

namespace Tests.Telas
{
    /// <summary>
    /// The items step of a note: it shows the items of a saved note, handed over as the note screens
    /// do, and makes the items of a new note from the products typed in.
    /// </summary>
    [Collection("Banco")]
    public class FmMVItensTests
    {
        public FmMVItensTests() => Tela.Prepara();

        [Fact]
        public void Nota_MostraOsItens()
        {
            var produto = Tela.Produto("TSTN04", "Produto dos itens");
            var nota = FmMVSaidaTests.Nota("SAI", produto);
            try
            {
                var servico = new MVMVServico();
                var lida = servico.Le(nota.Seq);
                Assert.True(lida != null, servico.ExibeErros());
                using var fm = new FmMVItens { nota = lida, fato = "SAI" };
                Tela.Abre(fm);
                var itens = Tela.Controle<SfDataGrid>(fm, "GridItens");
                var item = (MVItem)itens.View.Records.Single().Data;
                Assert.Equal(("Produto dos itens", 3m), (item.Nome, item.Quantidade));
                fm.Close();
            }
            finally
            {
                FmMVSaidaTests.Remove(nota);
                Tela.RemoveProduto(produto.Codigo);
            }
        }

        /// <summary>One item typed into the items step: item number, product, its CCT, quantity and price, then Incluir Item.</summary>
        internal static void Item(Form fm, int item, string produto, string quantidade, string preco)
        {
            Tela.Controle<TextBox>(fm, "CmItem").Text = item.ToString();
            Tela.Controle<TextBox>(fm, "CmProduto").Text = produto;
            Tela.Evento(fm, "CmProduto_Leave");
            Tela.Controle<ComboBox>(fm, "CbCCT").SelectedValue = "000001";
            Tela.Evento(fm, "CbCCT_Leave");
            Tela.Controle<TextBox>(fm, "CmQuantidade").Text = quantidade;
            Tela.Controle<TextBox>(fm, "CmVrUnitario").Text = preco;
            Tela.Evento(fm, "CmEditar_Click");
        }

        /// <summary>
        /// What a note's wizard is answered: two items typed into its items step, then Avançar there
        /// and in the instalments and closing steps.
        /// </summary>
        internal static Dictionary<string, Action<Form>> Respostas(string produto1, string quantidade1, string produto2, string quantidade2) => Respostas(d =>
        {
            Item(d, 1, produto1, quantidade1, "2");
            Item(d, 2, produto2, quantidade2, "2");
        });

        /// <summary>The same with the items typed by the given step.</summary>
        internal static Dictionary<string, Action<Form>> Respostas(Action<Form> itens) => new()
        {
            ["FmMVItens"] = d =>
            {
                itens(d);
                Tela.Evento(d, "CmAvancar_Click");
            },
            ["FmMVFinanceiro"] = d => Tela.Evento(d, "BtAvancar_Click"),
            ["FmMVFechamento"] = d => Tela.Evento(d, "BtConfirmar_Click"),
        };

        /// <summary>A new outgoing note of client 1, as FmMVSaida hands it over.</summary>
        static MV NovaNota()
        {
            var nota = new MV { Fato = "SAI", TipoNota = "N" };
            nota.Filial.Codigo = "01";
            FilialDAL.Ler(nota.Filial);
            var cliente = new CliFor { Codigo = "1" };
            CliforDAL.Ler(cliente);
            nota.Agente = new Agente(cliente);
            nota.Operacao.Id = "VENDA";
            nota.Natureza.Id = "01";
            nota.CodCCusto = "01";
            return nota;
        }

        /// <summary>
        /// An item edited again with a quantity the stock does not cover (negative balance not
        /// allowed) is refused, and the note keeps the item as it was.
        /// </summary>
        [Fact]
        public void EditarItem_Recusado_NotaFicaComOItemComoEra()
        {
            var agua = Tela.Produto("TSTQ01", "Agua da edicao recusada");
            var saldoNegativo = Modelo.Configuracao.RegraNegocio.SaldoNegativo;
            try
            {
                var nota = NovaNota();
                using var fm = new FmMVItens { nota = nota, fato = "SAI" };
                Tela.Abre(fm, () =>
                {
                    Item(fm, 1, agua.Codigo, "3", "2");
                    Modelo.Configuracao.RegraNegocio.SaldoNegativo = "N";
                    Item(fm, 1, agua.Codigo, "5", "2");
                });
                Assert.Equal((3m, 6m), (nota.Itens.Single().Quantidade, nota.Itens.Single().Valor));
                fm.Close();
            }
            finally
            {
                Modelo.Configuracao.RegraNegocio.SaldoNegativo = saldoNegativo;
                Tela.RemoveProduto(agua.Codigo);
            }
        }

        [Fact]
        public void NovaNota_DoisProdutosViramItensComOCFOPDaRegra()
        {
            var agua = Tela.Produto("TSTN07", "Agua dos itens");
            var suco = Tela.Produto("TSTN08", "Suco dos itens");
            try
            {
                var nota = NovaNota();
                using var fm = new FmMVItens { nota = nota, fato = "SAI" };
                Tela.Abre(fm, () =>
                {
                    Item(fm, 1, agua.Codigo, "3", "2");
                    Item(fm, 2, suco.Codigo, "1", "2");
                });
                Assert.Equal(new[] { ("TSTN07", 3m, "5102", "000001"), ("TSTN08", 1m, "5102", "000001") },
                    nota.Itens.Select(i => (i.Produto.Codigo, i.Quantidade, i.CFOP.Codigo, i.CCT.Id)));
                fm.Close();
            }
            finally
            {
                Tela.RemoveProduto(agua.Codigo);
                Tela.RemoveProduto(suco.Codigo);
            }
        }
    }
}
