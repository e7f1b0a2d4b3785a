/*
 * Sets up the product registration form when it loads, and reloads a product when the code field
 * loses focus. fm_Load first binds the combo boxes, either to fixed lists from Produto,
 * ProdutoSecundario and ProdutoImagem or to DataSets returned by DAL classes. It then fills the
 * next-code labels, writes default field values and checks the user's permission. After that it
 * overlays values remembered per form and user, runs Montagem, styles three grids and loads
 * _codigoProduto when one was given. Most fields come in pairs, a main control and an "Inicial"
 * control, and the two get the same source and the same remembered value. The order of these steps
 * matters, because each one overrides what the step before it set.
 */
using System;
using Microsoft.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Modelo.Cadastro;
using Modelo._Util;
using Persistencia.Configuracao;
using MemoriaDAL = Persistencia.Cadastro.MemoriaDAL;
using Persistencia.Cadastro;
using Persistencia.Cofiguracao;
using System.Drawing.Imaging;
using TortaVio._Util;
using Image = System.Drawing.Image;

namespace TortaVio.Cadastro
{
    public partial class FmProdutos
    {
        /// <summary>
        /// Lists must be bound before the memory loop assigns SelectedValue, and defaults must be
        /// written before that loop so that remembered values replace them. CarregaProduto comes
        /// last, so a loaded product's data overrides both.
        /// </summary>
        private void fm_Load(object sender, EventArgs e)
        {
            #region Montar ComboBoxes

            // The first entry is a placeholder with an empty second value and is shown as the
            // initial text. Every other entry pairs a menu label with a form name string. Because
            // ValueMember and DisplayMember are both C1, the selected value is the label, not the
            // form name.
            var arrInit = new[]
            {
                new Tupla("+ Funções", ""),
                new Tupla("Categorias", "FmProdutosCategorias"),
                new Tupla("Marcas", "FmProdutosMarcas"),
                new Tupla("Lotes", "FmProdutosMarcas"),
                new Tupla("Séries", "FmProdutosSeries"),
                new Tupla("Composições", "FmPcpComposicoes"),
                new Tupla("Similares", "FmProdutosSimilares"),
                new Tupla("Tabelas de Preços", "FmTabelasPrecos"),
                new Tupla("Reajuste de Preços", "FmReajuste"),
                new Tupla("Códigos de Terceiros", "FmProdutosTerceiros"),
                new Tupla("Alíquotas", "FmProdutosAliquotas"),
                new Tupla("Consulta GTIN", "FmProdutosMarcas"),
                new Tupla("Etiquetas", "FmProdutosEtiquetaEmissao"),
                new Tupla("Cópia de Produto", "FmProdutosCopia")
            };
            CmFuncoes.DataSource = arrInit;
            CmFuncoes.ValueMember = "C1";
            CmFuncoes.DisplayMember = "C1";
            CmFuncoes.Text = arrInit[0].C1;

            // Fixed Produto lists use C1 as the stored code and C2 as the shown label, and each
            // list is bound to both the main combo and the Inicial combo.
            CmNatureza.DataSource = Produto.Naturezas;
            CmNatureza.ValueMember = "C1";
            CmNatureza.DisplayMember = "C2";

            CmNaturezaInicial.DataSource = Produto.Naturezas;
            CmNaturezaInicial.ValueMember = "C1";
            CmNaturezaInicial.DisplayMember = "C2";

            CmStatus.DataSource = Produto.Statuss;
            CmStatus.ValueMember = "C1";
            CmStatus.DisplayMember = "C2";

            CmTipo.DataSource = Produto.Tipos;
            CmTipo.ValueMember = "C1";
            CmTipo.DisplayMember = "C2";

            CmTipoInicial.DataSource = Produto.Tipos;
            CmTipoInicial.ValueMember = "C1";
            CmTipoInicial.DisplayMember = "C2";

            // GetComboComposto returns a DataSet whose first table has Codigo and Nome columns.
            // Row 0 becomes the default selection. If that table has no rows, Rows[0] throws and
            // the rest of the load does not run.
            var ds = ProdutoCategoriaDAL.GetComboComposto();
            CmCategoria.DataSource = ds.Tables[0];
            CmCategoria.DisplayMember = "Nome";
            CmCategoria.ValueMember = "Codigo";

            // The selection is made through the string form of Codigo, and Text is then set to the
            // Nome of the same row, so the value and the label both point at row 0.
            CmCategoria.SelectedValue = ds.Tables[0].Rows[0]["Codigo"].ToString();
            CmCategoria.Text = ds.Tables[0].Rows[0]["Nome"].ToString();
            ds.Dispose();

            // A second GetComboComposto call gives CmCategoriaInicial its own table, separate from
            // CmCategoria's, and the default is chosen by index instead of by value.
            CmCategoriaInicial.DataSource = ProdutoCategoriaDAL.GetComboComposto().Tables[0];
            CmCategoriaInicial.DisplayMember = "Nome";
            CmCategoriaInicial.ValueMember = "Codigo";

            CmCategoriaInicial.SelectedIndex = 0;

            // Each of the three unit combos gets a fresh UnidadeDAL.GetCombo result, so each binds
            // to its own table, and each is preset to that table's row 0.
            ds = UnidadeDAL.GetCombo();
            CbUnidade.DataSource = ds.Tables[0];
            CbUnidade.DisplayMember = "Nome";
            CbUnidade.ValueMember = "Codigo";

            CbUnidade.SelectedValue = ds.Tables[0].Rows[0]["Codigo"].ToString();
            CbUnidade.Text = ds.Tables[0].Rows[0]["Nome"].ToString();
            ds.Dispose();

            ds = UnidadeDAL.GetCombo();
            CmUnidadeInicial.DataSource = ds.Tables[0];
            CmUnidadeInicial.DisplayMember = "Nome";
            CmUnidadeInicial.ValueMember = "Codigo";

            CmUnidadeInicial.SelectedValue = ds.Tables[0].Rows[0]["Codigo"].ToString();
            CmUnidadeInicial.Text = ds.Tables[0].Rows[0]["Nome"].ToString();
            ds.Dispose();

            ds = UnidadeDAL.GetCombo();
            CmUnidadeSecundario.DataSource = ds.Tables[0];
            CmUnidadeSecundario.DisplayMember = "Nome";
            CmUnidadeSecundario.ValueMember = "Codigo";

            CmUnidadeSecundario.SelectedValue = ds.Tables[0].Rows[0]["Codigo"].ToString();
            CmUnidadeSecundario.Text = ds.Tables[0].Rows[0]["Nome"].ToString();
            ds.Dispose();

            // ProdutoSecundario.Tipos uses the lowercase member names "nome" and "codigo", not the
            // C1/C2 or Nome/Codigo names used by the other combos.
            CmTipoSecundario.DataSource = ProdutoSecundario.Tipos;
            CmTipoSecundario.DisplayMember = "nome";
            CmTipoSecundario.ValueMember = "codigo";

            // GrupoPrecoDAL.GetCombo is used directly as the DataSource, without .Tables[0], and
            // no default row is set explicitly here.
            CmGruposPreco.DataSource = GrupoPrecoDAL.GetCombo();
            CmGruposPreco.DisplayMember = "Nome";
            CmGruposPreco.ValueMember = "Codigo";

            CmGruposPrecoInicial.DataSource = GrupoPrecoDAL.GetCombo();
            CmGruposPrecoInicial.DisplayMember = "Nome";
            CmGruposPrecoInicial.ValueMember = "Codigo";

            ds = ProdutoMarcaDAL.GetCombo();
            CmMarca.DataSource = ds.Tables[0];
            CmMarca.DisplayMember = "Nome";
            CmMarca.ValueMember = "Codigo";

            CmMarca.SelectedValue = ds.Tables[0].Rows[0]["Codigo"].ToString();
            CmMarca.Text = ds.Tables[0].Rows[0]["Nome"].ToString();
            ds.Dispose();

            ds = ProdutoMarcaDAL.GetCombo();
            CmMarcaInicial.DataSource = ds.Tables[0];
            CmMarcaInicial.DisplayMember = "Nome";
            CmMarcaInicial.ValueMember = "Codigo";

            CmMarcaInicial.SelectedValue = ds.Tables[0].Rows[0]["Codigo"].ToString();
            CmMarcaInicial.Text = ds.Tables[0].Rows[0]["Nome"].ToString();
            ds.Dispose();

            // The tax code combos, both regular and PDV, each get their own GetCombo call and have
            // no explicit default. They are set only by the memory loop or by a loaded product.
            ds = TributacaoDAL.GetCombo();
            CmCodTributacaoInicial.DataSource = ds.Tables[0];
            CmCodTributacaoInicial.DisplayMember = "Nome";
            CmCodTributacaoInicial.ValueMember = "Codigo";
            ds.Dispose();

            ds = TributacaoDAL.GetCombo();
            CmCodTributacao.DataSource = ds.Tables[0];
            CmCodTributacao.DisplayMember = "Nome";
            CmCodTributacao.ValueMember = "Codigo";
            ds.Dispose();

            ds = TributacaoPDVDAL.GetCombo();
            CmCodTributacaoPDVInicial.DataSource = ds.Tables[0];
            CmCodTributacaoPDVInicial.DisplayMember = "Nome";
            CmCodTributacaoPDVInicial.ValueMember = "Codigo";
            ds.Dispose();

            ds = TributacaoPDVDAL.GetCombo();
            CmCodTributacaoPDV.DataSource = ds.Tables[0];
            CmCodTributacaoPDV.DisplayMember = "Nome";
            CmCodTributacaoPDV.ValueMember = "Codigo";
            ds.Dispose();

            #endregion

            #region Fiscal

            // Fiscal origin and ST exemption follow the same C1 code / C2 label pattern and are
            // bound to both the main and the Inicial combos.
            CmOrigemFiscal.DataSource = Produto.OrigensFiscais;
            CmOrigemFiscal.ValueMember = "C1";
            CmOrigemFiscal.DisplayMember = "C2";

            CmOrigemFiscalInicial.DataSource = Produto.OrigensFiscais;
            CmOrigemFiscalInicial.ValueMember = "C1";
            CmOrigemFiscalInicial.DisplayMember = "C2";

            CmIsencaoST.DataSource = Produto.Isencoes;
            CmIsencaoST.ValueMember = "C1";
            CmIsencaoST.DisplayMember = "C2";

            CmIsencaoSTInicial.DataSource = Produto.Isencoes;
            CmIsencaoSTInicial.ValueMember = "C1";
            CmIsencaoSTInicial.DisplayMember = "C2";

            #endregion

            // GetProximo receives the current code text and returns at least two strings. Index 0
            // is trimmed without a null check, while index 1 is replaced with "" when null before
            // Trim is called. Both strings pass through Util.Aproximar and are trimmed again. The
            // first result is kept in the proximo field so the class can use it later.
            var proximos = ProdutoDAL.GetProximo(CmCodigo.Text);
            proximo = Util.Aproximar(proximos[0].Trim()).Trim();
            LbProximoMaior.Text = "Próximo Maior:  " + proximo;
            if (proximos[1] == null) proximos[1] = "";
            LbProximoUltimo.Text = "Próximo Último: " +
                                   Util.Aproximar(proximos[1].Trim()).Trim();

            // The statement range defaults to midnight of the same day two years earlier through
            // midnight today; .Date drops the time part on both ends.
            CmDesdeExtrato.Value = DateTime.Now.AddYears(-2).Date;
            CmAteExtrato.Value = DateTime.Now.Date;

            // Defaults are written as text. The net weight uses "N4", so it shows four decimals
            // with the current culture's separator, for example "1.0000" or "1,0000", while the
            // other quantities show plain integers.
            CmPrecoVenda1.Text = 0.ToString();
            CmPrecoVenda2.Text = 0.ToString();
            CmPrecoVenda3.Text = 0.ToString();
            CmPrecoVenda4.Text = 0.ToString();
            cmQPorEmbalagem.Text = 1.ToString();
            cmPeso.Text = 1.ToString("N4");
            cmPesoBruto.Text = 1.ToString();
            TbVolume.Text = 1.ToString();
            CmFracao.Text = 0.ToString();
            CmFracaoInicial.Text = 0.ToString();
            CmPrazoEntrega.Text = 15.ToString();
            CmPrazoEntregaInicial.Text = 15.ToString();
            CmDiasValidade.Text = 30.ToString();
            CmDiasValidadeInicial.Text = 30.ToString();
            CmFilialLista.Text = "";
            CmFiliaisRestritasLista.Text = "";
            CmGTIN.Text = "SEM GTIN";
            // Only the main supplier field gets the Generico.Fornecedor default;
            // CmFornecedorInicial is set only if a remembered "Fornecedor" value exists.
            CmFornecedor.Text = Generico.Fornecedor;
            // Both pairs of PIS/COFINS CST fields start as "07" until the remembered "CSTEntrada"
            // and "CSTSaida" values replace them.
            CmCSTPISCOFINSEntrada.Text = "07";
            CmCSTPISCOFINSSaida.Text = "07";
            CmCSTEntradaInicial.Text = "07";
            CmCSTSaidaInicial.Text = "07";
            TbABC.Text = "A";
            // The nine expense values and their total start at zero. The labels below name each
            // expense slot, and both the values and the labels can be replaced by remembered
            // entries.
            CmDespesa1.Text = 0.ToString();
            CmDespesa2.Text = 0.ToString();
            CmDespesa3.Text = 0.ToString();
            CmDespesa4.Text = 0.ToString();
            CmDespesa5.Text = 0.ToString();
            CmDespesa6.Text = 0.ToString();
            CmDespesa7.Text = 0.ToString();
            CmDespesa8.Text = 0.ToString();
            CmDespesa9.Text = 0.ToString();
            CmDespesaTotal.Text = 0.ToString();

            CmDespesa1Texto.Text = "Comissão";
            CmDespesa2Texto.Text = "Custo Fixo";
            CmDespesa3Texto.Text = "IPI";
            CmDespesa4Texto.Text = "ICMS";
            CmDespesa5Texto.Text = "ST";
            CmDespesa6Texto.Text = "MVA";
            CmDespesa7Texto.Text = "PIS";
            CmDespesa8Texto.Text = "COFINS";
            CmDespesa9Texto.Text = "Outras";
            CmMargem.Text = 0.ToString();
            CmMarkup.Text = 0.ToString();
            cmEstocavel.Checked = true;

            // These image controls are taken out of the tab order, so keyboard navigation skips
            // them.
            CmIdImagem.TabStop = false;
            CmTipoImagem.TabStop = false;
            CmEditarImagem.TabStop = false;
            CmExcluirImagem.TabStop = false;

            CmTipoImagem.DataSource = ProdutoImagem.FlagPrincipals;
            CmTipoImagem.DisplayMember = "Text";
            CmTipoImagem.ValueMember = "Value";

            // GetPermissao fills the permissao field for this form's Name. If Bloqueado reports
            // it, the form closes and the method returns, so no memory read, Montagem call or
            // product load happens.
            MenuItemDAL.GetPermissao(Name, permissao);
            if (PermissaoDAL.Bloqueado(permissao))
            {
                Close();
                return;
            }

            // Remembered values are keyed by the form's Name together with the current user's
            // code.
            var mem = new Memoria
            {
                Funcionalidade = Name,
                CodUsuario = Comum.CodUsuario
            };
            // Ler fills mem.Memorias with pairs, where C1 is the key and C2 is the stored value.
            MemoriaDAL.Ler(mem);

            // Each pair is tested against every key with independent ifs. Unknown keys are
            // ignored, and if a key appears twice the later pair wins. Combo values are applied
            // through SelectedValue, so they must match the ValueMember codes bound above. Text
            // fields take the stored string as it is.
            foreach (Tupla tupla in mem.Memorias)
            {
                if (tupla.C1 == "Categoria")
                {
                    CmCategoria.SelectedValue = tupla.C2;
                    CmCategoriaInicial.SelectedValue = tupla.C2;
                }
                if (tupla.C1 == "Unidade")
                {
                    CbUnidade.SelectedValue = tupla.C2;
                    CmUnidadeInicial.SelectedValue = tupla.C2;
                }
                if (tupla.C1 == "Natureza")
                {
                    CmNatureza.SelectedValue = tupla.C2;
                    CmNaturezaInicial.SelectedValue = tupla.C2;
                }
                if (tupla.C1 == "Tipo")
                {
                    CmTipo.SelectedValue = tupla.C2;
                    CmTipoInicial.SelectedValue = tupla.C2;
                }
                if (tupla.C1 == "Fornecedor")
                {
                    CmFornecedor.Text = tupla.C2;
                    CmFornecedorInicial.Text = tupla.C2;
                }
                if (tupla.C1 == "Marca")
                {
                    CmMarca.SelectedValue = tupla.C2;
                    CmMarcaInicial.SelectedValue = tupla.C2;
                }
                if (tupla.C1 == "CodTributacao")
                {
                    CmCodTributacao.SelectedValue = tupla.C2;
                    CmCodTributacaoInicial.SelectedValue = tupla.C2;
                }
                if (tupla.C1 == "CodTributacaoPDV")
                {
                    CmCodTributacaoPDV.SelectedValue = tupla.C2;
                    CmCodTributacaoPDVInicial.SelectedValue = tupla.C2;
                }
                if (tupla.C1 == "GrupoPreco")
                {
                    CmGruposPreco.SelectedValue = tupla.C2;
                    CmGruposPrecoInicial.SelectedValue = tupla.C2;
                }
                if (tupla.C1 == "NCM")
                {
                    CmNCM.Text = tupla.C2;
                    CmNCMInicial.Text = tupla.C2;
                }
                if (tupla.C1 == "Cest")
                {
                    CmCest.Text = tupla.C2;
                    CmCestInicial.Text = tupla.C2;
                }
                if (tupla.C1 == "CodExcecaoIPI")
                {
                    CmCodExcecaoIPI.Text = tupla.C2;
                    CmCodExcecaoIPIInicial.Text = tupla.C2;
                }
                if (tupla.C1 == "CodFiscalServico")
                {
                    CmCodFiscalServico.Text = tupla.C2;
                    CmCodFiscalServicoInicial.Text = tupla.C2;
                }
                if (tupla.C1 == "NatRecPISCOFINS")
                {
                    CmNatRecPISCOFINS.Text = tupla.C2;
                    CmNatRecPISCOFINSInicial.Text = tupla.C2;
                }
                // The remembered fiscal body value goes into the TbOrgaoFiscalizador text box and
                // its Inicial counterpart.
                if (tupla.C1 == "OrgaoFiscalizador")
                {
                    TbOrgaoFiscalizador.Text = tupla.C2;
                    CmOrgaoFiscalizadorInicial.Text = tupla.C2;
                }
                if (tupla.C1 == "OrigemFiscal")
                {
                    CmOrigemFiscal.SelectedValue = tupla.C2;
                    CmOrigemFiscalInicial.SelectedValue = tupla.C2;
                }
                if (tupla.C1 == "IsencaoST")
                {
                    CmIsencaoST.SelectedValue = tupla.C2;
                    CmIsencaoSTInicial.SelectedValue = tupla.C2;
                }
                if (tupla.C1 == "PrazoEntrega")
                {
                    CmPrazoEntrega.Text = tupla.C2;
                    CmPrazoEntregaInicial.Text = tupla.C2;
                }
                if (tupla.C1 == "Validade")
                {
                    CmDiasValidade.Text = tupla.C2;
                    CmDiasValidadeInicial.Text = tupla.C2;
                }
                if (tupla.C1 == "Fracao")
                {
                    CmFracao.Text = tupla.C2;
                    CmFracaoInicial.Text = tupla.C2;
                }
                // Expense labels and values, margin and markup have no Inicial counterpart, so
                // only the main fields change.
                if (tupla.C1 == "Despesa1Texto") CmDespesa1Texto.Text = tupla.C2;
                if (tupla.C1 == "Despesa1") CmDespesa1.Text = tupla.C2;
                if (tupla.C1 == "Despesa2Texto") CmDespesa2Texto.Text = tupla.C2;
                if (tupla.C1 == "Despesa2") CmDespesa2.Text = tupla.C2;
                if (tupla.C1 == "Despesa3Texto") CmDespesa3Texto.Text = tupla.C2;
                if (tupla.C1 == "Despesa3") CmDespesa3.Text = tupla.C2;
                if (tupla.C1 == "Despesa4Texto") CmDespesa4Texto.Text = tupla.C2;
                if (tupla.C1 == "Despesa4") CmDespesa4.Text = tupla.C2;
                if (tupla.C1 == "Despesa5Texto") CmDespesa5Texto.Text = tupla.C2;
                if (tupla.C1 == "Despesa5") CmDespesa5.Text = tupla.C2;
                if (tupla.C1 == "Despesa6Texto") CmDespesa6Texto.Text = tupla.C2;
                if (tupla.C1 == "Despesa6") CmDespesa6.Text = tupla.C2;
                if (tupla.C1 == "Despesa7Texto") CmDespesa7Texto.Text = tupla.C2;
                if (tupla.C1 == "Despesa7") CmDespesa7.Text = tupla.C2;
                if (tupla.C1 == "Despesa8Texto") CmDespesa8Texto.Text = tupla.C2;
                if (tupla.C1 == "Despesa8") CmDespesa8.Text = tupla.C2;
                if (tupla.C1 == "Despesa9Texto") CmDespesa9Texto.Text = tupla.C2;
                if (tupla.C1 == "Despesa9") CmDespesa9.Text = tupla.C2;
                if (tupla.C1 == "Margem") CmMargem.Text = tupla.C2;
                if (tupla.C1 == "Markup") CmMarkup.Text = tupla.C2;
                // The CST keys map onto the PIS/COFINS entry and exit fields and their Inicial
                // copies.
                if (tupla.C1 == "CSTEntrada")
                {
                    CmCSTPISCOFINSEntrada.Text = tupla.C2;
                    CmCSTEntradaInicial.Text = tupla.C2;
                }
                if (tupla.C1 == "CSTSaida")
                {
                    CmCSTPISCOFINSSaida.Text = tupla.C2;
                    CmCSTSaidaInicial.Text = tupla.C2;
                }
            }

            // Montagem runs only after the defaults and remembered values are in place.
            Montagem();

            // The same alternating row color style is applied to the statement, similar-products
            // and price-table grids.
            UtilTortaVio.AlternaCorLinhasGrid(this.GridExtrato);

            UtilTortaVio.AlternaCorLinhasGrid(this.GridSimilares);

            UtilTortaVio.AlternaCorLinhasGrid(this.GridTabelasPrecos);

            // With an empty _codigoProduto, the form keeps the defaults and remembered values set
            // above.
            if (_codigoProduto != "") CarregaProduto(_codigoProduto);
        }
        /// <summary>
        /// Any error shown on the code field is cleared first. A code made only of spaces moves
        /// focus to CmSair without loading. Any other code is passed, untrimmed, to CarregaProduto.
        /// </summary>
        private void CmCodigo_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCodigo, "");

            if (CmCodigo.Text.Trim() == "")
            {
                CmSair.Focus();
            }
            else
            {
                CarregaProduto(CmCodigo.Text);

                // The image-edit flag is reset after the load, so any value CarregaProduto gave it
                // is overwritten with false for the newly shown product.
                editouImagem = false;
            }
        }
    }
}
