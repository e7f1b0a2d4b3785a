namespace TortaVio.Comercial
{
    /**
     * @brief Classe FmContratos - Janela de contratos implementada em C#
     * 
     * Manutenção na tabela de contratos.
    */
    public partial class FmContratos : System.Windows.Forms.Form
    {
        #region Catching invalid event fields        
        // Métodos - Métodos tratadores de eventos do formulário e dos componentes gráficos que o compõem
        /**
         * @fn void CmQuantidade_Leave()
         * 
         * @brief Ao sair do campo texto de quantidade, verificar se o valor digitado é válido ou não
         * 
         * @param sender
         * @param e
        */
        private void CmQuantidade_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmQuantidade, "");
            // A non-empty return string from the Consistir... methods means the value was
            // rejected. The error is cleared first so that a corrected value removes the old error
            // mark.
            if(!Persistencia.Comercial.ContratoDAL.ConsistirQuantidade(CmQuantidade.Text).Equals(""))
            {
                CmErro.SetError(CmQuantidade, "Quantidade inválida");
            }
        }//End of method CmQuantidade_Leave

        /**
         * @fn void CmVrUnitario_Leave()
         * 
         * @brief Ao sair do campo texto de valor unitário, verificar se o valor digitado é válido ou não
         * 
         * @param sender
         * @param e
        */
        private void CmVrUnitario_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmVrUnitario, "");
            if (!Persistencia.Comercial.ContratoDAL.ConsistirVrUnitario(CmVrUnitario.Text).Equals(""))
            {
                CmErro.SetError(CmVrUnitario, "Valor unitário inválido");
            }
        }//End of method CmVrUnitario_Leave

        /**
         * @fn void CmCFOP_Leave()
         * 
         * @brief Ao sair do campo combobox do CFOP, verificar se o cfop digitado é válido ou não
         * 
         * @param sender
         * @param e
        */
        private void CmCFOP_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmCFOP, "");
            // A null SelectedValue, meaning nothing is selected, is checked as an empty string
            // rather than throwing.
            if (!Persistencia.Comercial.ContratoDAL.ConsistirCFOP(CmCFOP.SelectedValue?.ToString() ?? "").Equals(""))
            {
                CmErro.SetError(CmCFOP, "CFOP inválido"); 
            }
        }//End of method CmCFOP_Leave

        /**
         * @fn void CmCFOP_KeyDown()
         * 
         * @brief Ao teclar F1 no campo combobox do CFOP, abrir a janela de pesquisa de cfop
         * 
         * @param sender 
         * @param e
        */
        private void CmCFOP_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            string tecla = e.KeyCode.ToString().Trim();
            if(tecla.Equals("F1"))
            {
                // PesquisaColuna1 is shared static state used to pass the choice back from the
                // search window. It is cleared before the dialog opens, so an empty value
                // afterwards means the user cancelled and the field is left as it was.
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";
                Pesquisa.FmCFOPPesq FmCFOPPesq = new Pesquisa.FmCFOPPesq();
                FmCFOPPesq.ShowDialog();
                if(!Modelo.Cadastro.Comum.PesquisaColuna1.Equals(""))
                {
                    // The CFOP is applied through SelectedValue, so it shows only if the combo's
                    // list holds that value.
                    CmCFOP.SelectedValue = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }//End of method CmCFOP_KeyDown

        /**
         * @fn void CmCodMunicipio_Leave()
         * 
         * @brief Ao sair do campo texto do código de município, verificar se o valor digitado é válido ou não
         * 
         * @param sender
         * @param e
        */
        private void CmCodMunicipio_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmCodMunicipio, "");
            if (!Persistencia.Comercial.ContratoDAL.ConsistirCodMunicipio(CmCodMunicipio.Text).Equals(""))
            {
                CmErro.SetError(CmCodMunicipio, "Cód do município de prestação de serviço inválido");
            }
        }//End of method CmCodMunicipio_Leave

        /**
         * @fn void CmCodMunicipio_KeyDown()
         * 
         * @brief Ao teclar F1 no campo texto do código do município, abrir a janela de pesquisa de municipios
         * 
         * @param sender 
         * @param e
        */
        private void CmCodMunicipio_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            string tecla = e.KeyCode.ToString().Trim();
            if (tecla.Equals("F1"))
            {
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";
                Pesquisa.FmMunicipiosPesq FmCFOPPesq = new Pesquisa.FmMunicipiosPesq();
                FmCFOPPesq.ShowDialog();
                if (!Modelo.Cadastro.Comum.PesquisaColuna1.Equals(""))
                {
                    CmCodMunicipio.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }//End of method CmCodMunicipio_KeyDown

        /**
         * @fn void CmCPG_Leave()
         * 
         * @brief Ao sair do campo combobox do CPG, verificar se a condição de pagamento é válida ou não
         * 
         * @param sender
         * @param e
        */
        private void CmCPG_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmCPG, "");
            if (!Persistencia.Comercial.ContratoDAL.ConsistirCPG(CmCPG.SelectedValue?.ToString() ?? "").Equals(""))
            {
                CmErro.SetError(CmCPG, "Condição de pagamento inválida.");
            }
        }//End of method CmCPG_Leave

        /**
         * @fn void CmDiaFaturamento_Leave()
         * 
         * @brief Ao sair do campo texto do dia de faturamento, verificar se o valor digitado é válido ou não
         * 
         * @param sender
         * @param e
        */
        private void CmDiaFaturamento_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmDiaFaturamento, "");
            if (!Persistencia.Comercial.ContratoDAL.ConsistirDiaFaturamento(CmDiaFaturamento.Text).Equals(""))
            {
                CmErro.SetError(CmDiaFaturamento, "Dia de faturamento inválido.");
            }
        }//End of method CmDiaFaturamento_Leave

        /**
         * @fn void CmTextoItem_Leave()
         * 
         * @brief Ao sair do campo texto do texto, verificar se o valor digitado é válido ou não
         * 
         * @param sender
         * @param e
        */
        private void CmTextoItem_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmTextoItem, "");
            // This uses the general text check, whereas EditarItem checks the same field with
            // ConsistirTextoItem, so the two validations can differ.
            if (!Persistencia.Comercial.ContratoDAL.ConsistirTexto(CmTextoItem.Text).Equals(""))
            {
                CmErro.SetError(CmTextoItem, "Texto do Item Inválido.");
            }
        }//End of method CmTextoItem_Leave

        /**
         * @fn void CmTextoNotaItem_Leave()
         * 
         * @brief Ao sair do campo do texto para nota, verificar se o valor digitado é válido ou não
         * 
         * @param sender
         * @param e
        */
        private void CmTextoNotaItem_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmTextoNotaItem, "");
            // This uses the general text check, whereas EditarItem uses ConsistirTextoNotaItem, so
            // leaving the field and saving the item can judge the text differently.
            if(!Persistencia.Comercial.ContratoDAL.ConsistirTexto(CmTextoNotaItem.Text).Equals(""))
            {
                CmErro.SetError(CmTextoNotaItem, "Texto para Nota Inválido.");
            }
        }//End of method CmTextoNotaItem_Leave
            
        /**
         * @fn void TbOrcamento_Leave()
         * 
         * @brief Ao sair do campo texto de orçamento, verificar se o valor digitado é válido ou não
         * 
         * @param sender
         * @param e
        */
        private void TbOrcamento_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(TbOrcamento, "");
            if (!Persistencia.Comercial.ContratoDAL.ConsistirOrcamento(TbOrcamento.Text).Equals(""))
            {
                CmErro.SetError(TbOrcamento, "Id de orçamento inválido");
                return;
            }
            Modelo.Producao.PcpOrcamento pcporcamento = new Modelo.Producao.PcpOrcamento();
            // Parsing is safe here only because ConsistirOrcamento has just accepted the text.
            pcporcamento.Id = int.Parse(TbOrcamento.Text);
            // Aceitar o orçamento zero para há contratos anteriores a existência de orçamentos
            if (pcporcamento.Id == 0) return;
            // Ler returns an empty string when it succeeds and fills pcporcamento, including its
            // customer.
            string ret = Persistencia.Producao.PcpOrcamentoDAL.Ler(pcporcamento);
            if (!ret.Equals(""))
            {
                CmErro.SetError(TbOrcamento, "Orçamento inválido");
                return;
            }
            // The quote's customer code must match the contract's customer code exactly after
            // trimming the form field. The code read from the quote is not trimmed.
            if (pcporcamento.Cliente.Codigo != CmCliente.Text.Trim())
            {
                CmErro.SetError(TbOrcamento, "Orçamento não é do cliente do contrato - inválido");
                return;
            }
        }//End of method TbOrcamento_Leave

        /**
         * @fn void TbOrcamento_KeyDown()
         * 
         * @brief Ao teclar F1 no campo texto do orçamento, abrir a janela de pesquisa de orçamentos
         * 
         * @param sender 
         * @param e
        */
        private void TbOrcamento_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            string tecla = e.KeyCode.ToString().Trim();
            if (tecla == "F1")
            {
                Modelo.Cadastro.Comum.PesquisaColuna1 = "";
                Pesquisa.FmPcpOrcamentosPesq FmCFOPPesq = new Pesquisa.FmPcpOrcamentosPesq();
                FmCFOPPesq.ShowDialog();
                if (!Modelo.Cadastro.Comum.PesquisaColuna1.Equals(""))
                {
                    TbOrcamento.Text = Modelo.Cadastro.Comum.PesquisaColuna1;
                }
            }
        }//End of method TbOrcamento_KeyDown


        /**
         * @fn void CmEditarItem_Click()
         * 
         * @brief Ao clicar em CmEditarItem, editar/incluir o item do contrato se os dados forem válidos
         * 
         * @param sender 
         * @param e
        */
        private void CmEditarItem_Click(object sender, System.EventArgs e)
        {
            EditarItem(); 
        }//End of method CmEditarItem_Click
            
        /**
         * @fn void CmEditar_Enter()
         * 
         * @brief Ao entrar no botão CmEditarItem, se o item for novo, efetivar a inclusão
         * 
         * @param sender
         * @param e
        */
        private void CmEditar_Enter(object sender, System.EventArgs e)
        {
            // Entering the button with an item number above the current item count triggers the
            // insert automatically. This only detects a new item when item numbers run 1..Count
            // without gaps; with gaps, an existing higher number would also be saved here.
            if(!Modelo._Util.Util.ConsistirNum(CmItem.Text, 0, 1, 9999999).Equals(""))
            {
                CmErro.SetError(CmItem, "Id de item inválido.");
                // Moving focus back means the button cannot be entered while the item number is
                // invalid.
                CmItem.Focus();
            }
            else
            {
                if (int.Parse(CmItem.Text) > contrato.Itens.Count)
                {
                    EditarItem(); 
                }
            }
        }//End of method CmEditar_Enter

        /**
         * @fn void EditarItem()
         * 
         * @brief Método que contém as rotinas de editar/inserir um item do contrato
        */
        private void EditarItem()
        {
            // Builds or replaces one contract line item in the in-memory contract only; nothing is
            // written to the database here. Every field is checked before any is copied, so an
            // invalid form leaves the item list unchanged, but the grid is still refreshed and the
            // item box is cleared in every case.
            try
            {
                CmErro.SetError(CmItem, "");
                if (!Modelo._Util.Util.ConsistirNum(CmItem.Text, 0, 1, 9999999).Equals(""))
                {
                    CmErro.SetError(CmItem, "Número de item inválido.");
                    CmItem.Focus();
                    return;
                }
                int item = int.Parse(CmItem.Text);
                Modelo.Comercial.ContratoItem contratoitem = new Modelo.Comercial.ContratoItem();
                // A new item starts with the branch's municipality code. It is overwritten later
                // by the municipality typed on the form, so this default only matters if that
                // assignment is ever removed.
                contratoitem.CodMunicipio = contrato.Filial.CodigoMunicipio;       //Deixar o filial permanente como default
                bool existe = false;
                int r = 0;
                // Item numbers are matched by value, not by position. r ends as the list index of
                // the matching item, and it is only used when existe is true; if no item matches,
                // r equals Itens.Count and the new item is appended instead.
                foreach (Modelo.Comercial.ContratoItem ci in contrato.Itens)
                {
                    if (ci.Item == item)
                    {
                        // An existing item is edited in place through this reference, so fields
                        // assigned further down change the object already held in contrato.Itens
                        // even before the index assignment below.
                        contratoitem = ci;
                        existe = true;
                        break;
                    }
                    r++;
                }
                // Each check below clears its own error first and then sets isValido to false
                // without returning, so the user sees every invalid field at once instead of one
                // per click.
                bool isValido = true;
                //Consistir Codserv
                CmErro.SetError(CmServico, "");
                Modelo.Cadastro.Produto produto = new Modelo.Cadastro.Produto();
                produto.Codigo = CmServico.Text;
                // The product lookup fills produto, and that same object is stored on the item
                // further down, so a failed lookup leaves a partly filled object that is never
                // used because isValido is already false.
                string ret = Persistencia.Cadastro.ProdutoDAL.Ler(produto);
                if (!ret.Equals(""))
                {
                    CmErro.SetError(CmServico, "Produto/Serviço inválido.");
                    isValido = false;
                }
                //Consistir Servico Nome
                CmErro.SetError(CmServicoNome, "");
                if (!Persistencia.Comercial.ContratoDAL.ConsistirDescricao(CmServicoNome.Text).Equals(""))
                {
                    CmErro.SetError(CmServicoNome, "Nome do produto/serviço inválido.");
                    isValido = false;
                }
                //Consistir Codven
                CmErro.SetError(CmVendedores, "");
                ret = Persistencia.Comercial.ContratoDAL.ConsistirVendedor(CmVendedores.SelectedValue?.ToString() ?? "");
                if (!ret.Equals(""))
                {
                    CmErro.SetError(CmVendedores, "Vendedor Inválido.");
                    isValido = false;
                }
                //Consistir Qtde
                CmErro.SetError(CmQuantidade, "");
                if (!Persistencia.Comercial.ContratoDAL.ConsistirQuantidade(CmQuantidade.Text).Equals(""))
                {
                    CmErro.SetError(CmQuantidade, "Quantidade inválida");
                    isValido = false;
                }
                //Consistir Valor unitário
                CmErro.SetError(CmVrUnitario, "");
                if (!Persistencia.Comercial.ContratoDAL.ConsistirVrUnitario(CmVrUnitario.Text).Equals(""))
                {
                    CmErro.SetError(CmVrUnitario, "Valor unitário inválido");
                    isValido = false;
                }
                //Consistir Cfop
                string cfopcod = CmCFOP.SelectedValue?.ToString() ?? "";
                CmErro.SetError(CmCFOP, "");
                if (!Persistencia.Comercial.ContratoDAL.ConsistirCFOP(cfopcod).Equals(""))
                {
                    CmErro.SetError(CmCFOP, "CFOP inválido");
                    isValido = false;
                }
                //Consistir município
                CmErro.SetError(CmCodMunicipio, "");
                if (!Persistencia.Comercial.ContratoDAL.ConsistirCodMunicipio(CmCodMunicipio.Text.ToString()).Equals(""))
                {
                    CmErro.SetError(CmCodMunicipio, "Código município inválido");
                    isValido = false;
                }
                //Consistir dia de faturamento
                CmErro.SetError(CmDiaFaturamento, "");
                if (!Persistencia.Comercial.ContratoDAL.ConsistirDiaFaturamento(CmDiaFaturamento.Text.ToString()).Equals(""))
                {
                    CmErro.SetError(CmDiaFaturamento, "Dia de faturamento inválido");
                    isValido = false;
                }
                //Consistir texto do item
                CmErro.SetError(CmTextoItem, "");
                if (!Persistencia.Comercial.ContratoDAL.ConsistirTextoItem(CmTextoItem.Text.ToString()).Equals(""))
                {
                    CmErro.SetError(CmTextoItem, "Texto do item inválido");
                    isValido = false;
                }
                //Consistir texto para a nota
                CmErro.SetError(CmTextoNotaItem, "");
                if (!Persistencia.Comercial.ContratoDAL.ConsistirTextoNotaItem(CmTextoNotaItem.Text.ToString()).Equals(""))
                {
                    CmErro.SetError(CmTextoNotaItem, "Texto para nota do item inválido");
                    isValido = false;
                }
                
                //Consistir CCusto do Item
                CmErro.SetError(CmCCustoItem, "");
                if (!Persistencia.Comercial.ContratoDAL.ConsistirCCustoItem(CmCCustoItem.SelectedValue?.ToString() ?? "").Equals(""))
                {
                    CmErro.SetError(CmCCustoItem, "C de Custo do Item inválido");
                    isValido = false;
                }

                //Consistir CCusto do Item em relação ao CCusto do Contrato
                if (!Persistencia.Comercial.ContratoDAL.ConsistirCCustoItem(CmCCusto.SelectedValue?.ToString() ?? "", CmCCustoItem.SelectedValue?.ToString() ?? "").Equals(""))
                {
                    CmErro.SetError(CmCCustoItem, "C de Custo do Item inválido em relação ao C de Custo do contrato");
                    isValido = false;
                }

                //Consistir orçamento
                CmErro.SetError(TbOrcamento, "");
                if (!Persistencia.Comercial.ContratoDAL.ConsistirOrcamento(TbOrcamento.Text).Equals(""))
                {
                    CmErro.SetError(TbOrcamento, "Orcamento inválido");
                    isValido = false;
                }
                // This repeats the previous orcamento check with the same input, so the second
                // message replaces the first whenever the id is invalid.
                if (!Persistencia.Comercial.ContratoDAL.ConsistirOrcamento(TbOrcamento.Text).Equals(""))
                {
                    CmErro.SetError(TbOrcamento, "Id de orçamento inválido");
                    isValido = false;
                }
                // Ler orçamento e consistir com o cliente
                if (isValido)
                {
                    Modelo.Producao.PcpOrcamento pcporcamento = new Modelo.Producao.PcpOrcamento();
                    pcporcamento.Id = int.Parse(TbOrcamento.Text);
                    // Aceitar o orçamento zero: há contratos anteriores aos orçamentos
                    if (pcporcamento.Id != 0)
                    {
                        ret = Persistencia.Producao.PcpOrcamentoDAL.Ler(pcporcamento);
                        if (!ret.Equals(""))
                        {
                            CmErro.SetError(TbOrcamento, "Orçamento inválido");
                            isValido = false;
                        }
                        // The customer check runs even when Ler has just failed, so it relies on
                        // Cliente being set after a failed read.
                        if (pcporcamento.Cliente.Codigo != CmCliente.Text.Trim())
                        {
                            CmErro.SetError(TbOrcamento, "Orçamento não é do cliente do contrato - inválido");
                            isValido = false;
                        }
                        // Ver se o orçamento já foi lançado em outro contrato
                        ret = Persistencia.Comercial.ContratoDAL.ConsistirOrcamentoDuplicidade(contrato, pcporcamento.Id.ToString());
                        if (!ret.Equals(""))
                        {
                            CmErro.SetError(TbOrcamento, "Orçamento em mais de um contrato");
                            isValido = false;
                        }
                    }
                }

                if (isValido)
                {
                    contratoitem.Item = item;
                    contratoitem.Produto = produto;
                    contratoitem.Produto.Codigo = CmServico.Text.Trim().ToUpper();
                    contratoitem.Produto.Nome = CmServicoNome.Text.Trim();
                    contratoitem.Descricao = CmServicoNome.Text.Trim();
                    contratoitem.CodVendedor = CmVendedores.SelectedValue?.ToString() ?? "";
                    // The item's cost center is taken from CmCCustoItem, as validated above.
                    contratoitem.CCusto.Codigo = CmCCustoItem.SelectedValue?.ToString() ?? "";
                    // Quantity and price are truncated to 8 decimal places, not rounded; for
                    // example 1.123456789 becomes 1.12345678.
                    contratoitem.Quantidade = Modelo._Util.Util.Truncar(decimal.Parse(CmQuantidade.Text), 8);
                    contratoitem.Preco = Modelo._Util.Util.Truncar(decimal.Parse(CmVrUnitario.Text), 8);
                    contratoitem.CodCFOP = cfopcod;
                    contratoitem.CodCPG = CmCPG.SelectedValue?.ToString() ?? "";
                    // CmMeses is parsed without being validated first, so a non-numeric value
                    // throws here and ends up in the catch block below.
                    contratoitem.Prestacoes = int.Parse(CmMeses.Text);
                    // If no status is selected, the item gets status "A".
                    contratoitem.Status = CmStatusItem.SelectedValue?.ToString() ?? "A";
                    contratoitem.CodMunicipio = CmCodMunicipio.Text.Trim();
                    // The readjustment period is always set to 12, whatever is on the form.
                    contratoitem.PeriodoReajuste = 12;
                    contratoitem.DiaFaturamento = int.Parse(CmDiaFaturamento.Text);
                    contratoitem.Texto = CmTextoItem.Text.Trim();
                    contratoitem.TextoNota = CmTextoNotaItem.Text.Trim();
                    contratoitem.IdOrcamento = int.Parse(TbOrcamento.Text);

                    // The two if statements cover both cases: replace at the index found above, or
                    // append a new item.
                    if (existe) { contrato.Itens[r] = contratoitem; }
                    if(!existe) { contrato.Itens.Add(contratoitem); }
                }
                MostrarItens(contrato); 
            }
            catch (System.Exception err)
            {
                // Any parse or lookup exception is shown to the user rather than thrown, and focus
                // moves to CmSair. Execution then falls through, and CmItem is cleared and focused
                // below.
                System.Windows.Forms.MessageBox.Show(Name + " - Falha na inserção de item.\n" + err.Message,
                    "Falha", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                CmSair.Focus();
            }
            // This runs after success, after validation failure and after an exception alike, so
            // the item number has to be typed again each time.
            CmItem.Text = "";
            CmItem.Focus();
        }//End of method EditarItem

        /**
         * @fn void CmExcluirItem_Click()
         * 
         * @brief Ao clicar em CmExcluirItem, excluir o item do object da grid
         * 
         * @param sender
         * @param e
        */
        private void CmExcluirItem_Click(object sender, System.EventArgs e)
        {
            try
            {
                //Consistir item
                CmErro.SetError(CmItem, "");
                // Deletion accepts item numbers only up to 900, while editing accepts up to
                // 9999999, so items numbered above 900 cannot be deleted from this screen.
                if (!Modelo._Util.Util.ConsistirNum(CmItem.Text, 0, 1, 900).Equals(""))
                {
                    CmErro.SetError(CmItem, "Número de item inválido.");
                    CmItem.Focus();
                    return;
                }
                int item = int.Parse(CmItem.Text);
                bool existe = false;
                int i = 0;
                foreach (Modelo.Comercial.ContratoItem c in contrato.Itens)
                {
                    if (c.Item == item)
                    {
                        existe = true;
                        break;
                    }
                    i++;
                }
                // An unknown item number quietly returns to the item field without any message.
                if(!existe) { CmItem.Focus(); return; }
                // Testar se o intem já foi faturado ou se ele foi utilizado em algum lugar
                if (Persistencia.Comercial.ContratoDAL.GetParcelasFaturadas(contrato.Id, item) != 0)
                {
                    CmErro.SetError(CmItem, "Este item não pode ser excluído. \nEle já foi faturado.\nExperimente inativá-lo.");
                    CmItem.Focus();
                    return;
                }
                // i is the list index of the match found above; it is valid here because the loop
                // broke at the match.
                contrato.Itens.RemoveAt(i);
                MostrarItens(contrato);
            }
            catch
            {
                // The exception detail is not shown to the user here, unlike the item edit path.
                System.Windows.Forms.MessageBox.Show(Name + " - Falha na exclusão de item.","Falha", 
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                CmSair.Focus();
            }
            CmItem.Focus();
        }//End of method CmExcluirItem_Click

        /**
         * @fn void CmItens_DataError()
         * 
         * @brief Ignorar as exceptions da grid de itens do contrato
         * 
         * @param sender
         * @param e
        */
        private void CmItens_DataError(object sender, System.Windows.Forms.DataGridViewDataErrorEventArgs e)
        {

        }


        /**
         * @fn void CmIdAditivo_Enter()
         * 
         * @brief Limpar o campo de id do aditivo
         * 
         * @param sender
         * @param e
        */
        private void CmIdAditivo_Enter(object sender, System.EventArgs e)
        {
            // Clearing the id on entry means leaving the field always looks the id up again from
            // whatever the user types.
            CmIdAditivo.Text = "";
        }//End of method CmIdAditivo_Enter

        /**
         * @fn void CmIdAditivo_Leave()
         * 
         * @brief Verificar Id do aditivo
         * 
         * @param sender
         * @param e
        */
        private void CmIdAditivo_Leave(object sender, System.EventArgs e)
        {
            // Delete stays disabled unless the id matches an existing amendment.
            CmExcluirAditivo.Enabled = false;
            Modelo.Comercial.ContratoAditivo aditivo = new Modelo.Comercial.ContratoAditivo();
            aditivo.Id = CmIdAditivo.Text.Trim();
            bool existe = false;
            // Ids are compared after trimming both sides, so values that differ only by leading or
            // trailing spaces count as the same amendment.
            foreach (Modelo.Comercial.ContratoAditivo ad in contrato.Aditivos)
            {
                if (aditivo.Id.Trim().Equals(ad.Id.Trim()))
                {
                    existe = true;
                    aditivo = ad; break;
                }
            }
            CmEditarAditivo.Text = "Incluir Aditivo";
            if (existe)
            {
                CmEditarAditivo.Text = "Editar Aditivo";
                CmExcluirAditivo.Enabled = true;
            }
            // When no amendment matches, the fields are filled from a new ContratoAditivo. This
            // resets the form to that object's default values and relies on its string members not
            // being null.
            CmDataAditivo.Value = aditivo.Data;
            CmDataInicialAditivo.Value = aditivo.DataVigenciaInicial;
            CmDataFinalAditivo.Value = aditivo.DataVigenciaFinal;
            CmValorAditivo.Text = aditivo.Valor.ToString();
            CmParcelasAditivo.Text = aditivo.Parcelas.ToString();
            CmVrMensalAditivo.Text = aditivo.VrMensal.ToString();
            CmStatusAditivo.SelectedValue = aditivo.Status;
            CmObservacaoAditivo.Text = aditivo.Observacao.Trim();
        }//End of method CmIdAditivo_Leave

        /**
         * @fn void CmDataAditivo_Leave()
         * 
         * @brief Verificar a data do aditivo
         * 
         * @param sender
         * @param e
        */
        private void CmDataAditivo_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmDataAditivo, "");
            if (!Persistencia.Comercial.ContratoDAL.ConsistirDataAditivo(CmDataAditivo.Value.ToString()).Equals(""))
            {
                CmErro.SetError(CmDataAditivo, "Data inválida.");
            }
        }//End of method CmDataAditivo_Leave

        /**
         * @fn void CmDataInicialAditivo_Leave()
         * 
         * @brief Verificar a data inicial do aditivo
         * 
         * @param sender
         * @param e
        */
        private void CmDataInicialAditivo_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmDataInicialAditivo, "");
            if (!Persistencia.Comercial.ContratoDAL.ConsistirDataInicialAditivo(CmDataInicialAditivo.Value.ToString()).Equals(""))
            {
                CmErro.SetError(CmDataInicialAditivo, "Data de vigência inicial inválida.");
            }
        }//End of method CmDataInicialAditivo_Leave

        /**
         * @fn void CmDataFinalAditivo_Leave()
         * 
         * @brief Verificar a data final do aditivo
         * 
         * @param sender
         * @param e
        */
        private void CmDataFinalAditivo_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmDataFinalAditivo, "");
            if (!Persistencia.Comercial.ContratoDAL.ConsistirDataFinalAditivo(CmDataFinalAditivo.Value.ToString()).Equals(""))
            {
                CmErro.SetError(CmDataFinalAditivo, "Data de vigência final de aditivo inválida.");
            }
        }//End of method CmDataFinalAditivo_Leave

        /**
         * @fn void CmValorAditivo_Leave()
         * 
         * @brief Verificar o valor do aditivo
         * 
         * @param sender
         * @param e
        */
        private void CmValorAditivo_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmValorAditivo, "");
            if (!Persistencia.Comercial.ContratoDAL.ConsistirValorAditivo(CmValorAditivo.Text).Equals(""))
            {
                CmErro.SetError(CmValorAditivo, "Valor de aditivo inválida.");
            }
        }//End of method CmValorAditivo_Leave

        /**
         * @fn void CmParcelasAditivo_Leave()
         * 
         * @brief Verificar o número de parcelas do aditivo
         * 
         * @param sender
         * @param e
        */
        private void CmParcelasAditivo_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmParcelasAditivo, "");
            if (!Persistencia.Comercial.ContratoDAL.ConsistirParcelasAditivo(CmParcelasAditivo.Text).Equals(""))
            {
                CmErro.SetError(CmParcelasAditivo, "Número de parcelas de aditivo inválida.");
            }
        }//End of method CmParcelasAditivo_Leave

        /**
         * @fn void CmVrMensalAditivo_Leave()
         * 
         * @brief Verificar o valor mensal do aditivo
         * 
         * @param sender
         * @param e
        */
        private void CmVrMensalAditivo_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmVrMensalAditivo, "");
            if (!Persistencia.Comercial.ContratoDAL.ConsistirVrMensalAditivo(CmVrMensalAditivo.Text).Equals(""))
            {
                CmErro.SetError(CmVrMensalAditivo, "Valor mensal de aditivo inválida.");
            }
        }//End of method CmVrMensalAditivo_Leave

        /**
         * @fn void CmStatusAditivo_Leave()
         * 
         * @brief Verificar a Status do aditivo
         * 
         * @param sender
         * @param e
        */
        private void CmStatusAditivo_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmStatusAditivo, "");
            if (!Persistencia.Comercial.ContratoDAL.ConsistirStatusAditivo(CmStatusAditivo.SelectedValue?.ToString() ?? "").Equals(""))
            {
                CmErro.SetError(CmStatusAditivo, "Status de aditivo inválido.");
            }
        }//End of method CmStatusAditivo_Leave


        /**
         * @fn void CmObservacaoAditivo_Leave()
         * 
         * @brief Verificar a observação do aditivo
         * 
         * @param sender
         * @param e
        */
        private void CmObservacaoAditivo_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmObservacaoAditivo, "");
            if (!Persistencia.Comercial.ContratoDAL.ConsistirObservacaoAditivo(CmObservacaoAditivo.Text).Equals(""))
            {
                CmErro.SetError(CmObservacaoAditivo, "Observação de aditivo final inválida.");
            }
        }//End of method CmObservacaoAditivo_Leave


        /**
         * @fn void CmEditarAditivo_Click()
         * 
         * @brief Ao clicar em CmEditarAditivo, editar/incluir o aditivo do object se os dados forem válidos
         * 
         * @param sender 
         * @param e
        */
        private void CmEditarAditivo_Click(object sender, System.EventArgs e)
        {
            EditarAditivo(); 
        }//End of method CmEditarAditivo_Click

        /**
         * @fn void CmEditarAditivo_Enter()
         * 
         * @brief Ao entrar no botão CmEditarAditivo, efetivar a edição/inclusão
         * 
         * @param sender
         * @param e
        */
        private void CmEditarAditivo_Enter(object sender, System.EventArgs e)
        {
            // Entering the button saves the amendment immediately, so tabbing onto the button and
            // then clicking it saves twice. The second save replaces the same entry by id, so no
            // duplicate is added.
            EditarAditivo();
        }//End of method CmEditarAditivo_Enter

        /**
         * @fn void EditarAditivo()
         * 
         * @brief Método que contém as rotinas de inserção de aditivo
        */
        private void EditarAditivo()
        {
            try
            {
                bool existe = false;
                int r = 0;
                Modelo.Comercial.ContratoAditivo contratoAditivo =
                    new Modelo.Comercial.ContratoAditivo();
                contratoAditivo.Id = CmIdAditivo.Text;
                foreach (Modelo.Comercial.ContratoAditivo ci in contrato.Aditivos)
                {
                    if (contratoAditivo.Id.Trim().Equals(ci.Id.Trim()))
                    {
                        existe = true;
                        contratoAditivo = ci;
                        break;
                    }
                    r++;
                }
                bool isValido = true;
                if (isValido)
                {
                    // The trimmed id is stored, so later lookups find this amendment.
                    contratoAditivo.Id = CmIdAditivo.Text.Trim();
                    contratoAditivo.Data = CmDataAditivo.Value;
                    contratoAditivo.DataVigenciaInicial = CmDataInicialAditivo.Value;
                    contratoAditivo.DataVigenciaFinal = CmDataFinalAditivo.Value;
                    contratoAditivo.Valor = decimal.Parse(CmValorAditivo.Text);
                    contratoAditivo.Parcelas = int.Parse(CmParcelasAditivo.Text);
                    contratoAditivo.VrMensal = decimal.Parse(CmVrMensalAditivo.Text);
                    contratoAditivo.Status = CmStatusAditivo.SelectedValue?.ToString() ?? "";
                    contratoAditivo.Observacao = CmObservacaoAditivo.Text.Trim();
                    // r is the index of the matching amendment; when none matches, the amendment
                    // is appended.
                    if (existe) { contrato.Aditivos[r] = contratoAditivo; }
                    if (!existe) { contrato.Aditivos.Add(contratoAditivo); }
                }
                MostrarItens(contrato);
            }
            catch (System.Exception err)
            {
                System.Windows.Forms.MessageBox.Show(Name + " - Falha na inserção de aditivos.\n" + err.Message,
                    "Falha", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                CmSair.Focus();
            }
            CmIdAditivo.Focus();
        }//End of method EditarAditivo

        /**
         * @fn void CmExcluirAditivo_Click()
         * 
         * @brief Ao clicar em CmExcluirAditivo, excluir o aditivo do object da grid
         * 
         * @param sender
         * @param e
        */
        private void CmExcluirAditivo_Click(object sender, System.EventArgs e)
        {
            try
            {
                bool existe = false;
                int i = 0;
                Modelo.Comercial.ContratoAditivo contratoAditivo =
                    new Modelo.Comercial.ContratoAditivo();
                contratoAditivo.Id = CmIdAditivo.Text;
                foreach (Modelo.Comercial.ContratoAditivo ca in contrato.Aditivos)
                {
                    if (contratoAditivo.Id.Trim().Equals(ca.Id.Trim()))
                    {
                        existe = true;
                        contratoAditivo = ca;
                        break;
                    }
                    i++;
                }
                // A missing id is ignored, and only the grid refresh runs.
                if(existe)
                {
                    contrato.Aditivos.RemoveAt(i);
                }
                MostrarItens(contrato);
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show(Name + " - Falha na exclusão de aditivo.", "Falha",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                CmSair.Focus();
            }
            CmIdAditivo.Focus();
        }//End of method CmExcluirAditivo_Click



        /**
         * @fn void CmIdAnexo_Enter()
         * 
         * @brief Limpar o campo de id do anexo
         * 
         * @param sender
         * @param e
        */
        private void CmIdAnexo_Enter(object sender, System.EventArgs e)
        {
            // Clearing the id on entry forces a fresh lookup when the user leaves the field.
            CmIdAnexo.Text = "";
        }//End of method CmIdAnexo_Enter

        /**
         * @fn void CmIdAnexo_Leave()
         * 
         * @brief Verificar Id do anexo
         * 
         * @param sender
         * @param e
        */
        private void CmIdAnexo_Leave(object sender, System.EventArgs e)
        {
            CmExcluirAnexo.Enabled = false;
            Modelo.Comercial.ContratoAnexo anexo = new Modelo.Comercial.ContratoAnexo();
            anexo.Id = CmIdAnexo.Text.Trim();
            bool existe = false;
            // Ids are compared after trimming both sides, like the amendment lookup.
            foreach (Modelo.Comercial.ContratoAnexo ad in contrato.Anexos)
            {
                if (anexo.Id.Trim().Equals(ad.Id.Trim()))
                {
                    existe = true;
                    anexo = ad; break;
                }
            }
            CmEditarAnexo.Text = "Incluir Anexo";
            if (existe)
            {
                CmEditarAnexo.Text = "Editar Anexo";
                CmExcluirAnexo.Enabled = true;
            }
            // When no attachment matches, a new ContratoAnexo supplies the form values. This
            // relies on its Arquivo and Observacao not being null, since Trim is called on both.
            CmDataAnexo.Value = anexo.Data;
            CmArquivoAnexo.Text = anexo.Arquivo.Trim();
            CmObservacaoAnexo.Text = anexo.Observacao.Trim();
        }//End of method CmIdAnexo_Leave

        /**
         * @fn void CmDataAnexo_Leave()
         * 
         * @brief Verificar a data do anexo
         * 
         * @param sender
         * @param e
        */
        private void CmDataAnexo_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmDataAnexo, "");
            if (!Persistencia.Comercial.ContratoDAL.ConsistirDataAnexo(CmDataAnexo.Value.ToString()).Equals(""))
            {
                CmErro.SetError(CmDataAnexo, "Data anexo inválida.");
            }
        }//End of method CmDataAnexo_Leave

        /**
         * @fn void CmArquivoAnexo_Leave()
         * 
         * @brief Verificar o Arquivo do anexo
         * 
         * @param sender
         * @param e
        */
        private void CmArquivoAnexo_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmArquivoAnexo, "");
            if (!Persistencia.Comercial.ContratoDAL.ConsistirArquivoAnexo(CmArquivoAnexo.Text).Equals(""))
            {
                CmErro.SetError(CmArquivoAnexo, "Arquivo anexo inválido.");
            }
        }//End of method CmArquivoAnexo_Leave


        /**
         * @fn void CmObservacaoAnexo_Leave()
         * 
         * @brief Verificar a observação do anexo
         * 
         * @param sender
         * @param e
        */
        private void CmObservacaoAnexo_Leave(object sender, System.EventArgs e)
        {
            CmErro.SetError(CmObservacaoAnexo, "");
            if (!Persistencia.Comercial.ContratoDAL.ConsistirObservacaoAnexo(CmObservacaoAnexo.Text).Equals(""))
            {
                CmErro.SetError(CmObservacaoAnexo, "Observação de anexo final inválida.");
            }
        }//End of method CmObservacaoAnexo_Leave


        #endregion
        // End of methods
}//End of class FmContratos
}//End of namespace TortaVio.Comercial
