using Modelo.Cadastro;
using Modelo.Comercial;
using System;
using System.Data;
using System.Windows.Forms;

namespace TortaVio.Comercial
{
    public partial class FmContratos : Form
    {
        Permissao permissao = new Modelo.Cadastro.Permissao();
        DataSet ds = new DataSet();

        int codigoInicial = 0;
        Modelo.Comercial.Contrato contrato = new Modelo.Comercial.Contrato();

        public FmContratos()
        {
            InitializeComponent();
        }

        public FmContratos(string codigo)
        {
            InitializeComponent();
            CmErro.SetError(TbId, "");
            // ConsistirNum returns an empty string when the text is valid, so any other result
            // means the code is rejected; null is treated as empty text. When it is rejected,
            // codigoInicial stays 0 and focus moves to Sair so that leaving the Id field does not
            // validate it again.
            if (Modelo._Util.Util.ConsistirNum(codigo ?? "", 0) != "")
            {
                CmErro.SetError(TbId, "Id de contrato inválido.");
                CmSair.Focus();
            }
            else
                this.codigoInicial = int.Parse(codigo);
        }

        public FmContratos(int numero)
        {
            InitializeComponent();
            this.codigoInicial = numero;
        }

        public FmContratos(object numero)
        {
            InitializeComponent();
            this.codigoInicial = System.Convert.ToInt32(numero);
        }

        private void fm_Load(object sender, EventArgs e)
        {
            // This copies the start code into the field but does not load the record. Loading only
            // happens when TbId loses focus, which is what runs CmId_Leave.
            TbId.Text = codigoInicial.ToString();
            CmFuncoes.Items.Insert(0, "+ Funções");
            CmFuncoes.Items.Insert(1, "Faturamento");
            CmFuncoes.Items.Insert(2, "Notas de Terceiros");
            CmFuncoes.Items.Insert(3, "Tipos");
            CmFuncoes.SelectedItem = "+ Funções";
            // The permission has to be read before any combo is filled. A blocked user gets the
            // form closed at once, and the return keeps the rest of Load from running on a closing
            // form.
            Persistencia.Configuracao.MenuItemDAL.GetPermissao(this.Name, permissao);
            if ((Persistencia.Cadastro.PermissaoDAL.Bloqueado(permissao)) == true)
            {
                this.Close();
                return;
            }
            CmTipo.DataSource = Persistencia.Comercial.ContratoTipoDAL.GetCombo().Tables[0];
            CmTipo.DisplayMember = "Nome";
            CmTipo.ValueMember = "Codigo";
            // Setting SelectedIndex to 0 needs the bound table to have at least one row. An empty
            // table throws here and Load stops.
            CmTipo.SelectedIndex = 0;
            CmNatureza.DataSource = Persistencia.Cadastro.NaturezaDAL.GetCombo().Tables[0];
            CmNatureza.DisplayMember = "Nome";
            CmNatureza.ValueMember = "Codigo";
            CmNatureza.SelectedIndex = 0;
            CmStatus.DataSource = Modelo.Comercial.Contrato.Statuss;
            CmStatus.ValueMember = "C1";
            CmStatus.DisplayMember = "C2";
            CmStatus.SelectedIndex = 0;
            CmCCusto.DataSource = Persistencia.Cadastro.CCustoDAL.GetCombo().Tables[0];
            CmCCusto.DisplayMember = "Nome";
            CmCCusto.ValueMember = "Codigo";
            CmCCusto.SelectedIndex = 0;

            // The status combos for items and amendments are bound here but stay hidden and
            // disabled in the designer. They are only set by code, as in CmItem_Leave.
            CmStatusItem.DataSource = Modelo.Comercial.ContratoItem.Statuss;
            CmStatusItem.ValueMember = "C1";
            CmStatusItem.DisplayMember = "C2";

            CmStatusAditivo.DataSource = Modelo.Comercial.ContratoAditivo.Statuss;
            CmStatusAditivo.ValueMember = "C1";
            CmStatusAditivo.DisplayMember = "C2";

            CmCPG.DataSource = Persistencia.Cadastro.CPGDAL.GetCombo().Tables[0];
            CmCPG.DisplayMember = "Nome";
            CmCPG.ValueMember = "Codigo";

            CmVendedores.DataSource = Persistencia.Cadastro.VendedorDAL.GetCombo().Tables[0];
            CmVendedores.DisplayMember = "Nome";
            CmVendedores.ValueMember = "Codigo";

            // Only CFOP codes for the "SAI"/"S" filter are listed, so a rule that yields a code
            // outside this list leaves the combo unselected.
            CmCFOP.DataSource = Persistencia.Cadastro.CFOPDAL.GetCombo("SAI", "S").Tables[0];
            CmCFOP.DisplayMember = "Nome";
            CmCFOP.ValueMember = "Codigo";

            CmCCustoItem.DataSource = Persistencia.Cadastro.CCustoDAL.GetCombo().Tables[0];
            CmCCustoItem.DisplayMember = "Nome";
            CmCCustoItem.ValueMember = "Codigo";

            CmNumeroComplemento.Text = "";
            CmDataContrato.Value = DateTime.Now.Date;
            CmDataVigenciaInicial.Value = DateTime.Now.Date;
            CmDataVigenciaFinal.Value = DateTime.Now.Date;
            CmValorContrato.Text = 0.ToString();
            CmValorImplantacao.Text = 0.ToString();
            CmNumParcelas.Text = 0.ToString();
            CmValorParcela.Text = 0.ToString();
            CmDataCancelamento.Value = DateTime.Now.Date;
            CmObjeto.Text = "";

            Memoria memoria = new Memoria();
            memoria.Funcionalidade = this.Name;
            memoria.CodUsuario = Comum.CodUsuario;
            string retorno = Persistencia.Cadastro.MemoriaDAL.Ler(memoria);
            // Values the user kept for this form are restored over the defaults set above. This
            // must stay after the DataSource assignments, because SelectedValue only matches once
            // the combos are bound. A saved code that is no longer in the list does not select a
            // matching row.
            foreach (Tupla item in memoria.Memorias)
            {
                if (item.C1 == "CCusto") { CmCCusto.SelectedValue = item.C2; }
                if (item.C1 == "Cliente") { CmCliente.Text = item.C2; }
                if (item.C1 == "Tipo") { CmTipo.SelectedValue = item.C2; }
                if (item.C1 == "Natureza") { CmNatureza.SelectedValue = item.C2; }
                if (item.C1 == "CPG") { CmCPG.SelectedValue = item.C2; }
                if (item.C1 == "Dia") { CmDiaFaturamento.Text = item.C2; }
            }
        }

        private void CmId_Enter(object sender, EventArgs e)
        {
            CmErro.SetError(TbId, "");
        }

        private void CmId_Leave(object sender, EventArgs e)
        {
            try
            {
                CmErro.SetError(TbId, "");
                if (Modelo._Util.Util.ConsistirNum(TbId.Text, 0) != "")
                {
                    CmErro.SetError(TbId, "Id de contrato inválido.");
                    CmSair.Focus();
                    return;
                }
                Modelo.Comercial.Contrato objeto = new Modelo.Comercial.Contrato();
                objeto.Id = int.Parse(TbId.Text);
                string retorno = Persistencia.Comercial.ContratoDAL.Ler(objeto);
                if (retorno == "")
                {
                    // Both buttons are reset before permissions are applied, so a permission
                    // granted for the previous record never stays on for this one.
                    CmGravar.Enabled = false;
                    CmExcluir.Enabled = false;
                    if (permissao.Alterar == "S") CmGravar.Enabled = true;
                    if (permissao.Excluir == "S") CmExcluir.Enabled = true;
                    CmCliente.Text = objeto.Cliente.Codigo;
                    CmClienteNome.Text = objeto.Cliente.Nome;
                    CmTipo.SelectedValue = objeto.Tipo.Trim();
                    CmCCusto.SelectedValue = objeto.CCusto.Codigo.Trim();
                    CmNatureza.SelectedValue = objeto.CodNatureza.Trim();
                    CmStatus.SelectedValue = objeto.Status.Trim();
                    CmCPG.SelectedValue = objeto.CodCPG;
                    CmDiaFaturamento.Text = objeto.DiaFaturamento.ToString();
                    CmTexto.Text = objeto.Texto;
                    CmNumeroComplemento.Text = objeto.Numero;
                    CmDataContrato.Value = objeto.Data;
                    CmDataVigenciaInicial.Value = objeto.DataVigenciaInicial;
                    CmDataVigenciaFinal.Value = objeto.DataVigenciaFinal;
                    CmValorContrato.Text = objeto.Valor.ToString();
                    CmValorImplantacao.Text = objeto.ValorImplantacao.ToString();
                    CmNumParcelas.Text = objeto.Parcelas.ToString();
                    CmValorParcela.Text = objeto.ValorParcela.ToString();
                    CmDataCancelamento.Value = objeto.DataCancelamento;
                    CmObjeto.Text = objeto.Objeto;
                }
                else
                {
                    // Here Ler found no contract. The Id can still be accepted as a new record, so
                    // only an Id that ConsistirId rejects is flagged, and Gravar depends on the
                    // Incluir permission instead of Alterar.
                    if (Persistencia.Comercial.ContratoDAL.ConsistirId(TbId.Text) != "")
                    {
                        CmErro.SetError(TbId, "Id Inválido.");
                    }
                    CmGravar.Enabled = false;
                    CmExcluir.Enabled = false;
                    if (permissao.Incluir == "S") CmGravar.Enabled = true;
                }
                // The loaded object replaces contrato even when ContratoDAL.Ler fails. After a
                // miss the form works on a blank contract with the typed Id, and the item handlers
                // later read contrato.Itens and contrato.Filial from that object.
                contrato = objeto;
                
                PreencheCFOP(objeto);

                MostrarItens(objeto);
                MostragemNotasProprias();
                MostragemNotasTerceiros();
                MostragemResumo();
                MostragemFluxo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.Name + " - Falha na leitura de contrato.\n" + ex.Message, "Falha", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CmSair.Focus();
            }
        }

        // pesquisa generica
        private void CmId_KeyDown(object sender, KeyEventArgs e)
        {
            // The shared search result is cleared on every key press, so a result left over from
            // another screen is never copied into the Id field.
            Comum.PesquisaColuna1 = "";
            if (e.KeyCode == Keys.F1)
            {
                FmContratosPesq pe = new FmContratosPesq();
                pe.ShowDialog();
                if (Comum.PesquisaColuna1 != "")
                {
                    TbId.Text = Comum.PesquisaColuna1;
                }
            }
        }

        //Cliente
        private void CmCliente_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCliente, "");
            Modelo.Cadastro.CliFor cliente = new Modelo.Cadastro.CliFor();
            cliente.Codigo = CmCliente.Text.Trim();
            string retorno = Persistencia.Cadastro.CliforDAL.Ler(cliente);
            if (retorno != "")
            {
                CmErro.SetError(CmCliente, "Cliente inválido.");
            }
            else
            {
                CmClienteNome.Text = cliente.Nome;
                contrato.Cliente = cliente;
                PreencheCFOP(contrato);
            }
        }
        private void CmCliente_KeyDown(object sender, KeyEventArgs e)
        {
            Modelo.Cadastro.Comum.PesquisaColuna1 = "";
            if (e.KeyCode == Keys.F1)
            {
                Pesquisa.FmCliforPesq cpe = new Pesquisa.FmCliforPesq();
                cpe.ShowDialog();
                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                {
                    CmCliente.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }
        //Tipo
        private void CmTipo_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmTipo, "");
            if (Persistencia.Comercial.ContratoDAL.ConsistirTipo(CmTipo.SelectedValue?.ToString() ?? "") != "")
            {
                CmErro.SetError(CmTipo, "Tipo de contrato inválido.");
            }
        }

        //Status
        private void CmStatus_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmStatus, "");
            if (Persistencia.Comercial.ContratoDAL.ConsistirStatus(CmStatus.SelectedValue?.ToString() ?? "") != "")
            {
                CmErro.SetError(CmStatus, "Status inválido.");
            }
        }

        //CCusto
        private void CmCCusto_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmCCusto, "");
            if (Persistencia.Comercial.ContratoDAL.ConsistirCCusto(CmCCusto.SelectedValue?.ToString() ?? "") != "")
            {
                CmErro.SetError(CmCCusto, "C Custo inválido.");
            }
        }
        private void CbCCusto_KeyDown(object sender, KeyEventArgs e)
        {
            Modelo.Cadastro.Comum.PesquisaColuna1 = "";
            if (e.KeyCode == Keys.F1)
            {
                Pesquisa.FmCCustosPesq cpe = new Pesquisa.FmCCustosPesq();
                cpe.ShowDialog();
                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                {
                    CmCCusto.SelectedValue = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }

        //Natureza
        private void CmNatureza_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmNatureza, "");
            if (Persistencia.Comercial.ContratoDAL.ConsistirNatureza(CmNatureza.SelectedValue?.ToString() ?? "") != "")
            {
                CmErro.SetError(CmNatureza, "Natureza inválida.");
            }
        }

        //Texto
        private void CmTexto_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmTexto, "");
            if (Persistencia.Comercial.ContratoDAL.ConsistirTexto(CmTexto.Text) != "")
            {
                CmErro.SetError(CmTexto, "Texto Inválido.");
            }
        }

        //Item
        private void CmItem_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmItem, "");
            if (CmItem.Text.Trim() == "")
            {
                CmGravar.Focus();
                return;
            }
            // Item numbers must be whole numbers from 1 to 9999999, which matches the field's
            // MaxLength of 7. An empty field is allowed through above and only sends focus to
            // Gravar.
            if (Modelo._Util.Util.ConsistirNum(CmItem.Text, 0, 1, 9999999) != "")
            {
                CmErro.SetError(CmItem, "Id de item inválido.");
                CmSair.Focus();
                return;
            }
            CmExcluir.Enabled = false;
            CmEditarItem.Text = "Inserir Item";
            int numeroItem = int.Parse(CmItem.Text);
            Modelo.Comercial.ContratoItem item = new Modelo.Comercial.ContratoItem();
            // A new item starts with the branch's municipality and the contract's cost centre. If
            // no cost centre is selected, it falls back to the generic one.
            item.CodMunicipio = contrato.Filial.CodigoMunicipio;
            item.CCusto.Codigo = CmCCusto.SelectedValue?.ToString() ?? Modelo.Cadastro.Generico.CCusto;
            // Items are matched by number only. The first match wins and is edited in place, so
            // changes apply directly to the object held in contrato.Itens.
            foreach (Modelo.Comercial.ContratoItem existente in contrato.Itens)
            {
                if (existente.Item == numeroItem)
                {
                    item = existente;
                    CmEditarItem.Text = "Editar Item";
                    // This enables the contract-level Excluir button, not CmExcluirItem, and it
                    // only comes on when an existing item is found.
                    if (permissao.Excluir == "S") CmExcluir.Enabled = true;
                    break;
                }
            }
            CmServico.Text = item.Produto.Codigo;
            CmServicoNome.Text = item.Produto.Nome;
            CmQuantidade.Text = item.Quantidade.ToString();
            CmUnidade.Text = item.Produto.Unidade;
            CmVrUnitario.Text = item.Preco.ToString();
            CmVendedores.SelectedValue = item.CodVendedor;
            CmCCustoItem.SelectedValue = item.CCusto.Codigo;
            CmMeses.Text = item.Prestacoes.ToString();
            CmStatusItem.SelectedValue = item.Status;
            CmCodMunicipio.Text = item.CodMunicipio;
            CmCFOP.SelectedValue = item.CodCFOP;
            // The item's billing day and payment terms overwrite the header fields
            // CmDiaFaturamento and CmCPG, which are shared between the contract and the selected
            // item.
            CmDiaFaturamento.Text = item.DiaFaturamento.ToString();
            CmTextoItem.Text = item.Texto.Trim();
            CmTextoNotaItem.Text = item.TextoNota.Trim();
            CmCPG.SelectedValue = item.CodCPG;
            TbOrcamento.Text = item.IdOrcamento.ToString();
        }

        //Servico
        private void CmServico_Leave(object sender, EventArgs e)
        {
            // The item number is checked again because this field can be left while CmItem holds
            // text that CmItem_Leave never validated.
            if (Modelo._Util.Util.ConsistirNum(CmItem.Text, 0, 1, 9999999) != "")
            {
                CmErro.SetError(CmItem, "Número de item inválido.");
                CmItem.Focus();
                return;
            }
            CmErro.SetError(CmServico, "");
            Modelo.Cadastro.Produto produto = new Modelo.Cadastro.Produto();
            produto.Codigo = CmServico.Text.Trim();
            string retorno = Persistencia.Cadastro.ProdutoDAL.Ler(produto);
            if (retorno != "")
            {
                CmErro.SetError(CmServico, "Serviço/Produto inválido.");
                CmItem.Focus();
                return;
            }
            int numeroItem = int.Parse(CmItem.Text);
            Modelo.Comercial.ContratoItem item = new Modelo.Comercial.ContratoItem() { CodMunicipio = contrato.Filial.CodigoMunicipio };
            foreach (Modelo.Comercial.ContratoItem existente in contrato.Itens)
            {
                if (existente.Item == numeroItem)
                {
                    item = existente;
                    break;
                }
            }
            string codigoProduto = CmServico.Text.Trim();
            // Defaults are filled in only when the product changes. Quantity, price, instalments
            // and the 12-month readjustment period are then reset, so re-entering the same product
            // keeps the values already edited.
            if (item.Produto.Codigo.Trim() != codigoProduto)
            {
                Modelo.Configuracao.RegraCFOP regra = new Modelo.Configuracao.RegraCFOP();
                regra.CFOP.Codigo = "";
                regra.Fato = "SAI";
                regra.Produto = produto.Codigo;
                regra.NCM = produto.NCM.Codigo;
                regra.TipoProduto = produto.Categoria.Id;
                regra.CodTributacao = produto.CodTributacao;
                regra.Cest = produto.CodCest;
                Persistencia.Configuracao.RegraCFOPDAL.Integrar(regra);
                // An empty CFOP after Integrar means no rule applied, and the current selection is
                // kept. The rule's code is also stored in item.CodCFOP, which is selected a few lines below.
                if (regra.CFOP.Codigo != "")
                {
                    item.CodCFOP = regra.CFOP.Codigo;
                    CmCFOP.SelectedValue = regra.CFOP.Codigo;
                }
                item.Quantidade = 1;
                item.Preco = produto.PrecoVenda1;
                item.Prestacoes = 1;
                item.PeriodoReajuste = 12;
            }
            // This writes the product code and number into the item. A newly created item is not
            // added to contrato.Itens here.
            item.Produto.Codigo = CmServico.Text.Trim();
            item.Item = int.Parse(CmItem.Text);
            CmServicoNome.Text = produto.Nome;
            CmQuantidade.Text = item.Quantidade.ToString();
            CmUnidade.Text = produto.Unidade;
            CmVrUnitario.Text = item.Preco.ToString();
            CmVendedores.SelectedValue = item.CodVendedor;
            CmMeses.Text = item.Prestacoes.ToString();
            CmStatusItem.SelectedValue = item.Status;
            CmCFOP.SelectedValue = item.CodCFOP;
            // The invoice text is only defaulted to the product name when it is blank, so text the
            // user already typed is kept.
            if (CmTextoNotaItem.Text.Trim() == "")
            {
                CmTextoNotaItem.Text = produto.Nome;
            }
        }
        private void CmServico_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";
                // The search form is disposed before its result is read. The result comes back
                // through the static Comum.PesquisaColuna1, not through the form.
                using (Pesquisa.FmProdutosPesq ppe = new Pesquisa.FmProdutosPesq())
                {
                    ppe.ShowDialog();
                }
                if (Modelo.Cadastro.Comum.PesquisaColuna1 != "")
                {
                    CmServico.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }

        private void CmServicoNome_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmServicoNome, "");
            if (Persistencia.Comercial.ContratoDAL.ConsistirDescricao(CmServicoNome.Text) != "")
            {
                CmErro.SetError(CmServicoNome, "Nome inválido.");
            }
        }

        //Vendedor
        private void CmVendedores_Leave(object sender, EventArgs e)
        {
            CmErro.SetError(CmVendedores, "");
            string retorno = Persistencia.Comercial.ContratoDAL.ConsistirVendedor(CmVendedores.SelectedValue?.ToString() ?? "");
            if (retorno != "")
            {
                CmErro.SetError(CmVendedores, "Vendedor Inválido.");
            }
        }
    }
}
