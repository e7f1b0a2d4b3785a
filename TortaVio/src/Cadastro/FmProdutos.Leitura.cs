/*
 * Loads a product into the product registration form and checks single fields as the user leaves
 * them. CarregaProduto reads the product by code through ProdutoDAL. When the record exists, it
 * fills the header fields and the secondary-code grid. It then fills the branch balance,
 * cost-center, similar-product, price-table and lot grids, each in its own try block, so one
 * failing query leaves the others loaded. When no record exists, it resets the code grid to one
 * row and may hand off to the product search. The Leave handlers clear the field's ErrorProvider
 * marker and set it again only when the matching Consistir method returns a non-empty string. The
 * KeyDown handlers open search dialogs and read the chosen code back through the shared static
 * Modelo.Cadastro.Comum.PesquisaColuna1, which is emptied before each dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Syncfusion.Windows.Forms;
using TortaVio.Configuracao;
using TortaVio.Pesquisa;
using Modelo._Util;

namespace TortaVio.Cadastro
{
    public partial class FmProdutos : Form
    {

        /// <summary>
        /// Rebuilds the form-level produto, precos and secundarios from the given code and repaints
        /// the tabs. Errors not caught by an inner block fall to the outer catch, which reports
        /// them and moves focus to CmSair.
        /// </summary>
        private void CarregaProduto(string codigoProduto)
        {
            try
            {
                // An empty message clears any earlier error marker on the code field, so a code
                // rejected before does not stay flagged after a new load.
                CmErro.SetError(CmCodigo, "");
                // Switches to the registration tab before loading, whatever tab was open.
                TabTab.SelectedTab = TabAbaCadastro;
                produto = new Modelo.Cadastro.Produto();
                produto.Codigo = codigoProduto;
                // Ler fills the new produto in place and returns an empty string on success; any
                // other text means no record was read for this code.
                string resultado = Persistencia.Cadastro.ProdutoDAL.Ler(produto);
                bool incluir = false;

                // incluir is true when Ler succeeded, so the block below loads an existing record
                // and the !incluir block further down handles a code with no record.
                if (resultado == "") incluir = true;
                if (incluir)
                {
                    // Both buttons start disabled and are enabled only for the permissions the
                    // user holds; for example, Alterar "S" with Excluir "N" leaves only Gravar
                    // usable.
                    CmGravar.Enabled = false;
                    CmExcluir.Enabled = false;
                    CmCodigo.Text = produto.Codigo.Trim().ToUpper();
                    if (permissao.Alterar == "S") CmGravar.Enabled = true;
                    if (permissao.Excluir == "S") CmExcluir.Enabled = true;

                    // Images are gathered into produto before MostraImagens paints them, and
                    // imagens then refers to produto.Imagens for later use on the form.
                    LerGaleriaProduto(produto);
                    Persistencia.Cadastro.ProdutoDAL.AgregarImagens(produto);
                    MostraImagens();
                    imagens = produto.Imagens;

                    CmNome.Text = produto.Nome;
                    CmNomeExtra.Text = produto.NomeExtra;
                    CmPrecoVenda1.Text = produto.PrecoVenda1.ToString();
                    CmPrecoVenda2.Text = produto.PrecoVenda2.ToString();
                    CmPrecoVenda3.Text = produto.PrecoVenda3.ToString();
                    CmPrecoVenda4.Text = produto.PrecoVenda4.ToString();
                    CmFornecedor.Text = produto.CodFornecedor;
                    // The supplier name is cut to 30 characters, the same length
                    // cmFornecedor_Leave uses when the supplier is changed.
                    CmFornecedorNome.Text = Util.Truncar(produto.FornecedorNome,30);
                    CmMarca.SelectedValue = produto.CodMarca;
                    cmQPorEmbalagem.Text = produto.QPorEmbalagem.ToString();
                    // Net weight is shown here with four decimals but in default number format in
                    // TbSecundarioPesoLiquido; both come from the same Peso value.
                    cmPeso.Text = produto.Peso.ToString("N4");
                    TbSecundarioPesoLiquido.Text = produto.Peso.ToString();
                    cmPesoBruto.Text = produto.PesoBruto.ToString();
                    TbSecundarioPesoBruto.Text = produto.PesoBruto.ToString();
                    TbVolume.Text = produto.Volume.ToString();
                    TbSecundarioVolume.Text = produto.Volume.ToString();
                    CmFracao.Text = produto.Multiplo.ToString();
                    CmPrazoEntrega.Text = produto.PrazoEntrega.ToString();
                    TbABC.Text = produto.CurvaABC;
                    CmDiasValidade.Text = produto.DiasValidade.ToString();
                    CmGTIN.Text = produto.GTIN;
                    CmTexto.Text = produto.Texto;
                    CmFiliaisRestritasLista.Text = produto.FiliaisRestritasLista;
                    // Both list fields show the same restricted-branch list.
                    CmFilialLista.Text = produto.FiliaisRestritasLista;
                    CmNCM.Text = produto.NCM.Codigo;
                    CmCest.Text = produto.CodCest;
                    CmCodExcecaoIPI.Text = produto.ExtIPI;
                    CmCSTPISCOFINSEntrada.Text = produto.CodCSTPISCOFINSEntrada;
                    CmCSTPISCOFINSSaida.Text = produto.CodCSTPISCOFINSSaida;
                    CmCodFiscalServico.Text = produto.CodServico;
                    CmNatRecPISCOFINS.Text = produto.NatRecPISCOFINS;
                    TbOrgaoFiscalizador.Text = produto.OrgaoFiscalizador.Trim();
                    CmCategoria.SelectedValue = produto.Categoria.Id;
                    CbUnidade.SelectedValue = produto.Unidade;
                    CmStatus.SelectedValue = produto.Status;
                    CmNatureza.SelectedValue = produto.Natureza;
                    // The tax codes and the price-group id are trimmed before being used as
                    // SelectedValue, because a padded value would match no combo item and leave
                    // nothing selected.
                    CmCodTributacao.SelectedValue = produto.CodTributacao.Trim();
                    CmCodTributacaoPDV.SelectedValue = produto.CodTributacaoPDV.Trim();
                    CmGruposPreco.SelectedValue = produto.GrupoPreco.Id.Trim();
                    CmTipo.SelectedValue = produto.Tipo;
                    CmOrigemFiscal.SelectedValue = produto.OrigemFiscal;
                    CmPrecoX.Text = produto.PrecoVenda1.ToString("N4");
                    // The checkboxes are cleared first because the form is reused between
                    // products. Each flag is ticked only when its field is exactly "S", so any
                    // other value, lower case included, leaves it unticked.
                    cmEstocavel.Checked = false;
                    cmSerie.Checked = false;
                    cmPecas.Checked = false;
                    cmLote.Checked = false;
                    if (produto.Estocavel == "S") cmEstocavel.Checked = true;
                    if (produto.Serie == "S") cmSerie.Checked = true;
                    if (produto.Pecas == "S") cmPecas.Checked = true;
                    if (produto.Lote == "S") cmLote.Checked = true;

                    // Secondary codes load in their own try, so a failure here is reported but the
                    // balance and price grids below are still filled.
                    try
                    {
                        Persistencia.Cadastro.ProdutoDAL.AgregarCodigos(produto);
                        // When the product has no secondary codes, one is built from the code on
                        // screen, upper-cased and acting as its own principal code. After this
                        // step the grid and secundarios therefore hold at least the main code.
                        if (produto.Secundarios.Count == 0)
                        {
                            Modelo.Cadastro.ProdutoSecundario Secundario = new Modelo.Cadastro.ProdutoSecundario();
                            Secundario.CodigoSecundario = CmCodigo.Text.Trim().ToUpper();
                            Secundario.CodigoPrincipal = Secundario.CodigoSecundario;
                            produto.Secundarios.Add(Secundario);
                        }
                        GridCodigos.Rows.Clear();
                        // One row more than the number of codes is allocated, which leaves a blank
                        // last row; for example, 2 codes give 3 rows.
                        GridCodigos.RowCount = produto.Secundarios.Count + 1;
                        for (int i = 0; i < produto.Secundarios.Count; i++)
                        {
                            GridCodigos.Rows[i].Cells["Codigo"].Value = produto.Secundarios[i].CodigoSecundario.Trim();
                            GridCodigos.Rows[i].Cells["Nome"].Value = produto.Secundarios[i].Nome.Trim();
                            GridCodigos.Rows[i].Cells["Tipo"].Value = produto.Secundarios[i].TipoNome.Trim();
                            GridCodigos.Rows[i].Cells["Unidade"].Value = produto.Secundarios[i].Unidade.Trim();
                            GridCodigos.Rows[i].Cells["Proporcao"].Value = produto.Secundarios[i].Proporcao.ToString("N4");
                            GridCodigos.Rows[i].Cells["PDV"].Value = produto.Secundarios[i].VaiParaCupom;
                            GridCodigos.Rows[i].Cells["Palm"].Value = produto.Secundarios[i].VaiParaMobile;
                            GridCodigos.Rows[i].Cells["EComm"].Value = produto.Secundarios[i].VaiParaECommerce;
                            GridCodigos.Rows[i].Cells["Altura"].Value = produto.Secundarios[i].Altura.ToString();
                            GridCodigos.Rows[i].Cells["Largura"].Value = produto.Secundarios[i].Largura.ToString();
                            GridCodigos.Rows[i].Cells["Profundidade"].Value = produto.Secundarios[i].Profundidade.ToString();
                        }
                    }
                    catch (Exception erro)
                    {
                        MessageBox.Show(Name + " - Falha na agregação de códigos secundários. \n" + erro.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }
                }
                // Runs for found and missing codes alike; for a missing product the DAL calls work
                // on produto as Ler left it.
                try
                {
                    Persistencia.Cadastro.ProdutoDAL.AgregarSaldos(produto);
                    CmMix.Rows.Clear();
                    // Row 0 is a summary over all branches, and branch i goes to row i + 1. So 3
                    // branches give 4 rows: Geral, then the three branches in list order.
                    CmMix.RowCount = produto.ProdutosFiliais.Count + 1;
                    decimal saldoLiquido;
                    for (int i = 0; i < produto.ProdutosFiliais.Count; i++)
                    {
                        // The summary row is written only on the first pass, so when
                        // ProdutosFiliais is empty the grid keeps one blank row and has no Geral
                        // line.
                        if (i == 0)
                        {
                            // The "G" call asks for the available quantity over all branches,
                            // while the "F" call below asks per branch. Quantity limits and markup
                            // are shown as "0" on the summary row, and the service codes are left
                            // empty.
                            decimal saldoLiquidoGeral = Persistencia.Cadastro.ProdutoDAL.GetDisponivel("G", produto.Codigo, "", "");
                            CmMix.Rows[i].Cells["Filial"].Value = "Geral";
                            CmMix.Rows[i].Cells["FilialNome"].Value = "Todas as Filiais";
                            CmMix.Rows[i].Cells["Saldo"].Value = produto.Saldo.ToString("N4");
                            CmMix.Rows[i].Cells["SaldoLiquido"].Value = saldoLiquidoGeral.ToString("N4");
                            CmMix.Rows[i].Cells["Endereco"].Value = "";
                            CmMix.Rows[i].Cells["EnderecoDeposito"].Value = "";
                            CmMix.Rows[i].Cells["QMinima"].Value = "0";
                            CmMix.Rows[i].Cells["QMaxima"].Value = "0";
                            CmMix.Rows[i].Cells["Markup"].Value = "0";
                            CmMix.Rows[i].Cells["CMedio"].Value = produto.CustoMedio.ToString("N4");
                            CmMix.Rows[i].Cells["Custo"].Value = produto.Custo.ToString("N4");
                            CmMix.Rows[i].Cells["UltPrecoEntrada"].Value = produto.UltPrecoEntrada.ToString();
                            CmMix.Rows[i].Cells["CodServMun"].Value = "";
                            CmMix.Rows[i].Cells["CodServNac"].Value = "";
                            CmMix.Rows[i].Cells["CNAE"].Value = "";
                        }
                        // Available quantity is fetched with one GetDisponivel call per branch,
                        // using that branch's CodFilial.
                        saldoLiquido = Persistencia.Cadastro.ProdutoDAL.GetDisponivel("F", produto.Codigo, produto.ProdutosFiliais[i].CodFilial, "");
                        CmMix.Rows[i + 1].Cells["Filial"].Value = produto.ProdutosFiliais[i].CodFilial;
                        CmMix.Rows[i + 1].Cells["FilialNome"].Value = produto.ProdutosFiliais[i].FilialNome;
                        CmMix.Rows[i + 1].Cells["Saldo"].Value = produto.ProdutosFiliais[i].Saldo.ToString("N4");
                        CmMix.Rows[i + 1].Cells["SaldoLiquido"].Value = saldoLiquido.ToString("N4");
                        CmMix.Rows[i + 1].Cells["Endereco"].Value = produto.ProdutosFiliais[i].Endereco;
                        CmMix.Rows[i + 1].Cells["EnderecoDeposito"].Value = produto.ProdutosFiliais[i].EnderecoDeposito;
                        CmMix.Rows[i + 1].Cells["QMinima"].Value = produto.ProdutosFiliais[i].QMinima.ToString("N4");
                        CmMix.Rows[i + 1].Cells["QMaxima"].Value = produto.ProdutosFiliais[i].QMaxima.ToString("N4");
                        CmMix.Rows[i + 1].Cells["Markup"].Value = produto.ProdutosFiliais[i].Markup.ToString("N4");
                        CmMix.Rows[i + 1].Cells["CMedio"].Value = produto.ProdutosFiliais[i].CustoMedio.ToString("N4");
                        CmMix.Rows[i + 1].Cells["Custo"].Value = produto.ProdutosFiliais[i].Custo.ToString("N4");
                        CmMix.Rows[i + 1].Cells["UltPrecoEntrada"].Value = produto.ProdutosFiliais[i].UltPrecoEntrada.ToString();
                        CmMix.Rows[i + 1].Cells["CodServMun"].Value = produto.ProdutosFiliais[i].CodServicoMunicipal;
                        CmMix.Rows[i + 1].Cells["CodServNac"].Value = produto.ProdutosFiliais[i].CodServicoNacional;
                        CmMix.Rows[i + 1].Cells["CNAE"].Value = produto.ProdutosFiliais[i].CNAE;
                    }


                }
                catch (Exception erro)
                {
                    MessageBox.Show(Name + " - Falha na agregação de saldos. \n" + erro.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                try
                {

                    Persistencia.Cadastro.ProdutoDAL.AgregarSaldosCCusto(produto);
                    CmEstoqueCCustos.Rows.Clear();
                    // Rows are allocated for every cost center plus one, but only nonzero balances
                    // are written, packed from the top by cj. For example, 5 centers with balances
                    // 0, 3, 0, 0, 7 fill rows 0 and 1 and leave rows 2 to 5 blank.
                    CmEstoqueCCustos.RowCount = produto.ProdutosCCustos.Count + 1;
                    int cj = 0;
                    for (int i = 0; i < produto.ProdutosCCustos.Count; i++)
                    {
                        if (produto.ProdutosCCustos[i].Saldo != 0)
                        {
                            CmEstoqueCCustos.Rows[cj].Cells["CCusto"].Value = produto.ProdutosCCustos[i].CodCCusto;
                            CmEstoqueCCustos.Rows[cj].Cells["Nome"].Value = produto.ProdutosCCustos[i].CCustoNome;
                            CmEstoqueCCustos.Rows[cj].Cells["Saldo"].Value = produto.ProdutosCCustos[i].Saldo.ToString("N4");
                            cj += 1;
                        }
                    }
                }
                catch (Exception erro)
                {
                    MessageBox.Show(Name + " - Falha na agregação de saldos de c de custo" + erro.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                try
                {
                    Persistencia.Cadastro.ProdutoDAL.AgregarSimilares(produto);
                    // Setting DataSource to null first makes the grid drop its current binding
                    // before the new list is attached.
                    GridSimilares.DataSource = null;
                    GridSimilares.DataSource = produto.Similares;
                }
                catch (Exception erro)
                {
                    MessageBox.Show(Name + " - Falha na agregação de similares" + erro.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                try
                {
                    // The four fixed sale prices lead the list as PRV1 to PRV4. For each, the
                    // current, minimum, new and new-minimum values are all set to the same price.
                    precos = new List<Modelo.Cadastro.TabelaPreco>();
                    Modelo.Cadastro.TabelaPreco preco = new Modelo.Cadastro.TabelaPreco();
                    preco.Id = "PRV1";
                    preco.Nome = "Preço de Venda 1";
                    preco.Preco = produto.PrecoVenda1;
                    preco.PrecoMinimo = produto.PrecoVenda1;
                    preco.PrecoNovo = produto.PrecoVenda1;
                    preco.PrecoMinimoNovo = produto.PrecoVenda1;
                    precos.Add(preco);
                    preco = new Modelo.Cadastro.TabelaPreco();
                    preco.Id = "PRV2";
                    preco.Nome = "Preço de Venda 2";
                    preco.Preco = produto.PrecoVenda2;
                    preco.PrecoMinimo = produto.PrecoVenda2;
                    preco.PrecoNovo = produto.PrecoVenda2;
                    preco.PrecoMinimoNovo = produto.PrecoVenda2;
                    precos.Add(preco);
                    preco = new Modelo.Cadastro.TabelaPreco();
                    preco.Id = "PRV3";
                    preco.Nome = "Preço de Venda 3";
                    preco.Preco = produto.PrecoVenda3;
                    preco.PrecoMinimo = produto.PrecoVenda3;
                    preco.PrecoNovo = produto.PrecoVenda3;
                    preco.PrecoMinimoNovo = produto.PrecoVenda3;
                    precos.Add(preco);
                    preco = new Modelo.Cadastro.TabelaPreco();
                    preco.Id = "PRV4";
                    preco.Nome = "Preço de Venda 4";
                    preco.Preco = produto.PrecoVenda4;
                    preco.PrecoMinimo = produto.PrecoVenda4;
                    preco.PrecoNovo = produto.PrecoVenda4;
                    preco.PrecoMinimoNovo = produto.PrecoVenda4;
                    precos.Add(preco);

                    // The extra price tables are appended after the fixed entries in the order
                    // returned. When this call succeeds, the grid starts with the four sale prices
                    // even if no other tables exist.
                    IList<Modelo.Cadastro.TabelaPreco> precosOutros = Persistencia.Cadastro.ProdutoDAL.AgregarTabelasPrecos(produto);
                    foreach (Modelo.Cadastro.TabelaPreco p in precosOutros)
                    {
                        precos.Add(p);
                    }
                    GridTabelasPrecos.DataSource = null;
                    GridTabelasPrecos.DataSource = precos;
                }
                catch (Exception erro)
                {
                    MessageBox.Show(Name + " - Falha na agregação de tabelas de preços" + erro.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                try
                {
                    // Lots follow the cost-center pattern: one row per lot plus one, but only lots
                    // with a nonzero balance are written, packed from the top, with validity shown
                    // as dd/MM/yyyy.
                    CmEstoqueLotes.Rows.Clear();
                    IList<Modelo.Cadastro.ProdutoLote> lotes = Persistencia.Cadastro.ProdutoLoteDAL.GetTable(produto.Codigo);
                    CmEstoqueLotes.RowCount = lotes.Count + 1;
                    int n = 0;
                    foreach (Modelo.Cadastro.ProdutoLote l in lotes)
                    {
                        if (l.Saldo != 0)
                        {
                            CmEstoqueLotes.Rows[n].Cells["Lote"].Value = l.CodLote;
                            CmEstoqueLotes.Rows[n].Cells["Validade"].Value = l.DataValidade.ToString("dd/MM/yyyy");
                            CmEstoqueLotes.Rows[n].Cells["Saldo"].Value = l.Saldo.ToString("N4");
                            CmEstoqueLotes.Rows[n].Cells["Disponivel"].Value = l.QDisponivel.ToString("N4");
                            n += 1;
                        }
                    }

                }
                catch (Exception erro)
                {
                    MessageBox.Show(Name + " - Falha na agregação de saldos de lotes" + erro.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Handles a code with no record: the user may be offered a search, the code is
                // validated, and the code grid is reset to a single row.
                if (!incluir)
                {
                    if (CmCodigo.Text.Trim() != "")
                    {
                        // No search is offered when the code equals proximo, so that value goes
                        // straight to validation without the prompt.
                        if (!CmCodigo.Text.Trim().Equals(proximo.Trim()))
                        {
                            string msg = "Não existe produto com este código." + Environment.NewLine;
                            msg += "Pesquisar por " + CmCodigo.Text.Trim() + " no cadastro de produtos?";
                            // The default button is No, so pressing Enter keeps the typed code.
                            DialogResult resultado1 = MessageBox.Show(msg, "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                            if (resultado1 == DialogResult.Yes)
                            {
                                FmProdutosPesq fmPesq = new FmProdutosPesq(CmCodigo.Text.Trim(), true);
                                fmPesq.ShowDialog();
                                // When a product was chosen, its code replaces the typed one and
                                // the method returns at once. That skips validation, the code-grid
                                // reset and the simulation, and nothing is reloaded here.
                                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                                {
                                    CmCodigo.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                                    CmCodigo.Focus();
                                    return;
                                }


                            }
                        }
                    }
                    // The code format is checked only on this path. A non-empty ConsistirCodigo
                    // result marks the field but does not stop the load.
                    if (Persistencia.Cadastro.ProdutoDAL.ConsistirCodigo(CmCodigo.Text) != "")
                        CmErro.SetError(CmCodigo, "Código Inválido.");

                    // Any secondary codes are dropped, and one is built from the typed code,
                    // upper-cased and acting as its own principal.
                    produto.Secundarios.Clear();
                    Modelo.Cadastro.ProdutoSecundario Secundario = new Modelo.Cadastro.ProdutoSecundario();
                    Secundario.CodigoSecundario = CmCodigo.Text.Trim().ToUpper();
                    Secundario.CodigoPrincipal = Secundario.CodigoSecundario;
                    produto.Secundarios.Add(Secundario);
                    GridCodigos.Rows.Clear();
                    GridCodigos.RowCount = 1;
                    // The grid row shows produto.Codigo as passed in, trimmed, while the
                    // Secundario uses the upper-cased field text, so the two may differ in case.
                    // Tipo is fixed to "PRC" and the proportion to 1.
                    GridCodigos.Rows[0].Cells["Codigo"].Value = produto.Codigo.Trim();
                    GridCodigos.Rows[0].Cells["Nome"].Value = produto.Nome;
                    GridCodigos.Rows[0].Cells["Tipo"].Value = "PRC";
                    GridCodigos.Rows[0].Cells["Unidade"].Value = produto.Unidade;
                    GridCodigos.Rows[0].Cells["Proporcao"].Value = 1.ToString();

                    // A new code can be saved only with Incluir permission; Excluir stays disabled
                    // on this path.
                    CmGravar.Enabled = false;
                    CmExcluir.Enabled = false;
                    if (permissao.Incluir.Equals("S")) CmGravar.Enabled = true;
                }
                // secundarios gets its own list holding produto.Secundarios' entries, so adding or
                // removing items through it leaves produto.Secundarios' membership unchanged.
                secundarios = new List<Modelo.Cadastro.ProdutoSecundario>();
                for (int i = 0; i < produto.Secundarios.Count; i++)
                {
                    secundarios.Add(produto.Secundarios[i]);
                }
                // The price and cost fields are refreshed on both paths before Simulacao runs on
                // produto and the aliquotas are shown for its NCM code. For a missing code they
                // come from produto as Ler left it.
                CmPrecoX.Text = produto.PrecoVenda1.ToString("N4");
                TbCustoBase.Text = produto.CustoMedio.ToString();
                TbSimulacaoCustoMedio.Text = produto.CustoMedio.ToString();
                TbSimulacaoUltimoCusto.Text = produto.Custo.ToString();
                TbSimulacaoUltPrecoCompra.Text = produto.UltPrecoEntrada.ToString();
                Simulacao(produto);
                MostraAliquotas(produto.NCM.Codigo);
                MostraImagens();


            }
            catch (Exception erro)
            {
                // The message starts with the form's Name, so the report identifies this screen.
                MessageBox.Show(Name + " - Falha na captura de dados associados ao código: \n" + erro.Message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmSair.Focus();
            }
        }

        /// <summary>
        /// Only F1 opens the product search. The chosen code is written into CmCodigo, but nothing
        /// is loaded or validated here.
        /// </summary>
        private void CmCodigo_KeyDown(object sender, KeyEventArgs e)
        {
            string tecla = e.KeyCode.ToString().Trim();
            if (tecla == "F1")
            {
                // The value is emptied first because the search dialog reports its choice through
                // this shared static. A leftover value would otherwise look like a new selection
                // when the dialog closes without a choice.
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";
                TortaVio.Pesquisa.FmProdutosPesq fmPesq = new FmProdutosPesq();
                fmPesq.ShowDialog();
                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                {
                    CmCodigo.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }

        }
        /// <summary>
        /// Besides validating the name, leaving the field clears the LbProximoMaior and
        /// LbProximoUltimo labels.
        /// </summary>
        private void cmNome_Leave(object sender, EventArgs e)
        {
            LbProximoMaior.Text = "";
            LbProximoUltimo.Text = "";
            CmErro.SetError(CmNome, "");
            if (Persistencia.Cadastro.ProdutoDAL.ConsistirNome(CmNome.Text) != "")
                CmErro.SetError(CmNome, "Nome Inválido. " + CmNome.Text);
        }
        /// <summary>
        /// Same check-and-mark pattern as the name field, applied to CmNomeExtra.
        /// </summary>
        private void cmNomeReduzido_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmNomeExtra, "");
            string r = Persistencia.Cadastro.ProdutoDAL.ConsistirNomeExtra(CmNomeExtra.Text);
            if (!r.Equals(""))
            {
                CmErro.SetError(CmNomeExtra, "Nome secundário Inválido. " + CmNomeExtra.Text);
            }
        }
        private void CmCodTributacao_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCodTributacao, "");
            // When nothing is selected, SelectedValue is null and the code is checked as an empty
            // string.
            string r = Persistencia.Cadastro.ProdutoDAL.ConsistirCodTributacao(CmCodTributacao.SelectedValue?.ToString() ?? "");
            if (r != "")
                CmErro.SetError(CmCodTributacao, "Código de tributação Inválido. " + CmCodTributacao.SelectedValue?.ToString());
        }

        /// <summary>
        /// Opens the tax-code search on every key press in the field, with no key filter. A
        /// selection is applied through SelectedValue, which picks the combo item whose value
        /// matches.
        /// </summary>
        private void CmCodTributacao_KeyDown(object sender, KeyEventArgs e)
        {
            Modelo.Cadastro.Comum.PesquisaColuna1 = "";
            TortaVio.Configuracao.FmTributacoesPesq fmPesq = new FmTributacoesPesq();
            fmPesq.ShowDialog();
            if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
            {
                CmCodTributacao.SelectedValue = Modelo.Cadastro.Comum.PesquisaColuna1;
            }
        }
        private void CmCodTributacaoPDV_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCodTributacaoPDV, "");
            string r = Persistencia.Cadastro.ProdutoDAL.ConsistirCodTributacaoPDV(CmCodTributacaoPDV.SelectedValue?.ToString() ?? "");
            if (r != "")
                CmErro.SetError(CmCodTributacaoPDV, "Código de tributação PDV Inválido. " + CmCodTributacaoPDV.SelectedValue?.ToString());
        }
        /// <summary>
        /// sair is true when ConsistirFornecedor returns an empty string, meaning the code is
        /// accepted and its name can be shown.
        /// </summary>
        private void cmFornecedor_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmFornecedor, "");
            bool sair = false;
            string resultado = Persistencia.Cadastro.ProdutoDAL.ConsistirFornecedor(CmFornecedor.Text);
            if (resultado.Equals(""))
                sair = true;

            if (!sair)
            {
                // A blank supplier code is never searched for, but it is still flagged below when
                // the check rejects it.
                if (CmFornecedor.Text.Trim() != "")
                {
                    string msg = "Não existe fornecedor com este código." + Environment.NewLine;
                    msg += "Pesquisar por " + CmFornecedor.Text.Trim() + " no cadastro de clientes e fornecedores?";
                    DialogResult resultado1 = MessageBox.Show(msg, "Confirmação", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (resultado1 == DialogResult.Yes)
                    {
                        FmCliforPesq fmPesq = new FmCliforPesq(CmFornecedor.Text.Trim(), true, true);
                        fmPesq.ShowDialog();
                        if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                        {
                            // The chosen code is put in the field, focus goes back to it, and the
                            // method returns. The name label and error marker are then handled
                            // when the field is left again.
                            CmFornecedor.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                            CmFornecedor.Focus();
                            return;
                        }


                    }
                }
            }


            // Reached when the code stays rejected: the user answered No, the search returned
            // nothing, or the field was blank.
            if (!sair)
                CmErro.SetError(CmFornecedor, "Fornecedor Inválido. " + CmFornecedor.Text);

            if (sair)
            {
                // For an accepted code, the supplier record is read only to show its name, cut to
                // 30 characters as in CarregaProduto.
                Modelo.Cadastro.CliFor CliFor = new Modelo.Cadastro.CliFor();
                CliFor.Codigo = CmFornecedor.Text;
                Persistencia.Cadastro.CliforDAL.Ler(CliFor);
                CmFornecedorNome.Text = Util.Truncar(CliFor.Nome, 30);
            }
        }

        /// <summary>
        /// Works like CmCodigo_KeyDown for the supplier field: only F1 opens the search, and the
        /// choice is not checked until the field is left.
        /// </summary>
        private void CmFornecedor_KeyDown(object sender, KeyEventArgs e)
        {
            string tecla = e.KeyCode.ToString().Trim();
            if (tecla == "F1")
            {
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";
                TortaVio.Pesquisa.FmCliforPesq fmPesq = new FmCliforPesq();
                fmPesq.ShowDialog();
                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                {
                    CmFornecedor.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }

        }
        /// <summary>
        /// Status is checked from the selected value, with no selection treated as an empty string.
        /// </summary>
        private void cmStatus_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmStatus, "");
            string r = Persistencia.Cadastro.ProdutoDAL.ConsistirStatus(CmStatus.SelectedValue?.ToString() ?? "");
            if (r != "")
                CmErro.SetError(CmStatus, "Status Inválido.");
        }

        #region AbaDadosCustoPreco
        /// <summary>
        /// Clears the marker on CmTexto and sets it again when ConsistirTexto rejects the text.
        /// </summary>
        private void cmTexto_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmTexto, "");
            if (Persistencia.Cadastro.ProdutoDAL.ConsistirTexto(CmTexto.Text) != "")
                CmErro.SetError(CmTexto, "Texto Inválido.");
        }

        #endregion AbaDadosCustoPreco
        /// <summary>
        /// The category error also shows the reason text returned by ConsistirCategoria after the
        /// selected value.
        /// </summary>
        private void CmCategoria_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCategoria, "");
            string r = Persistencia.Cadastro.ProdutoDAL.ConsistirCategoria(CmCategoria.SelectedValue?.ToString() ?? "");
            if (r != "")
                CmErro.SetError(CmCategoria, "Categoria inválida. " + CmCategoria.SelectedValue?.ToString() + " " + r);

        }

        /// <summary>
        /// Unit is checked from CbUnidade's selected value; the error text does not include the
        /// rejected value.
        /// </summary>
        private void CmUnidade_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CbUnidade, "");
            string r = Persistencia.Cadastro.ProdutoDAL.ConsistirUnidade(CbUnidade.SelectedValue?.ToString() ?? "");
            if (r != "")
                CmErro.SetError(CbUnidade, "Unidade Inválida. ");

        }

        /// <summary>
        /// Like the tax-code search, any key opens the unit dialog, and a selection sets
        /// CbUnidade.SelectedValue.
        /// </summary>
        private void CmUnidade_KeyDown(object sender, KeyEventArgs e)
        {
            Modelo.Cadastro.Comum.PesquisaColuna1 = "";
            TortaVio.Configuracao.FmUnidades fmPesq = new FmUnidades();
            Modelo.Cadastro.Comum.PesquisaColuna1 = "";
            fmPesq.ShowDialog();
            if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
            {
                CbUnidade.SelectedValue = Modelo.Cadastro.Comum.PesquisaColuna1;
            }
        }
    }
}
