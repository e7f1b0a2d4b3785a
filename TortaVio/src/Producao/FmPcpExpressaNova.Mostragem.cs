using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Modelo.Cadastro;
using Modelo.Producao;
using Syncfusion.WinForms.DataGrid;

namespace TortaVio.Producao
{
    // Members the screen's other pieces and its InitializeComponent call and no file held (as in FmPcpExpressa).
    public partial class FmPcpExpressaNova : Form
    {
        /// <summary>
        /// Defines the columns of the materials, returns and operator grids once (the grids do not
        /// generate columns). The footer of GridInsumos maps onto Produto.Codigo, CustoPrevisto and Peso.
        /// </summary>
        private void MontaTabelas()
        {
            foreach (SfDataGrid grid in new[] { GridInsumos, GridRetornos })
            {
                grid.Columns.Clear();
                grid.Columns.Add(new GridTextColumn() { MappingName = "Produto.Codigo", HeaderText = "Produto", Width = 110, AllowEditing = false });
                grid.Columns.Add(new GridTextColumn() { MappingName = "Produto.Nome", HeaderText = "Nome", Width = 300, AllowEditing = false });
                grid.Columns.Add(new GridTextColumn() { MappingName = "Produto.Unidade", HeaderText = "Un", Width = 50, AllowEditing = false });
                grid.Columns.Add(new GridNumericColumn() { MappingName = "QuantidadeConsumidaPrevista", HeaderText = "Quantidade", Width = 100, AllowEditing = false, Format = "N4" });
                grid.Columns.Add(new GridNumericColumn() { MappingName = "CustoPrevisto", HeaderText = "Custo", Width = 100, AllowEditing = false, Format = "N2" });
                grid.Columns.Add(new GridNumericColumn() { MappingName = "Peso", HeaderText = "Peso", Width = 90, AllowEditing = false, Format = "N2" });
                grid.Columns.Add(new GridTextColumn() { MappingName = "Texto", HeaderText = "Texto", Width = 250, AllowEditing = false });
            }
            GridVinculos.Columns.Clear();
            GridVinculos.Columns.Add(new GridTextColumn() { MappingName = "Id", HeaderText = "Operador", Width = 100, AllowEditing = false });
            GridVinculos.Columns.Add(new GridTextColumn() { MappingName = "Nome", HeaderText = "Nome", Width = 300, AllowEditing = false });
            GridVinculos.Columns.Add(new GridTextColumn() { MappingName = "Funcao", HeaderText = "Função", Width = 200, AllowEditing = false });
        }

        /// <summary>
        /// Rebinds the three grids to the current lists (null first, so the same list shows again).
        /// </summary>
        private void Mostragem()
        {
            GridInsumos.DataSource = null;
            GridInsumos.DataSource = insumos;
            GridRetornos.DataSource = null;
            GridRetornos.DataSource = retornos;
            GridVinculos.DataSource = null;
            GridVinculos.DataSource = operadores;
        }

        /// <summary>
        /// Lists the order's images (id and name) and shows the first one.
        /// </summary>
        private void MostraImagens(Pedido pedido)
        {
            CmImagens.Rows.Clear();
            CmImagem.Image = null;
            if (CmImagens.Columns.Count == 0)
            {
                CmImagens.Columns.Add("ImagemId", "Id");
                CmImagens.Columns.Add("ImagemNome", "Nome");
            }
            if (pedido.Imagens == null) return;
            foreach (PedidoImagem pi in pedido.Imagens.OrderBy(i => i.Ordem))
            {
                CmImagens.Rows.Add(pi.Imagem.Id.ToString(), pi.Imagem.Nome.Trim());
            }
            if (pedido.Imagens.Count > 0)
            {
                Modelo.Configuracao.Imagem imagem = new Modelo.Configuracao.Imagem();
                imagem.Id = pedido.Imagens.OrderBy(i => i.Ordem).First().Imagem.Id;
                if (Persistencia.Cofiguracao.ImagemDAL.Ler(imagem) == "")
                    _Util.UtilTortaVio.CarregaImagemPictureBox(CmImagem, imagem.RenderizaMiniatura(200, 150), null, PictureBoxSizeMode.StretchImage);
            }
        }

        /// <summary>
        /// Reloads the order's notes into the list: date, position and text.
        /// </summary>
        private void MostrarAnotacoes(Pedido pedido)
        {
            LvAnotacoes.Items.Clear();
            if (LvAnotacoes.Columns.Count == 0)
            {
                LvAnotacoes.Columns.Add("Data", 90);
                LvAnotacoes.Columns.Add("Posição", 200);
                LvAnotacoes.Columns.Add("Observação", 800);
            }
            Persistencia.Cadastro.PedidoDAL.AgregarApontamentos(pedido);
            foreach (PedidoApontamento ap in pedido.Apontamentos)
            {
                LvAnotacoes.Items.Add(new ListViewItem(new string[] { ap.Data.ToString("dd/MM/yyyy"), ap.PosicaoNome, ap.Observacao }));
            }
        }

        /// <summary>
        /// True when the typed item number is a number that one of the order's lines holds.
        /// </summary>
        private static bool ExisteNroItem(Pedido pedido, string item)
        {
            if (!int.TryParse(item, out int nro)) return false;
            return pedido.Itens != null && pedido.Itens.Any(i => i.Item == nro);
        }

        private void TbOperadorVinculado_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) BtVincular.Focus();
        }

        /// <summary>
        /// Shows the name of the typed operator, or marks the code as unknown.
        /// </summary>
        private void TbOperadorVinculado_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(TbOperadorVinculado, "");
            LbOperadorVinculado.Text = "";
            if (TbOperadorVinculado.Text.Trim() == "") return;
            PcpOperador operador = new PcpOperador() { Id = TbOperadorVinculado.Text.Trim() };
            if (Persistencia.Producao.PcpOperadorDAL.Ler(operador) != "" || !operador.Existe)
                CmErro.SetError(TbOperadorVinculado, "Operador inválido.");
            else
                LbOperadorVinculado.Text = operador.Nome;
        }

        /// <summary>
        /// Adds the typed operator to the ones that produced the run (CmGravacao links each one to
        /// the entry note); an operator already listed is not added twice.
        /// </summary>
        private void BtVincular_Click(object sender, EventArgs e)
        {
            CmErro.SetError(TbOperadorVinculado, "");
            PcpOperador operador = new PcpOperador() { Id = TbOperadorVinculado.Text.Trim() };
            if (operador.Id == "" || Persistencia.Producao.PcpOperadorDAL.Ler(operador) != "" || !operador.Existe)
            {
                CmErro.SetError(TbOperadorVinculado, "Operador inválido.");
                return;
            }
            if (!operadores.Any(o => o.Id.Trim() == operador.Id))
                operadores.Add(operador);
            TbOperadorVinculado.Text = "";
            LbOperadorVinculado.Text = "";
            Mostragem();
            TbOperadorVinculado.Focus();
        }

        /// <summary>
        /// Saves the Memoria tab's choices for this user and screen under the keys fm_Load reads.
        /// </summary>
        private void BtGravarMemoria_Click(object sender, EventArgs e)
        {
            Memoria memoria = new Memoria(Comum.CodUsuario, Name);
            memoria.Memorias.Add(new Tupla { C1 = "NaturezaBaixa", C2 = CmNaturezaBaixa.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "NaturezaEntrada", C2 = CmNaturezaEntrada.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "OperacaoBaixa", C2 = CmOperacaoBaixa.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "OperacaoEntrada", C2 = CmOperacaoEntrada.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "CCustoBaixa", C2 = CmCCustoBaixa.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "CCustoEntrada", C2 = CmCCustoEntrada.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "CFOPBaixa", C2 = CmCFOPBaixa.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "CFOPEntrada", C2 = CmCFOPEntrada.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "Filial", C2 = CbFilial.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "SerieBaixa", C2 = CmSerieBaixa.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "SerieEntrada", C2 = CmSerieEntrada.SelectedValue?.ToString() ?? "" });
            memoria.Memorias.Add(new Tupla { C1 = "Reserva", C2 = TbReservaMemoria.Text.Trim() });
            string origem = CmOrigemFichaTecnica.Checked ? "E" : CmOrigemComposicao.Checked ? "C" : CmOrigemOS.Checked ? "OS" : "M";
            memoria.Memorias.Add(new Tupla { C1 = "Origem", C2 = origem });
            string erro = Persistencia.Cadastro.MemoriaDAL.Gravar(memoria);
            if (erro != "")
                MessageBox.Show(Name + " - Falha na gravação da memória.\n" + erro, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
