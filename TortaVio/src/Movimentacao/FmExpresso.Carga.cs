/*
 * Sets up the express sales form. It binds every lookup combo from the data layer and restores the
 * user's saved defaults. It then resolves customer, salesperson and branch into the shared `nota`
 * and `pedido` objects and gates the form on permissions and on the day's date lock. The key
 * handler and the small click handlers send function keys and buttons to the closing routines and
 * to Limpeza, and the pedido and quote buttons set tipoFechamento before calling FecharPedido.
 * fm_Load also fills `dentro` and `vendedorFixo`, which are fields of the class.
 */
using System;
using System.Windows.Forms;
using Spire.Barcode;

using Persistencia.Cadastro;
using Persistencia.Financeiro;
using Persistencia.Comercial;
using Persistencia.Configuracao;
using MemoriaDAL = Persistencia.Cadastro.MemoriaDAL;

using Modelo.Cadastro;

using NFe.Classes;

using Syncfusion.WinForms.DataGrid;

using Modelo._Util;

namespace TortaVio.Movimentacao
{
    public partial class FmExpresso : Form
    {
        #region Procedimentos

        /// <summary>
        /// Every combo gets its data source before the saved defaults are applied further down,
        /// because SelectedValue only matches items that are already bound.
        /// </summary>
        private void fm_Load(object sender, EventArgs e)
        {
            CmFilial.DataSource = Persistencia.Cadastro.FilialDAL.GetCombo().Tables[0];
            CmFilial.DisplayMember = "Nome"; CmFilial.ValueMember = "Codigo";

            CbVendedores.DataSource = Persistencia.Cadastro.VendedorDAL.GetComboAtivos().Tables[0];
            CbVendedores.DisplayMember = "Nome"; CbVendedores.ValueMember = "Codigo";

            // The initial combo is bound to the table from its own call. Two combos bound to one
            // table object would share a selection through the form's BindingContext.
            CbVendedoresInicial.DataSource = Persistencia.Cadastro.VendedorDAL.GetComboAtivos().Tables[0];
            CbVendedoresInicial.DisplayMember = "Nome"; CbVendedoresInicial.ValueMember = "Codigo";

            CmOperacao.DataSource = Persistencia.Cadastro.OperacaoDAL.GetCombo("SAI").Tables[0];
            CmOperacao.DisplayMember = "Nome"; CmOperacao.ValueMember = "Codigo";

            CbFormaEntrega.DataSource = FormaEntregaDAL.GetCombo().Tables[0];
            CbFormaEntrega.DisplayMember = "Nome"; CbFormaEntrega.ValueMember = "Codigo";

            CbFormaEntregaInicial.DataSource = FormaEntregaDAL.GetCombo().Tables[0];
            CbFormaEntregaInicial.DisplayMember = "Nome"; CbFormaEntregaInicial.ValueMember = "Codigo";

            TbEntregaEstado.DataSource = Persistencia.Cadastro.EstadoDAL.GetCombo().Tables[0];
            TbEntregaEstado.DisplayMember = "Nome"; TbEntregaEstado.ValueMember = "Codigo";

            CmNatureza.DataSource = Persistencia.Cadastro.NaturezaDAL.GetCombo().Tables[0];
            CmNatureza.DisplayMember = "Nome"; CmNatureza.ValueMember = "Codigo";

            CmCCustos.DataSource = Persistencia.Cadastro.CCustoDAL.GetArmazenadores("").Tables[0];
            CmCCustos.DisplayMember = "Nome"; CmCCustos.ValueMember = "Codigo";

            CmSerieNFe.DataSource = Persistencia.Cadastro.SerieNotaDAL.GetCombo().Tables[0];
            CmSerieNFe.DisplayMember = "Nome"; CmSerieNFe.ValueMember = "Codigo";

            CmSerieNFCe.DataSource = Persistencia.Cadastro.SerieNotaDAL.GetCombo().Tables[0];
            CmSerieNFCe.DisplayMember = "Nome"; CmSerieNFCe.ValueMember = "Codigo";

            CmSerieNFSe.DataSource = Persistencia.Cadastro.SerieNotaDAL.GetCombo().Tables[0];
            CmSerieNFSe.DisplayMember = "Nome"; CmSerieNFSe.ValueMember = "Codigo";

            CmTransportadora.DataSource = Persistencia.Cadastro.TransportadoraDAL.GetCombo().Tables[0];
            CmTransportadora.DisplayMember = "Nome"; CmTransportadora.ValueMember = "Codigo";

            // The type combo starts on the order's current type and is locked for any type other
            // than "N", so only that type can be changed here.
            CmTipoItem.DataSource = Modelo.Cadastro.Pedido.Tipos;
            CmTipoItem.DisplayMember = "Nome"; CmTipoItem.ValueMember = "Valor";
            CmTipoItem.SelectedValue = pedido.TipoPedido;
            if (pedido.TipoPedido != "N")
                CmTipoItem.Enabled = false;

            CbCaixaInicial.DataSource = Persistencia.Financeiro.CaixaDAL.GetCombo().Tables[0];
            CbCaixaInicial.DisplayMember = "Nome"; CbCaixaInicial.ValueMember = "Codigo";

            CbCaixaPIX.DataSource = Persistencia.Financeiro.CaixaDAL.GetCombo().Tables[0];
            CbCaixaPIX.DisplayMember = "Nome"; CbCaixaPIX.ValueMember = "Codigo";

            CbCaixaCartao.DataSource = Persistencia.Financeiro.CaixaDAL.GetCombo().Tables[0];
            CbCaixaCartao.DisplayMember = "Nome"; CbCaixaCartao.ValueMember = "Codigo";

            CbRota.DataSource = Persistencia.Comercial.RotaDAL.GetCombo().Tables[0];
            CbRota.DisplayMember = "Nome"; CbRota.ValueMember = "Codigo";

            // The order id starts at 0, which is the only id the F6 and F7 keys accept for a new
            // order.
            TbPedido.Text = 0.ToString();
            DtEntrega.Value = DateTime.Now.Date;
            CmEmitirNota.Checked = false;
            CmEmitirBoleto.Checked = false;

            CbCCT.DataSource = Persistencia.Cadastro.CCTDAL.GetCombo().Tables[0];
            CbCCT.DisplayMember = "Nome"; CbCCT.ValueMember = "Id";

            // `s` keeps the saved Negociacao value, because the condition combos are rebound at
            // the end of the load and the rebinding would drop a selection made inside the loop.
            string s = "", parametro = "";
            Memoria mem = new Memoria();
            mem.Funcionalidade = this.Name;
            mem.CodUsuario = Modelo.Cadastro.Comum.CodUsuario;
            // Ler fills mem.Memorias with key/value Tupla pairs (C1 key, C2 value). `parametro` is
            // appended to or overwritten by later reads, and only its values after the salesperson
            // and branch reads are tested.
            parametro = MemoriaDAL.Ler(mem);

            // Each saved pair is matched against every key, so unknown keys are ignored and a
            // repeated key leaves its last value. Flags are true only when the trimmed,
            // upper-cased value is "S", so "s " counts as true and anything else as false.
            foreach (Tupla t in mem.Memorias)
            {
                if (t.C1 == "Filial") CmFilial.SelectedValue = t.C2.Trim();
                // The saved customer goes into both the initial box and TbCliente, and TbCliente
                // supplies the code for the customer read below.
                if (t.C1 == "Clifor") { CmClienteInicial.Text = t.C2.Trim(); TbCliente.Text = t.C2.Trim(); }
                if (t.C1 == "Vendedor") { CbVendedores.SelectedValue = t.C2.Trim(); CbVendedoresInicial.SelectedValue = t.C2.Trim(); }
                if (t.C1 == "Operacao") CmOperacao.SelectedValue = t.C2.Trim();
                if (t.C1 == "Natureza") CmNatureza.SelectedValue = t.C2.Trim();
                if (t.C1 == "CCusto") CmCCustos.SelectedValue = t.C2.Trim();
                if (t.C1 == "SerieNFe") CmSerieNFe.SelectedValue = t.C2.Trim();
                if (t.C1 == "SerieNFCe") CmSerieNFCe.SelectedValue = t.C2.Trim();
                if (t.C1 == "SerieNFSe") CmSerieNFSe.SelectedValue = t.C2.Trim();
                if (t.C1 == "Transportadora") CmTransportadora.SelectedValue = t.C2.Trim();
                if (t.C1 == "Negociacao") { CbCondicao.SelectedValue = t.C2.Trim(); CmCondicaoInicial.SelectedValue = t.C2.Trim(); s = t.C2.Trim(); }
                if (t.C1 == "Caixa") CbCaixaInicial.SelectedValue = t.C2.Trim();
                if (t.C1 == "CaixaPIX") CbCaixaPIX.SelectedValue = t.C2.Trim();
                if (t.C1 == "CaixaCartao") CbCaixaCartao.SelectedValue = t.C2.Trim();
                if (t.C1 == "FormaEntrega") { CbFormaEntrega.SelectedValue = t.C2.Trim(); CbFormaEntregaInicial.SelectedValue = t.C2.Trim(); }
                if (t.C1 == "EmitirNota") { CmEmitirNota.Checked = t.C2.Trim().ToUpper() == "S"; }
                if (t.C1 == "EmitirPedido") { CmEmitirPedido.Checked = t.C2.Trim().ToUpper() == "S"; }
                if (t.C1 == "EmitirBoleto") { CmEmitirBoleto.Checked = t.C2.Trim().ToUpper() == "S"; }
                if (t.C1 == "TabularPreco")
                {
                    // The price field loses its tab stop first and gets it back only for "S". If
                    // the key is absent, the designer's TabStop setting stays.
                    CmPreco.TabStop = false;
                    if (t.C2.Trim().ToUpper() == "S") { CkTabularPreco.Checked = true; CmPreco.TabStop = true; }
                }
                if (t.C1 == "Similar") CkMostrarSimilares.Checked = t.C2.Trim().ToUpper() == "S";
                if (t.C1 == "Fechamento") CkFechamento.Checked = t.C2.Trim().ToUpper() == "S";
                if (t.C1 == "SomarBackOrder") CkSomarBackOrder.Checked = t.C2.Trim().ToUpper() == "S";
                if (t.C1 == "SomarOrcamento") CkSomarOrcamento.Checked = t.C2.Trim().ToUpper() == "S";
            }

            // The customer is read by the code in TbCliente, and the result is wrapped in separate
            // Agente objects for the note and the order.
            CliFor ag = new CliFor();
            ag.Codigo = TbCliente.Text;
            parametro += CliforDAL.Ler(ag);
            nota.Agente = new Modelo.Cadastro.Agente(ag);
            pedido.Agente = new Modelo.Cadastro.Agente(ag);
            CmDados.Text = nota.Agente.Codigo.Trim() + " " + nota.Agente.Nome;
            CmClienteInicialNome.Text = ag.Nome.Trim() + " " + ag.CNPJ;
            TbCliente.Text = CmClienteInicial.Text.Trim();

            UsuarioVendedor uv = new UsuarioVendedor();
            uv.CodUsuario = Modelo.Cadastro.Comum.CodUsuario;
            // An empty result is taken as a linked salesperson. vendedorFixo records the code, and
            // both salesperson combos are rebound to a single entry (that code with the user's
            // name), so no other salesperson can be chosen.
            parametro = UsuarioVendedorDAL.Ler(uv);
            if (parametro == "")
            {
                vendedorFixo = uv.CodVendedor;
                CbVendedores.SelectedValue = uv.CodVendedor;
                CbVendedoresInicial.SelectedValue = uv.CodVendedor;
                Tupla[] tuplaArray = { new Tupla(uv.CodVendedor, Modelo.Cadastro.Comum.UsuarioNome) };
                // Both combos share this one-element array, so they move together and always show
                // the fixed salesperson.
                CbVendedores.DataSource = tuplaArray;
                CbVendedores.ValueMember = "C1"; CbVendedores.DisplayMember = "C2";
                CbVendedoresInicial.DataSource = tuplaArray;
                CbVendedoresInicial.ValueMember = "C1"; CbVendedoresInicial.DisplayMember = "C2";
            }

            Modelo.Cadastro.Vendedor vz = new Modelo.Cadastro.Vendedor();
            // The salesperson is read from whatever the combo now shows, or "" if nothing is
            // selected. The same Vendedor instance is given to both nota and pedido, so the code
            // written into pedido.Vendedor further down also changes nota.Vendedor.
            vz.Codigo = CbVendedores.SelectedValue?.ToString() ?? "";
            parametro += Persistencia.Cadastro.VendedorDAL.Ler(vz);
            nota.Vendedor = pedido.Vendedor = vz;

            Filial fl = new Filial();
            // Old error marks are cleared before revalidating. An invalid branch marks both the
            // branch combo and the tab. A valid branch is checked again by ConsistirFilial, and
            // that message is shown on the customer box.
            CmErro.SetError(CmFilial, ""); CmErro.SetError(CmOperacao, ""); CmErro.SetError(CmTab, "");
            fl.Codigo = CmFilial.SelectedValue?.ToString() ?? "";
            parametro = FilialDAL.Ler(fl);
            if (parametro != "")
            { CmErro.SetError(CmFilial, "Filial Inválida."); CmErro.SetError(CmTab, "Filial Inválida."); }
            else
            {
                parametro = Persistencia.Cadastro.MVDAL.ConsistirFilial(fl.Codigo);
                if (parametro != "") CmErro.SetError(TbCliente, parametro);
            }
            // The form colour resets to the default and is then tinted by the branch's Cor code.
            // Any code other than the four listed keeps the default.
            BackColor = DefaultBackColor;
            if (fl.Cor == "AZ") BackColor = System.Drawing.Color.LightBlue;
            else if (fl.Cor == "AM") BackColor = System.Drawing.Color.LightYellow;
            else if (fl.Cor == "CH") BackColor = System.Drawing.Color.Chocolate;
            else if (fl.Cor == "LA") BackColor = System.Drawing.Color.Orange;
            // Note and order share this one Filial instance.
            nota.Filial = pedido.Filial = fl;

            // `dentro` is "S" when the customer's state equals the branch's state and "N"
            // otherwise; for example, a customer in another state gives "N". CargaCFOP receives
            // that flag.
            dentro = "S";
            if (ag.Estado != nota.Filial.Estado) dentro = "N";
            CargaCFOP(dentro);

            // Operation, salesperson and nature are copied from the combos into the order, keeping
            // the existing id when a combo has no selection. This must happen before Integrar,
            // which builds the credit-condition list from the order.
            pedido.Operacao.Id = CmOperacao.SelectedValue?.ToString() ?? pedido.Operacao.Id;
            pedido.Vendedor.Codigo = CbVendedores.SelectedValue?.ToString() ?? pedido.Vendedor.Codigo;
            pedido.Natureza.Id = CmNatureza.SelectedValue?.ToString() ?? pedido.Natureza.Id;
            CmCondicaoInicial.DataSource = Persistencia.Configuracao.RegraCreditoDAL.Integrar(pedido).Tables[0];
            CmCondicaoInicial.DisplayMember = "Nome"; CmCondicaoInicial.ValueMember = "Codigo";
            // Integrar is called a second time so each condition combo gets its own table.
            CbCondicao.DataSource = Persistencia.Configuracao.RegraCreditoDAL.Integrar(pedido).Tables[0];
            CbCondicao.DisplayMember = "Nome"; CbCondicao.ValueMember = "Codigo";
            // The saved negotiation is applied only now that the rebound combos contain their
            // items.
            if (s != "") { CbCondicao.SelectedValue = s; CmCondicaoInicial.SelectedValue = s; }

            // Fills `permissao` for the outgoing-movement screen. If that screen is blocked, the
            // note, coupon and service closings are disabled, and note and boleto emission are
            // unchecked and disabled. Pedido closing stays available.
            MenuItemDAL.GetPermissao("FmMVSaida", permissao);
            if (PermissaoDAL.Bloqueado(permissao))
            { CmFecharNota.Enabled = false; CmFecharCupom.Enabled = false; CmFecharServico.Enabled = false; CmEmitirNota.Checked = false; CmEmitirNota.Enabled = false; CmEmitirBoleto.Checked = false; CmEmitirBoleto.Enabled = false; }

            // The same `permissao` object is refilled for this form. If the form is blocked it
            // closes. Otherwise the variations and layout are prepared, the grids get alternating
            // row colours and the item grid is bound.
            MenuItemDAL.GetPermissao(this.Name, permissao);
            if (PermissaoDAL.Bloqueado(permissao)) this.Close();
            else
            {
                LerVariacao(); Montagem();
                TortaVio._Util.UtilTortaVio.AlternaCorLinhasGrid(GridItens); TortaVio._Util.UtilTortaVio.AlternaCorLinhasGrid(GridFinanceiro);
                TortaVio._Util.UtilTortaVio.AlternaCorLinhasGrid(GridPedidos); TortaVio._Util.UtilTortaVio.AlternaCorLinhasGrid(GridEstoqueFilial);
                TortaVio._Util.UtilTortaVio.AlternaCorLinhasGrid(GridEstoqueCCusto); TortaVio._Util.UtilTortaVio.AlternaCorLinhasGrid(GridSimilares);
                TortaVio._Util.UtilTortaVio.AlternaCorLinhasGrid(GridUltimasVendas); TortaVio._Util.UtilTortaVio.AlternaCorLinhasGrid(GrKit);
                GridItens.DataSource = GetItens();
                // If today is not released for the current user, a warning is shown and the form
                // closes.
                if (!EmpresaDAL.VerLiberacaoData(DateTime.Now.Date, Modelo.Cadastro.Comum.CodUsuario))
                { MessageBox.Show(this.Name + " - Erro - A data de hoje está bloqueada.", "Erro", MessageBoxButtons.OK, MessageBoxIcon.Warning); this.Close(); }
            }
        }

        /// <summary>
        /// Each key is tested by its own `if`. F4 cycles the tabs and wraps from the last to the
        /// first; for example, with five tabs, index 4 goes to 0.
        /// </summary>
        private void fm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3) { CmTab.SelectedTab = TabAbaGerente; CmOperador.Focus(); }
            if (e.KeyCode == Keys.F4) { if (CmTab.SelectedIndex == (CmTab.TabCount - 1)) CmTab.SelectedIndex = 0; else CmTab.SelectedIndex++; }
            if (e.KeyCode == Keys.F5) Limpeza();
            if (e.KeyCode == Keys.F6)
            {
                // ConsistirNum returns a non-empty message when the text is not a number from 0 to
                // 9999999. Parse runs only after that check passes, so it cannot fail on bad text.
                if (Util.ConsistirNum(TbPedido.Text, 0, 0, 9999999) != "")
                { MessageBox.Show(this.Name + " - Id de pedido inválido ", "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error); BtSair.Focus(); return; }
                // Any non-zero id is refused, so the keyboard closings can only create new orders.
                if (System.Int32.Parse(TbPedido.Text) != 0)
                { MessageBox.Show(this.Name + " - Para cadastrar um novo pedido use zero no Id. ", "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error); BtSair.Focus(); return; }
                // F6 does not set tipoFechamento, so FecharPedido uses whatever value that field
                // already holds, unlike the pedido button.
                FecharPedido(); BtSair.Focus();
            }
            // The same check as F6, then the quote closing of the F7 Orçamento button.
            if (e.KeyCode == Keys.F7) { if (Util.ConsistirNum(TbPedido.Text, 0, 0, 9999999) != "") { MessageBox.Show(this.Name + " - Id de pedido inválido ", "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error); BtSair.Focus(); return; } if (System.Int32.Parse(TbPedido.Text) != 0) { MessageBox.Show(this.Name + " - Para cadastrar um novo pedido use zero no Id. ", "Erro.", MessageBoxButtons.OK, MessageBoxIcon.Error); BtSair.Focus(); return; } BtFecharOrcamento_Click(sender, e); BtSair.Focus(); }
            // F8 and F9 close a service or a note and then move focus to the exit button. F10
            // closes a coupon without moving focus, and F12 closes the form.
            if (e.KeyCode == Keys.F8) { FecharServico(); BtSair.Focus(); }
            if (e.KeyCode == Keys.F9) { FecharNota(); BtSair.Focus(); }
            if (e.KeyCode == Keys.F10) FecharCupom();
            if (e.KeyCode == Keys.F12) Close();
        }

        /// <summary>
        /// The button versions of F3 and F4.
        /// </summary>
        private void CmGerente_Click(object sender, EventArgs e) { CmTab.SelectedTab = TabAbaGerente; CmOperador.Focus(); }
        private void CmPaginar_Click(object sender, EventArgs e) { if (CmTab.SelectedIndex == (CmTab.TabCount - 1)) CmTab.SelectedIndex = 0; else CmTab.SelectedIndex++; }
        private void CmFecharServico_Click(object sender, EventArgs e) { FecharServico(); TbPedido.Focus(); }
        private void CmLimpar_Click(object sender, EventArgs e) { Limpeza(); }
        /// <summary>
        /// Sets closing type "P" before closing the order.
        /// </summary>
        private void CmFecharPedido_Click(object sender, EventArgs e) { tipoFechamento = "P"; FecharPedido(); }
        /// <summary>
        /// Every item of the order is marked with Tipo "C" and the closing type is set to "C"
        /// before FecharPedido runs.
        /// </summary>
        private void BtFecharOrcamento_Click(object sender, EventArgs e) { foreach (var p in pedido.Itens) p.Tipo = "C"; tipoFechamento = "C"; FecharPedido(); }
        private void CmFecharNota_Click(object sender, EventArgs e) { FecharNota(); }
        private void CmFecharCupom_Click(object sender, EventArgs e) { FecharCupom(); }
        #endregion
    }
}
