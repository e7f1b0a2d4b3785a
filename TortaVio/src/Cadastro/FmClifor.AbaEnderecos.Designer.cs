namespace TortaVio.Cadastro
{
    /// <summary>
    /// Formulário de cadastro de Clientes e Fornecedores.
    /// </summary>
    public partial class FmClifor : System.Windows.Forms.Form
    {
        private void InitializeComponentPart4()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FmClifor));
            label93.Text = "Valor Aplicado";
            //
            // label94
            //
            this.label94.AutoSize = true;
            this.label94.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label94.Location = new System.Drawing.Point(11, 453);
            this.label94.Name = "label94";
            this.label94.Size = new System.Drawing.Size(92, 15);
            this.label94.TabIndex = 64;
            this.label94.Text = "Valor Remetido";
            //
            // label95
            //
            this.label95.AutoSize = true;
            this.label95.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label95.Location = new System.Drawing.Point(11, 431);
            this.label95.Name = "label95";
            this.label95.Size = new System.Drawing.Size(91, 15);
            this.label95.TabIndex = 62;
            this.label95.Text = "Valor Recebido";
            //
            // label52
            //
            this.label52.AutoSize = true;
            this.label52.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label52.Location = new System.Drawing.Point(10, 408);
            this.label52.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(209, 16);
            this.label52.TabIndex = 61;
            this.label52.Text = "C Corrente de Adiantamentos";
            //
            // label73
            //
            this.label73.AutoSize = true;
            this.label73.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label73.Location = new System.Drawing.Point(11, 329);
            this.label73.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(101, 15);
            this.label73.TabIndex = 58;
            this.label73.Text = "Limite Disponível";
            //
            // label71
            //
            this.label71.AutoSize = true;
            this.label71.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label71.Location = new System.Drawing.Point(11, 308);
            this.label71.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(77, 15);
            this.label71.TabIndex = 56;
            this.label71.Text = "Pagar Atraso";
            //
            // label69
            //
            this.label69.AutoSize = true;
            this.label69.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label69.Location = new System.Drawing.Point(11, 287);
            this.label69.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label69.Name = "label69";
            this.label69.Size = new System.Drawing.Size(78, 15);
            this.label69.TabIndex = 54;
            this.label69.Text = "Pagar Aberto";
            //
            // label67
            //
            this.label67.AutoSize = true;
            this.label67.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label67.Location = new System.Drawing.Point(11, 266);
            this.label67.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(91, 15);
            this.label67.TabIndex = 52;
            this.label67.Text = "Receber Atraso";
            //
            // label65
            //
            this.label65.AutoSize = true;
            this.label65.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label65.Location = new System.Drawing.Point(11, 245);
            this.label65.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(92, 15);
            this.label65.TabIndex = 50;
            this.label65.Text = "Receber Aberto";
            //
            // label63
            //
            this.label63.AutoSize = true;
            this.label63.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label63.Location = new System.Drawing.Point(11, 224);
            this.label63.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(76, 15);
            this.label63.TabIndex = 48;
            this.label63.Text = "Maior Atraso";
            //
            // label61
            //
            this.label61.AutoSize = true;
            this.label61.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label61.Location = new System.Drawing.Point(11, 203);
            this.label61.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(79, 15);
            this.label61.TabIndex = 46;
            this.label61.Text = "Atraso Médio";
            //
            // label59
            //
            this.label59.AutoSize = true;
            this.label59.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label59.Location = new System.Drawing.Point(11, 182);
            this.label59.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(87, 15);
            this.label59.TabIndex = 44;
            this.label59.Text = "Núm Compras";
            //
            // label57
            //
            this.label57.AutoSize = true;
            this.label57.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label57.Location = new System.Drawing.Point(11, 161);
            this.label57.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(44, 15);
            this.label57.TabIndex = 42;
            this.label57.Text = "Renda";
            //
            // label56
            //
            this.label56.AutoSize = true;
            this.label56.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label56.Location = new System.Drawing.Point(17, 107);
            this.label56.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(105, 15);
            this.label56.TabIndex = 41;
            this.label56.Text = "Número de linhas";
            //
            // cmAberto
            //
            this.cmAberto.AutoSize = true;
            this.cmAberto.Checked = true;
            this.cmAberto.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cmAberto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmAberto.Location = new System.Drawing.Point(20, 67);
            this.cmAberto.Name = "cmAberto";
            this.cmAberto.Size = new System.Drawing.Size(61, 19);
            this.cmAberto.TabIndex = 40;
            this.cmAberto.TabStop = false;
            this.cmAberto.Text = "Aberto";
            this.cmAberto.UseVisualStyleBackColor = true;
            //
            // cmLiquidado
            //
            this.cmLiquidado.AutoSize = true;
            this.cmLiquidado.Checked = true;
            this.cmLiquidado.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cmLiquidado.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmLiquidado.Location = new System.Drawing.Point(20, 87);
            this.cmLiquidado.Name = "cmLiquidado";
            this.cmLiquidado.Size = new System.Drawing.Size(81, 19);
            this.cmLiquidado.TabIndex = 39;
            this.cmLiquidado.TabStop = false;
            this.cmLiquidado.Text = "Liquidado";
            this.cmLiquidado.UseVisualStyleBackColor = true;
            //
            // BtPesquisarFichaFinanceira
            //
            this.BtPesquisarFichaFinanceira.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtPesquisarFichaFinanceira.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtPesquisarFichaFinanceira.Image = (System.Drawing.Image)(resources.GetObject("BtPesquisarFichaFinanceira.Image"));
            this.BtPesquisarFichaFinanceira.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtPesquisarFichaFinanceira.Location = new System.Drawing.Point(10, 9);
            this.BtPesquisarFichaFinanceira.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.BtPesquisarFichaFinanceira.Name = "BtPesquisarFichaFinanceira";
            this.BtPesquisarFichaFinanceira.Size = new System.Drawing.Size(213, 46);
            this.BtPesquisarFichaFinanceira.TabIndex = 38;
            this.BtPesquisarFichaFinanceira.Text = "Buscar Ficha";
            this.BtPesquisarFichaFinanceira.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtPesquisarFichaFinanceira.UseVisualStyleBackColor = true;
            this.BtPesquisarFichaFinanceira.Click += new System.EventHandler(this.cmPesquisarFichaFinanceira_Click);
            //
            // TabAbaCompras
            //
            this.TabAbaCompras.Controls.Add(GridExtrato);
            this.TabAbaCompras.Controls.Add(this.CmLinhasExtrato);
            this.TabAbaCompras.Controls.Add(this.label60);
            this.TabAbaCompras.Controls.Add(this.CmComItens);
            this.TabAbaCompras.Controls.Add(this.CmPesquisarExtrato);
            this.TabAbaCompras.Location = new System.Drawing.Point(4, 28);
            this.TabAbaCompras.Name = "TabAbaCompras";
            this.TabAbaCompras.Padding = new System.Windows.Forms.Padding(3);
            this.TabAbaCompras.Size = new System.Drawing.Size(1155, 560);
            this.TabAbaCompras.TabIndex = 8;
            this.TabAbaCompras.Text = "Compras";
            this.TabAbaCompras.UseVisualStyleBackColor = true;
            //
            // GridExtrato
            //
            this.GridExtrato.AccessibleName = "Table";
            this.GridExtrato.AllowDraggingColumns = true;
            this.GridExtrato.AllowEditing = false;
            this.GridExtrato.AllowFiltering = true;
            this.GridExtrato.AllowResizingColumns = true;
            this.GridExtrato.AllowStandardTab = true;
            this.GridExtrato.AutoGenerateColumns = false;
            this.GridExtrato.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            this.GridExtrato.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GridExtrato.HeaderRowHeight = 25;
            this.GridExtrato.Location = new System.Drawing.Point(138, 19);
            this.GridExtrato.Name = "GridExtrato";
            this.GridExtrato.RowHeaderWidth = 20D;
            this.GridExtrato.RowHeight = 20;
            this.GridExtrato.SelectionMode = Syncfusion.WinForms.DataGrid.Enums.GridSelectionMode.Extended;
            this.GridExtrato.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.GridExtrato.Size = new System.Drawing.Size(1011, 523);
            this.GridExtrato.Style.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.GridExtrato.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridExtrato.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridExtrato.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridExtrato.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridExtrato.TabIndex = 73;
            this.GridExtrato.Text = "Grid";
            //
            // label60
            //
            this.label60.AutoSize = true;
            this.label60.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label60.Location = new System.Drawing.Point(4, 113);
            this.label60.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(74, 15);
            this.label60.TabIndex = 66;
            this.label60.Text = "Núm Linhas";
            //
            // CmComItens
            //
            this.CmComItens.AutoSize = true;
            this.CmComItens.Checked = true;
            this.CmComItens.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CmComItens.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmComItens.Location = new System.Drawing.Point(10, 80);
            this.CmComItens.Name = "CmComItens";
            this.CmComItens.Size = new System.Drawing.Size(81, 19);
            this.CmComItens.TabIndex = 65;
            this.CmComItens.TabStop = false;
            this.CmComItens.Text = "Com Itens";
            this.CmComItens.UseVisualStyleBackColor = true;
            //
            // CmPesquisarExtrato
            //
            this.CmPesquisarExtrato.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmPesquisarExtrato.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmPesquisarExtrato.Image = (System.Drawing.Image)(resources.GetObject("CmPesquisarExtrato.Image"));
            this.CmPesquisarExtrato.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmPesquisarExtrato.Location = new System.Drawing.Point(4, 20);
            this.CmPesquisarExtrato.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmPesquisarExtrato.Name = "CmPesquisarExtrato";
            this.CmPesquisarExtrato.Size = new System.Drawing.Size(114, 46);
            this.CmPesquisarExtrato.TabIndex = 64;
            this.CmPesquisarExtrato.Text = "Buscar\r\nExtrato";
            this.CmPesquisarExtrato.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CmPesquisarExtrato.UseVisualStyleBackColor = true;
            this.CmPesquisarExtrato.Click += new System.EventHandler(this.cmPesquisarExtrato_Click);
            //
            // TabAbaEnderecos
            //
            this.TabAbaEnderecos.Controls.Add(CmSecundarios);
            this.TabAbaEnderecos.Controls.Add(this.TbExcluirEndereco);
            this.TabAbaEnderecos.Controls.Add(this.BtEditarEndereco);
            this.TabAbaEnderecos.Controls.Add(this.CmEMailSecundario);
            this.TabAbaEnderecos.Controls.Add(this.label90);
            this.TabAbaEnderecos.Controls.Add(this.CmContatoSecundario);
            this.TabAbaEnderecos.Controls.Add(this.label89);
            this.TabAbaEnderecos.Controls.Add(this.CmTelefoneSecundario);
            this.TabAbaEnderecos.Controls.Add(this.label88);
            this.TabAbaEnderecos.Controls.Add(this.CmHorarioEntregaSecundario);
            this.TabAbaEnderecos.Controls.Add(this.label86);
            this.TabAbaEnderecos.Controls.Add(this.CmPontoReferenciaSecundario);
            this.TabAbaEnderecos.Controls.Add(this.label85);
            this.TabAbaEnderecos.Controls.Add(this.CmEstadoSecundario);
            this.TabAbaEnderecos.Controls.Add(this.TbCEPEndereco);
            this.TabAbaEnderecos.Controls.Add(this.label78);
            this.TabAbaEnderecos.Controls.Add(this.label79);
            this.TabAbaEnderecos.Controls.Add(this.CmComplementoSecundario);
            this.TabAbaEnderecos.Controls.Add(this.CmMunicipioSecundario);
            this.TabAbaEnderecos.Controls.Add(this.CmMunicipioNomeSecundario);
            this.TabAbaEnderecos.Controls.Add(this.CmBairroSecundario);
            this.TabAbaEnderecos.Controls.Add(this.CmEnderecoSecundario);
            this.TabAbaEnderecos.Controls.Add(this.CmNumeroSecundario);
            this.TabAbaEnderecos.Controls.Add(this.label80);
            this.TabAbaEnderecos.Controls.Add(this.label81);
            this.TabAbaEnderecos.Controls.Add(this.label82);
            this.TabAbaEnderecos.Controls.Add(this.label83);
            this.TabAbaEnderecos.Controls.Add(this.label84);
            this.TabAbaEnderecos.Controls.Add(this.CmNomeSecundario);
            this.TabAbaEnderecos.Controls.Add(this.CmCNPJSecundario);
            this.TabAbaEnderecos.Controls.Add(this.label75);
            this.TabAbaEnderecos.Controls.Add(this.label76);
            this.TabAbaEnderecos.Controls.Add(this.CbClasseEndereco);
            this.TabAbaEnderecos.Controls.Add(this.label77);
            this.TabAbaEnderecos.Controls.Add(this.TbIdEndereco);
            this.TabAbaEnderecos.Controls.Add(this.label58);
            this.TabAbaEnderecos.Location = new System.Drawing.Point(4, 28);
            this.TabAbaEnderecos.Name = "TabAbaEnderecos";
            this.TabAbaEnderecos.Padding = new System.Windows.Forms.Padding(3);
            this.TabAbaEnderecos.Size = new System.Drawing.Size(1155, 560);
            this.TabAbaEnderecos.TabIndex = 3;
            this.TabAbaEnderecos.Text = "Endereços";
            this.TabAbaEnderecos.UseVisualStyleBackColor = true;
            //
            // CmSecundarios
            //
            this.CmSecundarios.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmSecundarios.FullRowSelect = true;
            this.CmSecundarios.GridLines = true;
            this.CmSecundarios.Location = new System.Drawing.Point(8, 287);
            this.CmSecundarios.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.CmSecundarios.Name = "CmSecundarios";
            this.CmSecundarios.Size = new System.Drawing.Size(1141, 268);
            this.CmSecundarios.TabIndex = 35;
            this.CmSecundarios.TabStop = false;
            this.CmSecundarios.UseCompatibleStateImageBehavior = false;
            this.CmSecundarios.View = System.Windows.Forms.View.Details;
            //
            // TbExcluirEndereco
            //
            this.TbExcluirEndereco.BackColor = System.Drawing.Color.LightYellow;
            this.TbExcluirEndereco.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.TbExcluirEndereco.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            this.TbExcluirEndereco.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TbExcluirEndereco.Location = new System.Drawing.Point(1013, 180);
            this.TbExcluirEndereco.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.TbExcluirEndereco.Name = "TbExcluirEndereco";
            this.TbExcluirEndereco.Size = new System.Drawing.Size(136, 76);
            this.TbExcluirEndereco.TabIndex = 34;
            this.TbExcluirEndereco.Text = "Excluir Endereço";
            this.TbExcluirEndereco.UseVisualStyleBackColor = false;
            this.TbExcluirEndereco.Click += new System.EventHandler(this.BtExcluirEndereco_Click);
            //
            // BtEditarEndereco
            //
            this.BtEditarEndereco.BackColor = System.Drawing.Color.LightYellow;
            this.BtEditarEndereco.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtEditarEndereco.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            this.BtEditarEndereco.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtEditarEndereco.Location = new System.Drawing.Point(1013, 101);
            this.BtEditarEndereco.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.BtEditarEndereco.Name = "BtEditarEndereco";
            this.BtEditarEndereco.Size = new System.Drawing.Size(136, 76);
            this.BtEditarEndereco.TabIndex = 33;
            this.BtEditarEndereco.Text = "Gravar Endereço";
            this.BtEditarEndereco.UseVisualStyleBackColor = false;
            this.BtEditarEndereco.Click += new System.EventHandler(this.BtGravarEndereco_Click);
            //
            // CmEMailSecundario
            //
            this.CmEMailSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmEMailSecundario.Location = new System.Drawing.Point(116, 236);
            this.CmEMailSecundario.MaxLength = 512;
            this.CmEMailSecundario.Name = "CmEMailSecundario";
            this.CmEMailSecundario.Size = new System.Drawing.Size(369, 21);
            this.CmEMailSecundario.TabIndex = 15;
            this.CmEMailSecundario.Leave += new System.EventHandler(this.CmEMailVariante_Leave);
            //
            // label90
            //
            this.label90.AutoSize = true;
            this.label90.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label90.Location = new System.Drawing.Point(10, 239);
            this.label90.Name = "label90";
            this.label90.Size = new System.Drawing.Size(39, 15);
            this.label90.TabIndex = 14;
            this.label90.Text = "EMail";
            //
            // CmContatoSecundario
            //
            this.CmContatoSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmContatoSecundario.Location = new System.Drawing.Point(598, 55);
            this.CmContatoSecundario.MaxLength = 512;
            this.CmContatoSecundario.Name = "CmContatoSecundario";
            this.CmContatoSecundario.Size = new System.Drawing.Size(341, 21);
            this.CmContatoSecundario.TabIndex = 19;
            this.CmContatoSecundario.Leave += new System.EventHandler(this.TbContatoEndereco_Leave);
            //
            // label89
            //
            this.label89.AutoSize = true;
            this.label89.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label89.Location = new System.Drawing.Point(539, 59);
            this.label89.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label89.Name = "label89";
            this.label89.Size = new System.Drawing.Size(49, 15);
            this.label89.TabIndex = 18;
            this.label89.Text = "Contato";
            //
            // CmTelefoneSecundario
            //
            this.CmTelefoneSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmTelefoneSecundario.Location = new System.Drawing.Point(598, 86);
            this.CmTelefoneSecundario.MaxLength = 14;
            this.CmTelefoneSecundario.Name = "CmTelefoneSecundario";
            this.CmTelefoneSecundario.Size = new System.Drawing.Size(341, 21);
            this.CmTelefoneSecundario.TabIndex = 21;
            this.CmTelefoneSecundario.Leave += new System.EventHandler(this.CmTelefoneVariante_Leave);
            //
            // label88
            //
            this.label88.AutoSize = true;
            this.label88.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label88.Location = new System.Drawing.Point(533, 89);
            this.label88.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label88.Name = "label88";
            this.label88.Size = new System.Drawing.Size(55, 15);
            this.label88.TabIndex = 20;
            this.label88.Text = "Telefone";
            //
            // CmHorarioEntregaSecundario
            //
            this.CmHorarioEntregaSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmHorarioEntregaSecundario.Location = new System.Drawing.Point(116, 209);
            this.CmHorarioEntregaSecundario.MaxLength = 40;
            this.CmHorarioEntregaSecundario.Name = "CmHorarioEntregaSecundario";
            this.CmHorarioEntregaSecundario.Size = new System.Drawing.Size(369, 21);
            this.CmHorarioEntregaSecundario.TabIndex = 13;
            this.CmHorarioEntregaSecundario.Leave += new System.EventHandler(this.CmHorarioEntregaVariante_Leave);
            //
            // label86
            //
            this.label86.AutoSize = true;
            this.label86.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label86.Location = new System.Drawing.Point(10, 212);
            this.label86.Name = "label86";
            this.label86.Size = new System.Drawing.Size(94, 15);
            this.label86.TabIndex = 12;
            this.label86.Text = "Horário Entrega";
            //
            // CmPontoReferenciaSecundario
            //
            this.CmPontoReferenciaSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmPontoReferenciaSecundario.Location = new System.Drawing.Point(116, 182);
            this.CmPontoReferenciaSecundario.MaxLength = 40;
            this.CmPontoReferenciaSecundario.Name = "CmPontoReferenciaSecundario";
            this.CmPontoReferenciaSecundario.Size = new System.Drawing.Size(369, 21);
            this.CmPontoReferenciaSecundario.TabIndex = 11;
            this.CmPontoReferenciaSecundario.Leave += new System.EventHandler(this.CmPontoReferenciaVariante_Leave);
            //
            // label85
            //
            this.label85.AutoSize = true;
            this.label85.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label85.Location = new System.Drawing.Point(10, 185);
            this.label85.Name = "label85";
            this.label85.Size = new System.Drawing.Size(102, 15);
            this.label85.TabIndex = 10;
            this.label85.Text = "Ponto Referência";
            //
            // CmEstadoSecundario
            //
            this.CmEstadoSecundario.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CmEstadoSecundario.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmEstadoSecundario.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmEstadoSecundario.DisplayMember = "None";
            this.CmEstadoSecundario.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmEstadoSecundario.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmEstadoSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmEstadoSecundario.FormattingEnabled = true;
            this.CmEstadoSecundario.Location = new System.Drawing.Point(598, 208);
            this.CmEstadoSecundario.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmEstadoSecundario.Name = "CmEstadoSecundario";
            this.CmEstadoSecundario.Size = new System.Drawing.Size(94, 23);
            this.CmEstadoSecundario.TabIndex = 30;
            this.CmEstadoSecundario.Leave += new System.EventHandler(this.CmEstadoVariante_Leave);
            //
            // TbCEPEndereco
            //
            this.TbCEPEndereco.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbCEPEndereco.Location = new System.Drawing.Point(116, 101);
            this.TbCEPEndereco.MaxLength = 8;
            this.TbCEPEndereco.Name = "TbCEPEndereco";
            this.TbCEPEndereco.Size = new System.Drawing.Size(108, 21);
            this.TbCEPEndereco.TabIndex = 5;
            this.TbCEPEndereco.KeyUp += new System.Windows.Forms.KeyEventHandler(this.CmCEPSecundario_KeyUp);
            this.TbCEPEndereco.Leave += new System.EventHandler(this.CmCEPVariante_Leave);
            this.TbCEPEndereco.Validating += new System.ComponentModel.CancelEventHandler(this.CmCEPEndereco_Validating);
            //
            // label78
            //
            this.label78.AutoSize = true;
            this.label78.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label78.Location = new System.Drawing.Point(10, 104);
            this.label78.Name = "label78";
            this.label78.Size = new System.Drawing.Size(31, 15);
            this.label78.TabIndex = 4;
            this.label78.Text = "CEP";
            //
            // label79
            //
            this.label79.AutoSize = true;
            this.label79.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label79.Location = new System.Drawing.Point(543, 212);
            this.label79.Name = "label79";
            this.label79.Size = new System.Drawing.Size(45, 15);
            this.label79.TabIndex = 29;
            this.label79.Text = "Estado";
            //
            // CmComplementoSecundario
            //
            this.CmComplementoSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmComplementoSecundario.Location = new System.Drawing.Point(598, 155);
            this.CmComplementoSecundario.MaxLength = 60;
            this.CmComplementoSecundario.Name = "CmComplementoSecundario";
            this.CmComplementoSecundario.Size = new System.Drawing.Size(341, 21);
            this.CmComplementoSecundario.TabIndex = 25;
            this.CmComplementoSecundario.Leave += new System.EventHandler(this.CmComplementoVariante_Leave);
            //
            // CmMunicipioSecundario
            //
            this.CmMunicipioSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmMunicipioSecundario.Location = new System.Drawing.Point(598, 182);
            this.CmMunicipioSecundario.MaxLength = 7;
            this.CmMunicipioSecundario.Name = "CmMunicipioSecundario";
            this.CmMunicipioSecundario.Size = new System.Drawing.Size(94, 21);
            this.CmMunicipioSecundario.TabIndex = 27;
            this.CmMunicipioSecundario.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmMunicipioVariante_KeyDown);
            this.CmMunicipioSecundario.Leave += new System.EventHandler(this.CmMunicipioVariante_Leave);
            //
            // CmMunicipioNomeSecundario
            //
            this.CmMunicipioNomeSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmMunicipioNomeSecundario.Location = new System.Drawing.Point(698, 182);
            this.CmMunicipioNomeSecundario.MaxLength = 35;
            this.CmMunicipioNomeSecundario.Name = "CmMunicipioNomeSecundario";
            this.CmMunicipioNomeSecundario.Size = new System.Drawing.Size(241, 21);
            this.CmMunicipioNomeSecundario.TabIndex = 28;
            this.CmMunicipioNomeSecundario.TabStop = false;
            this.CmMunicipioNomeSecundario.Leave += new System.EventHandler(this.CmMunicipioNomeVariante_Leave);
            //
            // CmBairroSecundario
            //
            this.CmBairroSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmBairroSecundario.Location = new System.Drawing.Point(116, 155);
            this.CmBairroSecundario.MaxLength = 35;
            this.CmBairroSecundario.Name = "CmBairroSecundario";
            this.CmBairroSecundario.Size = new System.Drawing.Size(369, 21);
            this.CmBairroSecundario.TabIndex = 9;
            this.CmBairroSecundario.Leave += new System.EventHandler(this.CmBairroVariante_Leave);
            //
            // CmEnderecoSecundario
            //
            this.CmEnderecoSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmEnderecoSecundario.Location = new System.Drawing.Point(116, 128);
            this.CmEnderecoSecundario.MaxLength = 60;
            this.CmEnderecoSecundario.Name = "CmEnderecoSecundario";
            this.CmEnderecoSecundario.Size = new System.Drawing.Size(369, 21);
            this.CmEnderecoSecundario.TabIndex = 7;
            this.CmEnderecoSecundario.Leave += new System.EventHandler(this.CmEnderecoVariante_Leave);
            //
            // CmNumeroSecundario
            //
            this.CmNumeroSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmNumeroSecundario.Location = new System.Drawing.Point(598, 128);
            this.CmNumeroSecundario.MaxLength = 5;
            this.CmNumeroSecundario.Name = "CmNumeroSecundario";
            this.CmNumeroSecundario.Size = new System.Drawing.Size(94, 21);
            this.CmNumeroSecundario.TabIndex = 23;
            this.CmNumeroSecundario.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmNumeroSecundario.Leave += new System.EventHandler(this.CmNumeroVariante_Leave);
            //
            // label80
            //
            this.label80.AutoSize = true;
            this.label80.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label80.Location = new System.Drawing.Point(536, 131);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(52, 15);
            this.label80.TabIndex = 22;
            this.label80.Text = "Número";
            //
            // label81
            //
            this.label81.AutoSize = true;
            this.label81.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label81.Location = new System.Drawing.Point(542, 158);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(46, 15);
            this.label81.TabIndex = 24;
            this.label81.Text = "Compl.";
            //
            // label82
            //
            this.label82.AutoSize = true;
            this.label82.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label82.Location = new System.Drawing.Point(527, 185);
            this.label82.Name = "label82";
            this.label82.Size = new System.Drawing.Size(61, 15);
            this.label82.TabIndex = 26;
            this.label82.Text = "Município";
            //
            // label83
            //
            this.label83.AutoSize = true;
            this.label83.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label83.Location = new System.Drawing.Point(10, 158);
            this.label83.Name = "label83";
            this.label83.Size = new System.Drawing.Size(40, 15);
            this.label83.TabIndex = 8;
            this.label83.Text = "Bairro";
            //
            // label84
            //
            this.label84.AutoSize = true;
            this.label84.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label84.Location = new System.Drawing.Point(10, 131);
            this.label84.Name = "label84";
            this.label84.Size = new System.Drawing.Size(60, 15);
            this.label84.TabIndex = 6;
            this.label84.Text = "Endereço";
            //
            // CmNomeSecundario
            //
            this.CmNomeSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmNomeSecundario.Location = new System.Drawing.Point(598, 26);
            this.CmNomeSecundario.MaxLength = 60;
            this.CmNomeSecundario.Name = "CmNomeSecundario";
            this.CmNomeSecundario.Size = new System.Drawing.Size(341, 21);
            this.CmNomeSecundario.TabIndex = 17;
            this.CmNomeSecundario.Leave += new System.EventHandler(this.CmNomeVariante_Leave);
            //
            // CmCNPJSecundario
            //
            this.CmCNPJSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmCNPJSecundario.Location = new System.Drawing.Point(598, 236);
            this.CmCNPJSecundario.MaxLength = 14;
            this.CmCNPJSecundario.Name = "CmCNPJSecundario";
            this.CmCNPJSecundario.Size = new System.Drawing.Size(341, 21);
            this.CmCNPJSecundario.TabIndex = 32;
            this.CmCNPJSecundario.TextChanged += new System.EventHandler(this.CmCNPJVariante_Leave);
            //
            // label75
            //
            this.label75.AutoSize = true;
            this.label75.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label75.Location = new System.Drawing.Point(524, 239);
            this.label75.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label75.Name = "label75";
            this.label75.Size = new System.Drawing.Size(64, 15);
            this.label75.TabIndex = 31;
            this.label75.Text = "CNPJ/CPF";
            //
            // label76
            //
            this.label76.AutoSize = true;
            this.label76.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label76.Location = new System.Drawing.Point(8, 58);
            this.label76.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label76.Name = "label76";
            this.label76.Size = new System.Drawing.Size(44, 15);
            this.label76.TabIndex = 2;
            this.label76.Text = "Classe";
            //
            // CbClasseEndereco
            //
            this.CbClasseEndereco.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CbClasseEndereco.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CbClasseEndereco.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CbClasseEndereco.DisplayMember = "None";
            this.CbClasseEndereco.DropDownHeight = 250;
            this.CbClasseEndereco.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbClasseEndereco.DropDownWidth = 250;
            this.CbClasseEndereco.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CbClasseEndereco.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CbClasseEndereco.FormattingEnabled = true;
            this.CbClasseEndereco.IntegralHeight = false;
            this.CbClasseEndereco.Location = new System.Drawing.Point(114, 54);
            this.CbClasseEndereco.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CbClasseEndereco.Name = "CbClasseEndereco";
            this.CbClasseEndereco.Size = new System.Drawing.Size(131, 23);
            this.CbClasseEndereco.TabIndex = 3;
            //
            // label77
            //
            this.label77.AutoSize = true;
            this.label77.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label77.Location = new System.Drawing.Point(547, 30);
            this.label77.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label77.Name = "label77";
            this.label77.Size = new System.Drawing.Size(41, 15);
            this.label77.TabIndex = 16;
            this.label77.Text = "Nome";
            //
            // label58
            //
            this.label58.AutoSize = true;
            this.label58.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label58.Location = new System.Drawing.Point(8, 29);
            this.label58.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(73, 15);
            this.label58.TabIndex = 0;
            this.label58.Text = "Id Endereço";
            //
            // TabAbaAnotacoes
            //
            this.TabAbaAnotacoes.Controls.Add(this.CmAnotacoes);
            this.TabAbaAnotacoes.Controls.Add(this.label103);
            this.TabAbaAnotacoes.Controls.Add(this.CmDataAnotacao);
            this.TabAbaAnotacoes.Controls.Add(this.label101);
            this.TabAbaAnotacoes.Controls.Add(this.CmTextoAnotacao);
            this.TabAbaAnotacoes.Controls.Add(this.CmExcluirAnotacao);
            this.TabAbaAnotacoes.Controls.Add(this.CmEditarAnotacao);
            this.TabAbaAnotacoes.Controls.Add(this.CmIdAnotacao);
            this.TabAbaAnotacoes.Controls.Add(this.label102);
            this.TabAbaAnotacoes.Controls.Add(this.CmUltimaEdicao);
            this.TabAbaAnotacoes.Location = new System.Drawing.Point(4, 28);
            this.TabAbaAnotacoes.Name = "TabAbaAnotacoes";
            this.TabAbaAnotacoes.Padding = new System.Windows.Forms.Padding(3);
            this.TabAbaAnotacoes.Size = new System.Drawing.Size(1155, 560);
            this.TabAbaAnotacoes.TabIndex = 4;
            this.TabAbaAnotacoes.Text = "Anotações";
            this.TabAbaAnotacoes.UseVisualStyleBackColor = true;
            //
            // CmAnotacoes
            //
            this.CmAnotacoes.BackColor = System.Drawing.Color.Beige;
            this.CmAnotacoes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmAnotacoes.FullRowSelect = true;
            this.CmAnotacoes.GridLines = true;
            this.CmAnotacoes.Location = new System.Drawing.Point(3, 117);
            this.CmAnotacoes.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.CmAnotacoes.Name = "CmAnotacoes";
            this.CmAnotacoes.Size = new System.Drawing.Size(1147, 391);
            this.CmAnotacoes.TabIndex = 29;
            this.CmAnotacoes.TabStop = false;
            this.CmAnotacoes.UseCompatibleStateImageBehavior = false;
            this.CmAnotacoes.View = System.Windows.Forms.View.Details;
            this.CmAnotacoes.Click += new System.EventHandler(this.CmAnotacoesLista_Click);
            //
            // label103
            //
            this.label103.AutoSize = true;
            this.label103.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label103.Location = new System.Drawing.Point(102, 12);
            this.label103.Name = "label103";
            this.label103.Size = new System.Drawing.Size(33, 15);
            this.label103.TabIndex = 2;
            this.label103.Text = "Data";
            //
            // CmDataAnotacao
            //
            this.CmDataAnotacao.CustomFormat = "dd/mm/yyyy";
            this.CmDataAnotacao.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmDataAnotacao.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.CmDataAnotacao.Location = new System.Drawing.Point(102, 29);
            this.CmDataAnotacao.Name = "CmDataAnotacao";
            this.CmDataAnotacao.Size = new System.Drawing.Size(101, 21);
            this.CmDataAnotacao.TabIndex = 3;
            this.CmDataAnotacao.ValueChanged += new System.EventHandler(this.EvPularCamposDataDateTimePicker);
            //
            // label101
            //
            this.label101.AutoSize = true;
            this.label101.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label101.Location = new System.Drawing.Point(228, 12);
            this.label101.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label101.Name = "label101";
            this.label101.Size = new System.Drawing.Size(37, 15);
            this.label101.TabIndex = 4;
            this.label101.Text = "Texto";
            //
            // CmTextoAnotacao
            //
            this.CmTextoAnotacao.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmTextoAnotacao.Location = new System.Drawing.Point(228, 29);
            this.CmTextoAnotacao.MaxLength = 6000;
            this.CmTextoAnotacao.Multiline = true;
            this.CmTextoAnotacao.Name = "CmTextoAnotacao";
            this.CmTextoAnotacao.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.CmTextoAnotacao.Size = new System.Drawing.Size(741, 75);
            this.CmTextoAnotacao.TabIndex = 5;
            this.CmTextoAnotacao.Leave += new System.EventHandler(this.CmAnotacoesTexto_Leave);
            //
            // CmExcluirAnotacao
            //
            this.CmExcluirAnotacao.BackColor = System.Drawing.Color.LightYellow;
            this.CmExcluirAnotacao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmExcluirAnotacao.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            this.CmExcluirAnotacao.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmExcluirAnotacao.Location = new System.Drawing.Point(990, 60);
            this.CmExcluirAnotacao.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmExcluirAnotacao.Name = "CmExcluirAnotacao";
            this.CmExcluirAnotacao.Size = new System.Drawing.Size(152, 44);
            this.CmExcluirAnotacao.TabIndex = 7;
            this.CmExcluirAnotacao.Text = "Excluir Anotação";
            this.CmExcluirAnotacao.UseVisualStyleBackColor = false;
            this.CmExcluirAnotacao.Click += new System.EventHandler(this.CmExcluirAnotacao_Click);
            //
            // CmEditarAnotacao
            //
            this.CmEditarAnotacao.BackColor = System.Drawing.Color.LightYellow;
            this.CmEditarAnotacao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmEditarAnotacao.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            this.CmEditarAnotacao.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmEditarAnotacao.Location = new System.Drawing.Point(990, 16);
            this.CmEditarAnotacao.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmEditarAnotacao.Name = "CmEditarAnotacao";
            this.CmEditarAnotacao.Size = new System.Drawing.Size(152, 44);
            this.CmEditarAnotacao.TabIndex = 6;
            this.CmEditarAnotacao.Text = "Editar Anotação";
            this.CmEditarAnotacao.UseVisualStyleBackColor = false;
            this.CmEditarAnotacao.Click += new System.EventHandler(this.CmEditarAnotacao_Click);
            //
            // CmIdAnotacao
            //
            this.CmIdAnotacao.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.CmIdAnotacao.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmIdAnotacao.Location = new System.Drawing.Point(11, 29);
            this.CmIdAnotacao.MaxLength = 10;
            this.CmIdAnotacao.Name = "CmIdAnotacao";
            this.CmIdAnotacao.Size = new System.Drawing.Size(70, 21);
            this.CmIdAnotacao.TabIndex = 1;
            this.CmIdAnotacao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmIdAnotacao.Leave += new System.EventHandler(this.CmAnotacoesId_Leave);
            //
            // label102
            //
            this.label102.AutoSize = true;
            this.label102.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label102.Location = new System.Drawing.Point(8, 12);
            this.label102.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label102.Name = "label102";
            this.label102.Size = new System.Drawing.Size(71, 15);
            this.label102.TabIndex = 0;
            this.label102.Text = "Id Anotação";
            //
            // CmUltimaEdicao
            //
            this.CmUltimaEdicao.AutoSize = true;
            this.CmUltimaEdicao.Font = new System.Drawing.Font("Cascadia Mono", 9.75F);
            this.CmUltimaEdicao.Location = new System.Drawing.Point(5, 525);
            this.CmUltimaEdicao.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.CmUltimaEdicao.Name = "CmUltimaEdicao";
            this.CmUltimaEdicao.Size = new System.Drawing.Size(128, 17);
            this.CmUltimaEdicao.TabIndex = 3;
            this.CmUltimaEdicao.Text = "Última Edição: ";
            //
            // CmAbaImagens
            //
            this.CmAbaImagens.Controls.Add(this.label87);
            this.CmAbaImagens.Controls.Add(this.CmExcluirImagem);
            this.CmAbaImagens.Controls.Add(this.CmEditarImagem);
            this.CmAbaImagens.Controls.Add(this.CmNomeImagem);
            this.CmAbaImagens.Controls.Add(this.label105);
            this.CmAbaImagens.Controls.Add(this.CmIdImagem);
            this.CmAbaImagens.Controls.Add(this.CmImagens);
            this.CmAbaImagens.Controls.Add(this.CmImagem);
        }
    }
}
