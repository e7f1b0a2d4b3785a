namespace TortaVio.Comercial
{
    partial class FmComprasNegociacao
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Código gerado pelo Designer de Windows Forms

        /// <summary>
        /// Método necessário para suporte do Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            CmTab = new System.Windows.Forms.TabControl();
            CmAbaSelecao = new System.Windows.Forms.TabPage();
            groupBox4 = new System.Windows.Forms.GroupBox();
            label5 = new System.Windows.Forms.Label();
            CmDias = new System.Windows.Forms.TextBox();
            CmPrazoProduto = new System.Windows.Forms.RadioButton();
            CmPrazoPadrao = new System.Windows.Forms.RadioButton();
            CmTotais = new System.Windows.Forms.GroupBox();
            CmQuantidadePedida = new System.Windows.Forms.RadioButton();
            CmSomatorioMix = new System.Windows.Forms.RadioButton();
            CmGiroPeriodo = new System.Windows.Forms.RadioButton();
            CmMaiorMinimo = new System.Windows.Forms.RadioButton();
            label4 = new System.Windows.Forms.Label();
            CmGiroSup = new System.Windows.Forms.DateTimePicker();
            CmGiroInf = new System.Windows.Forms.DateTimePicker();
            label8 = new System.Windows.Forms.Label();
            label11 = new System.Windows.Forms.Label();
            CmMostrarAtivos = new System.Windows.Forms.CheckBox();
            CmMostrarInativos = new System.Windows.Forms.CheckBox();
            CmSair = new System.Windows.Forms.Button();
            CmBuscar = new System.Windows.Forms.Button();
            tabPageAComprar = new System.Windows.Forms.TabPage();
            label15 = new System.Windows.Forms.Label();
            label13 = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            CmPeriodoMedia = new System.Windows.Forms.TextBox();
            CmPeriodoQuantidade = new System.Windows.Forms.TextBox();
            label19 = new System.Windows.Forms.Label();
            Cm180Media = new System.Windows.Forms.TextBox();
            Cm180Quantidade = new System.Windows.Forms.TextBox();
            label18 = new System.Windows.Forms.Label();
            Cm30Media = new System.Windows.Forms.TextBox();
            Cm30Quantidade = new System.Windows.Forms.TextBox();
            label17 = new System.Windows.Forms.Label();
            Cm7Media = new System.Windows.Forms.TextBox();
            Cm7Quantidade = new System.Windows.Forms.TextBox();
            label16 = new System.Windows.Forms.Label();
            CmHojeMedia = new System.Windows.Forms.TextBox();
            CmHojeQuantidade = new System.Windows.Forms.TextBox();
            label14 = new System.Windows.Forms.Label();
            groupBox2 = new System.Windows.Forms.GroupBox();
            CmUltimaCompraCodigoNoFornecedor = new System.Windows.Forms.TextBox();
            label24 = new System.Windows.Forms.Label();
            CmUltimaCompraFornecedor = new System.Windows.Forms.TextBox();
            label23 = new System.Windows.Forms.Label();
            CmUltimaCompraVrUnitario = new System.Windows.Forms.TextBox();
            label22 = new System.Windows.Forms.Label();
            CmUltimaCompraData = new System.Windows.Forms.TextBox();
            label21 = new System.Windows.Forms.Label();
            CmUltimaCompraQuantidade = new System.Windows.Forms.TextBox();
            label20 = new System.Windows.Forms.Label();
            CmUltimaCompraUnidade = new System.Windows.Forms.TextBox();
            CmEmbalagem = new System.Windows.Forms.TextBox();
            label27 = new System.Windows.Forms.Label();
            CmUltimaCompraCSTEntrada = new System.Windows.Forms.TextBox();
            label25 = new System.Windows.Forms.Label();
            groupBox3 = new System.Windows.Forms.GroupBox();
            CmMarkup = new System.Windows.Forms.TextBox();
            CmMargemLiquida = new System.Windows.Forms.TextBox();
            label40 = new System.Windows.Forms.Label();
            CmMargemBruta = new System.Windows.Forms.TextBox();
            label34 = new System.Windows.Forms.Label();
            CmRelEstoqueVenda = new System.Windows.Forms.TextBox();
            label35 = new System.Windows.Forms.Label();
            CmCompraSugerida = new System.Windows.Forms.TextBox();
            label36 = new System.Windows.Forms.Label();
            CmMinimoDefinido = new System.Windows.Forms.TextBox();
            label37 = new System.Windows.Forms.Label();
            CmMinimoSugerido = new System.Windows.Forms.TextBox();
            label38 = new System.Windows.Forms.Label();
            CmEstoqueLiquido = new System.Windows.Forms.TextBox();
            label33 = new System.Windows.Forms.Label();
            CmPedidosASair = new System.Windows.Forms.TextBox();
            label30 = new System.Windows.Forms.Label();
            CmPedidosAChegar = new System.Windows.Forms.TextBox();
            label29 = new System.Windows.Forms.Label();
            CmEstoque = new System.Windows.Forms.TextBox();
            label28 = new System.Windows.Forms.Label();
            label26 = new System.Windows.Forms.Label();
            CmPrecoVenda1 = new System.Windows.Forms.TextBox();
            label39 = new System.Windows.Forms.Label();
            tabPage1 = new System.Windows.Forms.TabPage();
            label2 = new System.Windows.Forms.Label();
            CmTransportadoraNome = new System.Windows.Forms.Label();
            CmDados = new System.Windows.Forms.Label();
            CmDataEntrega = new System.Windows.Forms.DateTimePicker();
            CmData = new System.Windows.Forms.DateTimePicker();
            CmFilial = new System.Windows.Forms.ComboBox();
            CmCFOP = new System.Windows.Forms.ComboBox();
            CmCCustos = new System.Windows.Forms.ComboBox();
            CmTransacao = new System.Windows.Forms.ComboBox();
            CmCompradores = new System.Windows.Forms.ComboBox();
            CmNaturezas = new System.Windows.Forms.ComboBox();
            CmGerarPedido = new System.Windows.Forms.Button();
            label46 = new System.Windows.Forms.Label();
            CmTransportadora = new System.Windows.Forms.TextBox();
            label47 = new System.Windows.Forms.Label();
            label48 = new System.Windows.Forms.Label();
            label49 = new System.Windows.Forms.Label();
            label50 = new System.Windows.Forms.Label();
            label41 = new System.Windows.Forms.Label();
            label42 = new System.Windows.Forms.Label();
            label43 = new System.Windows.Forms.Label();
            label44 = new System.Windows.Forms.Label();
            CmFornecedorPedido = new System.Windows.Forms.TextBox();
            label45 = new System.Windows.Forms.Label();
            tabPage2 = new System.Windows.Forms.TabPage();
            GridExtrato = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            CmAbaFornecedores = new System.Windows.Forms.TabPage();
            GridFornecedores = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            TabAbaPropostas = new System.Windows.Forms.TabPage();
            GridPropostas = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            tabPage5 = new System.Windows.Forms.TabPage();
            label66 = new System.Windows.Forms.Label();
            CmPrecoCompra = new System.Windows.Forms.TextBox();
            CmOutrosNome = new System.Windows.Forms.Label();
            CmOutros = new System.Windows.Forms.TextBox();
            CmCOFINSNome = new System.Windows.Forms.Label();
            CmCOFINS = new System.Windows.Forms.TextBox();
            CmPISNome = new System.Windows.Forms.Label();
            CmPIS = new System.Windows.Forms.TextBox();
            CmMVANome = new System.Windows.Forms.Label();
            CmMVA = new System.Windows.Forms.TextBox();
            CmSTNome = new System.Windows.Forms.Label();
            CmST = new System.Windows.Forms.TextBox();
            CmICMSNome = new System.Windows.Forms.Label();
            CmICMS = new System.Windows.Forms.TextBox();
            CmIPINome = new System.Windows.Forms.Label();
            CmIPI = new System.Windows.Forms.TextBox();
            CmCustoFixoNome = new System.Windows.Forms.Label();
            CmCustoFixo = new System.Windows.Forms.TextBox();
            CmComissaoNome = new System.Windows.Forms.Label();
            CmComissao = new System.Windows.Forms.TextBox();
            label51 = new System.Windows.Forms.Label();
            label52 = new System.Windows.Forms.Label();
            label53 = new System.Windows.Forms.Label();
            label54 = new System.Windows.Forms.Label();
            label55 = new System.Windows.Forms.Label();
            label56 = new System.Windows.Forms.Label();
            CmPrecoVenda = new System.Windows.Forms.TextBox();
            CmImpostoCredito = new System.Windows.Forms.TextBox();
            CmMargemLiquida2 = new System.Windows.Forms.TextBox();
            CmDescontos = new System.Windows.Forms.TextBox();
            CmAcrescimos = new System.Windows.Forms.TextBox();
            CmImpostoDebito = new System.Windows.Forms.TextBox();
            TabAbaARepor = new System.Windows.Forms.TabPage();
            CmGerarSolicitacoes = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            GridReposicao = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            cmTip = new System.Windows.Forms.ToolTip(components);
            CmErro = new System.Windows.Forms.ErrorProvider(components);
            GridProdutos = new Syncfusion.WinForms.DataGrid.SfDataGrid();
            CmTab.SuspendLayout();
            CmAbaSelecao.SuspendLayout();
            groupBox4.SuspendLayout();
            CmTotais.SuspendLayout();
            tabPageAComprar.SuspendLayout();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox3.SuspendLayout();
            tabPage1.SuspendLayout();
            tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)GridExtrato).BeginInit();
            CmAbaFornecedores.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)GridFornecedores).BeginInit();
            TabAbaPropostas.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)GridPropostas).BeginInit();
            tabPage5.SuspendLayout();
            TabAbaARepor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)GridReposicao).BeginInit();
            ((System.ComponentModel.ISupportInitialize)CmErro).BeginInit();
            ((System.ComponentModel.ISupportInitialize)GridProdutos).BeginInit();
            SuspendLayout();
            // 
            // CmTab
            // 
            CmTab.Appearance = System.Windows.Forms.TabAppearance.Buttons;
            CmTab.Controls.Add(CmAbaSelecao);
            CmTab.Controls.Add(tabPageAComprar);
            CmTab.Controls.Add(tabPage1);
            CmTab.Controls.Add(tabPage2);
            CmTab.Controls.Add(CmAbaFornecedores);
            CmTab.Controls.Add(TabAbaPropostas);
            CmTab.Controls.Add(tabPage5);
            CmTab.Controls.Add(TabAbaARepor);
            CmTab.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            CmTab.Location = new System.Drawing.Point(3, 21);
            CmTab.Name = "CmTab";
            CmTab.SelectedIndex = 0;
            CmTab.Size = new System.Drawing.Size(1178, 241);
            CmTab.TabIndex = 1;
            // 
            // CmAbaSelecao
            // 
            CmAbaSelecao.Controls.Add(groupBox4);
            CmAbaSelecao.Controls.Add(CmTotais);
            CmAbaSelecao.Controls.Add(label4);
            CmAbaSelecao.Controls.Add(CmGiroSup);
            CmAbaSelecao.Controls.Add(CmGiroInf);
            CmAbaSelecao.Controls.Add(label8);
            CmAbaSelecao.Controls.Add(label11);
            CmAbaSelecao.Controls.Add(CmMostrarAtivos);
            CmAbaSelecao.Controls.Add(CmMostrarInativos);
            CmAbaSelecao.Controls.Add(CmSair);
            CmAbaSelecao.Controls.Add(CmBuscar);
            CmAbaSelecao.Location = new System.Drawing.Point(4, 28);
            CmAbaSelecao.Name = "CmAbaSelecao";
            CmAbaSelecao.Padding = new System.Windows.Forms.Padding(3);
            CmAbaSelecao.Size = new System.Drawing.Size(1170, 209);
            CmAbaSelecao.TabIndex = 0;
            CmAbaSelecao.Text = "Seleção";
            CmAbaSelecao.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            groupBox4.BackColor = System.Drawing.Color.Beige;
            groupBox4.Controls.Add(label5);
            groupBox4.Controls.Add(CmDias);
            groupBox4.Controls.Add(CmPrazoProduto);
            groupBox4.Controls.Add(CmPrazoPadrao);
            groupBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            groupBox4.Location = new System.Drawing.Point(734, 21);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new System.Drawing.Size(175, 124);
            groupBox4.TabIndex = 14;
            groupBox4.TabStop = false;
            groupBox4.Text = "Usar Prazo de Entrega";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new System.Drawing.Font("Arial Narrow", 8.25F);
            label5.Location = new System.Drawing.Point(6, 79);
            label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(100, 15);
            label5.TabIndex = 2;
            label5.Text = "Prazo Padrão em Dias";
            // 
            // CmDias
            // 
            CmDias.Location = new System.Drawing.Point(110, 76);
            CmDias.MaxLength = 6;
            CmDias.Name = "CmDias";
            CmDias.Size = new System.Drawing.Size(47, 21);
            CmDias.TabIndex = 3;
            // 
            // CmPrazoProduto
            // 
            CmPrazoProduto.AutoSize = true;
            CmPrazoProduto.Checked = true;
            CmPrazoProduto.Location = new System.Drawing.Point(5, 27);
            CmPrazoProduto.Name = "CmPrazoProduto";
            CmPrazoProduto.Size = new System.Drawing.Size(137, 19);
            CmPrazoProduto.TabIndex = 0;
            CmPrazoProduto.TabStop = true;
            CmPrazoProduto.Text = "Que está no Produto";
            CmPrazoProduto.UseVisualStyleBackColor = true;
            // 
            // CmPrazoPadrao
            // 
            CmPrazoPadrao.AutoSize = true;
            CmPrazoPadrao.Location = new System.Drawing.Point(5, 53);
            CmPrazoPadrao.Name = "CmPrazoPadrao";
            CmPrazoPadrao.Size = new System.Drawing.Size(159, 19);
            CmPrazoPadrao.TabIndex = 1;
            CmPrazoPadrao.Text = "Prazo Padrão Informado";
            CmPrazoPadrao.UseVisualStyleBackColor = true;
            // 
            // CmTotais
            // 
            CmTotais.BackColor = System.Drawing.Color.Beige;
            CmTotais.Controls.Add(CmQuantidadePedida);
            CmTotais.Controls.Add(CmSomatorioMix);
            CmTotais.Controls.Add(CmGiroPeriodo);
            CmTotais.Controls.Add(CmMaiorMinimo);
            CmTotais.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmTotais.Location = new System.Drawing.Point(487, 20);
            CmTotais.Name = "CmTotais";
            CmTotais.Size = new System.Drawing.Size(205, 124);
            CmTotais.TabIndex = 13;
            CmTotais.TabStop = false;
            CmTotais.Text = "Estoque Mínimo ";
            // 
            // CmQuantidadePedida
            // 
            CmQuantidadePedida.AutoSize = true;
            CmQuantidadePedida.Location = new System.Drawing.Point(5, 87);
            CmQuantidadePedida.Name = "CmQuantidadePedida";
            CmQuantidadePedida.Size = new System.Drawing.Size(181, 19);
            CmQuantidadePedida.TabIndex = 3;
            CmQuantidadePedida.Text = "Somente quantidade pedida";
            CmQuantidadePedida.UseVisualStyleBackColor = true;
            // 
            // CmSomatorioMix
            // 
            CmSomatorioMix.AutoSize = true;
            CmSomatorioMix.Location = new System.Drawing.Point(5, 65);
            CmSomatorioMix.Name = "CmSomatorioMix";
            CmSomatorioMix.Size = new System.Drawing.Size(181, 19);
            CmSomatorioMix.TabIndex = 2;
            CmSomatorioMix.Text = "Somatório de Mix Informado";
            CmSomatorioMix.UseVisualStyleBackColor = true;
            // 
            // CmGiroPeriodo
            // 
            CmGiroPeriodo.AutoSize = true;
            CmGiroPeriodo.Location = new System.Drawing.Point(5, 42);
            CmGiroPeriodo.Name = "CmGiroPeriodo";
            CmGiroPeriodo.Size = new System.Drawing.Size(193, 19);
            CmGiroPeriodo.TabIndex = 1;
            CmGiroPeriodo.Text = "Calculado pelo giro do período";
            CmGiroPeriodo.UseVisualStyleBackColor = true;
            // 
            // CmMaiorMinimo
            // 
            CmMaiorMinimo.AutoSize = true;
            CmMaiorMinimo.Checked = true;
            CmMaiorMinimo.Location = new System.Drawing.Point(5, 19);
            CmMaiorMinimo.Name = "CmMaiorMinimo";
            CmMaiorMinimo.Size = new System.Drawing.Size(187, 19);
            CmMaiorMinimo.TabIndex = 0;
            CmMaiorMinimo.TabStop = true;
            CmMaiorMinimo.Text = "Calculado pelo maior mínimo";
            CmMaiorMinimo.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label4.ForeColor = System.Drawing.SystemColors.Highlight;
            label4.Location = new System.Drawing.Point(6, 189);
            label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(348, 15);
            label4.TabIndex = 40;
            label4.Text = "Clique no código do produto para obter informações sobre ele.";
            // 
            // CmGiroSup
            // 
            CmGiroSup.CustomFormat = "dd/mm/yyyy";
            CmGiroSup.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmGiroSup.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            CmGiroSup.Location = new System.Drawing.Point(219, 49);
            CmGiroSup.Name = "CmGiroSup";
            CmGiroSup.Size = new System.Drawing.Size(99, 21);
            CmGiroSup.TabIndex = 5;
            CmGiroSup.TabStop = false;
            CmGiroSup.ValueChanged += EvPularCamposDataDateTimePicker;
            // 
            // CmGiroInf
            // 
            CmGiroInf.CustomFormat = "dd/mm/yyyy";
            CmGiroInf.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmGiroInf.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            CmGiroInf.Location = new System.Drawing.Point(219, 22);
            CmGiroInf.Name = "CmGiroInf";
            CmGiroInf.Size = new System.Drawing.Size(99, 21);
            CmGiroInf.TabIndex = 3;
            CmGiroInf.TabStop = false;
            CmGiroInf.ValueChanged += EvPularCamposDataDateTimePicker;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label8.Location = new System.Drawing.Point(185, 52);
            label8.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(24, 15);
            label8.TabIndex = 4;
            label8.Text = "até";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label11.Location = new System.Drawing.Point(6, 25);
            label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label11.Name = "label11";
            label11.Size = new System.Drawing.Size(168, 15);
            label11.TabIndex = 2;
            label11.Text = "Calcular o giro no período de ";
            // 
            // CmMostrarAtivos
            // 
            CmMostrarAtivos.AutoSize = true;
            CmMostrarAtivos.Checked = true;
            CmMostrarAtivos.CheckState = System.Windows.Forms.CheckState.Checked;
            CmMostrarAtivos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmMostrarAtivos.Location = new System.Drawing.Point(15, 83);
            CmMostrarAtivos.Name = "CmMostrarAtivos";
            CmMostrarAtivos.Size = new System.Drawing.Size(102, 19);
            CmMostrarAtivos.TabIndex = 8;
            CmMostrarAtivos.TabStop = false;
            CmMostrarAtivos.Text = "Mostrar Ativos";
            CmMostrarAtivos.UseVisualStyleBackColor = true;
            // 
            // CmMostrarInativos
            // 
            CmMostrarInativos.AutoSize = true;
            CmMostrarInativos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmMostrarInativos.Location = new System.Drawing.Point(15, 106);
            CmMostrarInativos.Name = "CmMostrarInativos";
            CmMostrarInativos.Size = new System.Drawing.Size(112, 19);
            CmMostrarInativos.TabIndex = 9;
            CmMostrarInativos.Text = "Mostrar Inativos";
            CmMostrarInativos.UseVisualStyleBackColor = true;
            // 
            // CmSair
            // 
            CmSair.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmSair.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            CmSair.Image = Properties.Resources.Sair;
            CmSair.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmSair.Location = new System.Drawing.Point(1005, 85);
            CmSair.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmSair.Name = "CmSair";
            CmSair.Size = new System.Drawing.Size(148, 71);
            CmSair.TabIndex = 1;
            CmSair.TabStop = false;
            CmSair.Text = "&Sair";
            CmSair.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmSair.UseVisualStyleBackColor = true;
            CmSair.Click += CmSair_Click;
            // 
            // CmBuscar
            // 
            CmBuscar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmBuscar.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            CmBuscar.Image = Properties.Resources.Pesquisar;
            CmBuscar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmBuscar.Location = new System.Drawing.Point(1005, 11);
            CmBuscar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmBuscar.Name = "CmBuscar";
            CmBuscar.Size = new System.Drawing.Size(148, 71);
            CmBuscar.TabIndex = 0;
            CmBuscar.Text = "&Buscar Produtos";
            CmBuscar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmBuscar.UseVisualStyleBackColor = true;
            CmBuscar.Click += BtBuscar_Click;
            // 
            // tabPageAComprar
            // 
            tabPageAComprar.Controls.Add(label15);
            tabPageAComprar.Controls.Add(label13);
            tabPageAComprar.Controls.Add(groupBox1);
            tabPageAComprar.Controls.Add(groupBox2);
            tabPageAComprar.Controls.Add(groupBox3);
            tabPageAComprar.Location = new System.Drawing.Point(4, 28);
            tabPageAComprar.Name = "tabPageAComprar";
            tabPageAComprar.Padding = new System.Windows.Forms.Padding(3);
            tabPageAComprar.Size = new System.Drawing.Size(1170, 209);
            tabPageAComprar.TabIndex = 1;
            tabPageAComprar.Text = "Giro e Detalhes";
            tabPageAComprar.UseVisualStyleBackColor = true;
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label15.Location = new System.Drawing.Point(124, 25);
            label15.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(62, 13);
            label15.TabIndex = 11;
            label15.Text = "Quantidade";
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label13.Location = new System.Drawing.Point(205, 25);
            label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label13.Name = "label13";
            label13.Size = new System.Drawing.Size(66, 13);
            label13.TabIndex = 10;
            label13.Text = "Média Diária";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(CmPeriodoMedia);
            groupBox1.Controls.Add(CmPeriodoQuantidade);
            groupBox1.Controls.Add(label19);
            groupBox1.Controls.Add(Cm180Media);
            groupBox1.Controls.Add(Cm180Quantidade);
            groupBox1.Controls.Add(label18);
            groupBox1.Controls.Add(Cm30Media);
            groupBox1.Controls.Add(Cm30Quantidade);
            groupBox1.Controls.Add(label17);
            groupBox1.Controls.Add(Cm7Media);
            groupBox1.Controls.Add(Cm7Quantidade);
            groupBox1.Controls.Add(label16);
            groupBox1.Controls.Add(CmHojeMedia);
            groupBox1.Controls.Add(CmHojeQuantidade);
            groupBox1.Controls.Add(label14);
            groupBox1.Location = new System.Drawing.Point(9, 13);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(273, 178);
            groupBox1.TabIndex = 27;
            groupBox1.TabStop = false;
            groupBox1.Text = "Giro";
            // 
            // CmPeriodoMedia
            // 
            CmPeriodoMedia.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmPeriodoMedia.Location = new System.Drawing.Point(182, 137);
            CmPeriodoMedia.MaxLength = 16;
            CmPeriodoMedia.Name = "CmPeriodoMedia";
            CmPeriodoMedia.ReadOnly = true;
            CmPeriodoMedia.Size = new System.Drawing.Size(78, 22);
            CmPeriodoMedia.TabIndex = 38;
            CmPeriodoMedia.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmPeriodoQuantidade
            // 
            CmPeriodoQuantidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmPeriodoQuantidade.Location = new System.Drawing.Point(98, 137);
            CmPeriodoQuantidade.MaxLength = 16;
            CmPeriodoQuantidade.Name = "CmPeriodoQuantidade";
            CmPeriodoQuantidade.ReadOnly = true;
            CmPeriodoQuantidade.Size = new System.Drawing.Size(78, 22);
            CmPeriodoQuantidade.TabIndex = 37;
            CmPeriodoQuantidade.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label19.Location = new System.Drawing.Point(12, 141);
            label19.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label19.Name = "label19";
            label19.Size = new System.Drawing.Size(62, 13);
            label19.TabIndex = 36;
            label19.Text = "No Período";
            // 
            // Cm180Media
            // 
            Cm180Media.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            Cm180Media.Location = new System.Drawing.Point(182, 115);
            Cm180Media.MaxLength = 16;
            Cm180Media.Name = "Cm180Media";
            Cm180Media.ReadOnly = true;
            Cm180Media.Size = new System.Drawing.Size(78, 22);
            Cm180Media.TabIndex = 35;
            Cm180Media.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Cm180Quantidade
            // 
            Cm180Quantidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            Cm180Quantidade.Location = new System.Drawing.Point(98, 115);
            Cm180Quantidade.MaxLength = 16;
            Cm180Quantidade.Name = "Cm180Quantidade";
            Cm180Quantidade.ReadOnly = true;
            Cm180Quantidade.Size = new System.Drawing.Size(78, 22);
            Cm180Quantidade.TabIndex = 34;
            Cm180Quantidade.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label18.Location = new System.Drawing.Point(12, 119);
            label18.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label18.Name = "label18";
            label18.Size = new System.Drawing.Size(84, 13);
            label18.TabIndex = 33;
            label18.Text = "Últimos 180 dias";
            // 
            // Cm30Media
            // 
            Cm30Media.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            Cm30Media.Location = new System.Drawing.Point(182, 93);
            Cm30Media.MaxLength = 16;
            Cm30Media.Name = "Cm30Media";
            Cm30Media.ReadOnly = true;
            Cm30Media.Size = new System.Drawing.Size(78, 22);
            Cm30Media.TabIndex = 32;
            Cm30Media.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Cm30Quantidade
            // 
            Cm30Quantidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            Cm30Quantidade.Location = new System.Drawing.Point(98, 93);
            Cm30Quantidade.MaxLength = 16;
            Cm30Quantidade.Name = "Cm30Quantidade";
            Cm30Quantidade.ReadOnly = true;
            Cm30Quantidade.Size = new System.Drawing.Size(78, 22);
            Cm30Quantidade.TabIndex = 31;
            Cm30Quantidade.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label17.Location = new System.Drawing.Point(12, 97);
            label17.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label17.Name = "label17";
            label17.Size = new System.Drawing.Size(78, 13);
            label17.TabIndex = 30;
            label17.Text = "Últimos 30 dias";
            // 
            // Cm7Media
            // 
            Cm7Media.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            Cm7Media.Location = new System.Drawing.Point(182, 71);
            Cm7Media.MaxLength = 16;
            Cm7Media.Name = "Cm7Media";
            Cm7Media.ReadOnly = true;
            Cm7Media.Size = new System.Drawing.Size(78, 22);
            Cm7Media.TabIndex = 29;
            Cm7Media.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Cm7Quantidade
            // 
            Cm7Quantidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            Cm7Quantidade.Location = new System.Drawing.Point(98, 71);
            Cm7Quantidade.MaxLength = 16;
            Cm7Quantidade.Name = "Cm7Quantidade";
            Cm7Quantidade.ReadOnly = true;
            Cm7Quantidade.Size = new System.Drawing.Size(78, 22);
            Cm7Quantidade.TabIndex = 28;
            Cm7Quantidade.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label16.Location = new System.Drawing.Point(12, 75);
            label16.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label16.Name = "label16";
            label16.Size = new System.Drawing.Size(72, 13);
            label16.TabIndex = 27;
            label16.Text = "Últimos 7 dias";
            // 
            // CmHojeMedia
            // 
            CmHojeMedia.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmHojeMedia.Location = new System.Drawing.Point(182, 49);
            CmHojeMedia.MaxLength = 16;
            CmHojeMedia.Name = "CmHojeMedia";
            CmHojeMedia.ReadOnly = true;
            CmHojeMedia.Size = new System.Drawing.Size(78, 22);
            CmHojeMedia.TabIndex = 26;
            CmHojeMedia.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmHojeQuantidade
            // 
            CmHojeQuantidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmHojeQuantidade.Location = new System.Drawing.Point(98, 49);
            CmHojeQuantidade.MaxLength = 16;
            CmHojeQuantidade.Name = "CmHojeQuantidade";
            CmHojeQuantidade.ReadOnly = true;
            CmHojeQuantidade.Size = new System.Drawing.Size(78, 22);
            CmHojeQuantidade.TabIndex = 25;
            CmHojeQuantidade.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label14.Location = new System.Drawing.Point(12, 53);
            label14.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label14.Name = "label14";
            label14.Size = new System.Drawing.Size(29, 13);
            label14.TabIndex = 24;
            label14.Text = "Hoje";
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(CmUltimaCompraCodigoNoFornecedor);
            groupBox2.Controls.Add(label24);
            groupBox2.Controls.Add(CmUltimaCompraFornecedor);
            groupBox2.Controls.Add(label23);
            groupBox2.Controls.Add(CmUltimaCompraVrUnitario);
            groupBox2.Controls.Add(label22);
            groupBox2.Controls.Add(CmUltimaCompraData);
            groupBox2.Controls.Add(label21);
            groupBox2.Controls.Add(CmUltimaCompraQuantidade);
            groupBox2.Controls.Add(label20);
            groupBox2.Controls.Add(CmUltimaCompraUnidade);
            groupBox2.Controls.Add(CmEmbalagem);
            groupBox2.Controls.Add(label27);
            groupBox2.Controls.Add(CmUltimaCompraCSTEntrada);
            groupBox2.Controls.Add(label25);
            groupBox2.Location = new System.Drawing.Point(321, 13);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(354, 178);
            groupBox2.TabIndex = 38;
            groupBox2.TabStop = false;
            groupBox2.Text = "Última Compra";
            // 
            // CmUltimaCompraCodigoNoFornecedor
            // 
            CmUltimaCompraCodigoNoFornecedor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmUltimaCompraCodigoNoFornecedor.Location = new System.Drawing.Point(116, 141);
            CmUltimaCompraCodigoNoFornecedor.MaxLength = 16;
            CmUltimaCompraCodigoNoFornecedor.Name = "CmUltimaCompraCodigoNoFornecedor";
            CmUltimaCompraCodigoNoFornecedor.ReadOnly = true;
            CmUltimaCompraCodigoNoFornecedor.Size = new System.Drawing.Size(221, 22);
            CmUltimaCompraCodigoNoFornecedor.TabIndex = 52;
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label24.Location = new System.Drawing.Point(17, 146);
            label24.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label24.Name = "label24";
            label24.Size = new System.Drawing.Size(77, 13);
            label24.TabIndex = 51;
            label24.Text = "Cód no Fornec";
            // 
            // CmUltimaCompraFornecedor
            // 
            CmUltimaCompraFornecedor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmUltimaCompraFornecedor.Location = new System.Drawing.Point(115, 114);
            CmUltimaCompraFornecedor.MaxLength = 16;
            CmUltimaCompraFornecedor.Name = "CmUltimaCompraFornecedor";
            CmUltimaCompraFornecedor.ReadOnly = true;
            CmUltimaCompraFornecedor.Size = new System.Drawing.Size(222, 22);
            CmUltimaCompraFornecedor.TabIndex = 50;
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label23.Location = new System.Drawing.Point(17, 119);
            label23.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label23.Name = "label23";
            label23.Size = new System.Drawing.Size(61, 13);
            label23.TabIndex = 49;
            label23.Text = "Fornecedor";
            // 
            // CmUltimaCompraVrUnitario
            // 
            CmUltimaCompraVrUnitario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmUltimaCompraVrUnitario.Location = new System.Drawing.Point(115, 91);
            CmUltimaCompraVrUnitario.MaxLength = 16;
            CmUltimaCompraVrUnitario.Name = "CmUltimaCompraVrUnitario";
            CmUltimaCompraVrUnitario.ReadOnly = true;
            CmUltimaCompraVrUnitario.Size = new System.Drawing.Size(78, 22);
            CmUltimaCompraVrUnitario.TabIndex = 48;
            CmUltimaCompraVrUnitario.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label22.Location = new System.Drawing.Point(17, 92);
            label22.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label22.Name = "label22";
            label22.Size = new System.Drawing.Size(56, 13);
            label22.TabIndex = 47;
            label22.Text = "Vr Unitário";
            // 
            // CmUltimaCompraData
            // 
            CmUltimaCompraData.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmUltimaCompraData.Location = new System.Drawing.Point(115, 33);
            CmUltimaCompraData.MaxLength = 16;
            CmUltimaCompraData.Name = "CmUltimaCompraData";
            CmUltimaCompraData.ReadOnly = true;
            CmUltimaCompraData.Size = new System.Drawing.Size(78, 22);
            CmUltimaCompraData.TabIndex = 46;
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label21.Location = new System.Drawing.Point(17, 38);
            label21.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label21.Name = "label21";
            label21.Size = new System.Drawing.Size(30, 13);
            label21.TabIndex = 45;
            label21.Text = "Data";
            // 
            // CmUltimaCompraQuantidade
            // 
            CmUltimaCompraQuantidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmUltimaCompraQuantidade.Location = new System.Drawing.Point(115, 60);
            CmUltimaCompraQuantidade.MaxLength = 16;
            CmUltimaCompraQuantidade.Name = "CmUltimaCompraQuantidade";
            CmUltimaCompraQuantidade.ReadOnly = true;
            CmUltimaCompraQuantidade.Size = new System.Drawing.Size(78, 22);
            CmUltimaCompraQuantidade.TabIndex = 44;
            CmUltimaCompraQuantidade.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label20.Location = new System.Drawing.Point(17, 65);
            label20.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label20.Name = "label20";
            label20.Size = new System.Drawing.Size(62, 13);
            label20.TabIndex = 43;
            label20.Text = "Quantidade";
            // 
            // CmUltimaCompraUnidade
            // 
            CmUltimaCompraUnidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            CmUltimaCompraUnidade.Location = new System.Drawing.Point(208, 60);
            CmUltimaCompraUnidade.MaxLength = 16;
            CmUltimaCompraUnidade.Name = "CmUltimaCompraUnidade";
            CmUltimaCompraUnidade.ReadOnly = true;
            CmUltimaCompraUnidade.Size = new System.Drawing.Size(33, 22);
            CmUltimaCompraUnidade.TabIndex = 26;
            // 
            // CmEmbalagem
            // 
            CmEmbalagem.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmEmbalagem.Location = new System.Drawing.Point(277, 91);
            CmEmbalagem.MaxLength = 16;
            CmEmbalagem.Name = "CmEmbalagem";
            CmEmbalagem.ReadOnly = true;
            CmEmbalagem.Size = new System.Drawing.Size(61, 22);
            CmEmbalagem.TabIndex = 42;
            CmEmbalagem.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label27
            // 
            label27.AutoSize = true;
            label27.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label27.Location = new System.Drawing.Point(204, 96);
            label27.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label27.Name = "label27";
            label27.Size = new System.Drawing.Size(62, 13);
            label27.TabIndex = 41;
            label27.Text = "Embalagem";
            // 
            // CmUltimaCompraCSTEntrada
            // 
            CmUltimaCompraCSTEntrada.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmUltimaCompraCSTEntrada.Location = new System.Drawing.Point(277, 33);
            CmUltimaCompraCSTEntrada.MaxLength = 16;
            CmUltimaCompraCSTEntrada.Name = "CmUltimaCompraCSTEntrada";
            CmUltimaCompraCSTEntrada.ReadOnly = true;
            CmUltimaCompraCSTEntrada.Size = new System.Drawing.Size(61, 22);
            CmUltimaCompraCSTEntrada.TabIndex = 37;
            // 
            // label25
            // 
            label25.AutoSize = true;
            label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label25.Location = new System.Drawing.Point(204, 38);
            label25.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label25.Name = "label25";
            label25.Size = new System.Drawing.Size(68, 13);
            label25.TabIndex = 36;
            label25.Text = "CST Entrada";
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(CmMarkup);
            groupBox3.Controls.Add(CmMargemLiquida);
            groupBox3.Controls.Add(label40);
            groupBox3.Controls.Add(CmMargemBruta);
            groupBox3.Controls.Add(label34);
            groupBox3.Controls.Add(CmRelEstoqueVenda);
            groupBox3.Controls.Add(label35);
            groupBox3.Controls.Add(CmCompraSugerida);
            groupBox3.Controls.Add(label36);
            groupBox3.Controls.Add(CmMinimoDefinido);
            groupBox3.Controls.Add(label37);
            groupBox3.Controls.Add(CmMinimoSugerido);
            groupBox3.Controls.Add(label38);
            groupBox3.Controls.Add(CmEstoqueLiquido);
            groupBox3.Controls.Add(label33);
            groupBox3.Controls.Add(CmPedidosASair);
            groupBox3.Controls.Add(label30);
            groupBox3.Controls.Add(CmPedidosAChegar);
            groupBox3.Controls.Add(label29);
            groupBox3.Controls.Add(CmEstoque);
            groupBox3.Controls.Add(label28);
            groupBox3.Controls.Add(label26);
            groupBox3.Controls.Add(CmPrecoVenda1);
            groupBox3.Controls.Add(label39);
            groupBox3.Location = new System.Drawing.Point(715, 13);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(443, 178);
            groupBox3.TabIndex = 65;
            groupBox3.TabStop = false;
            groupBox3.Text = "Métricas";
            // 
            // CmMarkup
            // 
            CmMarkup.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmMarkup.Location = new System.Drawing.Point(126, 26);
            CmMarkup.MaxLength = 16;
            CmMarkup.Name = "CmMarkup";
            CmMarkup.ReadOnly = true;
            CmMarkup.Size = new System.Drawing.Size(78, 22);
            CmMarkup.TabIndex = 85;
            CmMarkup.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmMargemLiquida
            // 
            CmMargemLiquida.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmMargemLiquida.Location = new System.Drawing.Point(349, 145);
            CmMargemLiquida.MaxLength = 16;
            CmMargemLiquida.Name = "CmMargemLiquida";
            CmMargemLiquida.ReadOnly = true;
            CmMargemLiquida.Size = new System.Drawing.Size(78, 22);
            CmMargemLiquida.TabIndex = 84;
            CmMargemLiquida.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label40
            // 
            label40.AutoSize = true;
            label40.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label40.Location = new System.Drawing.Point(236, 149);
            label40.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label40.Name = "label40";
            label40.Size = new System.Drawing.Size(84, 13);
            label40.TabIndex = 83;
            label40.Text = "Margem Líquida";
            // 
            // CmMargemBruta
            // 
            CmMargemBruta.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmMargemBruta.Location = new System.Drawing.Point(349, 123);
            CmMargemBruta.MaxLength = 16;
            CmMargemBruta.Name = "CmMargemBruta";
            CmMargemBruta.ReadOnly = true;
            CmMargemBruta.Size = new System.Drawing.Size(78, 22);
            CmMargemBruta.TabIndex = 82;
            CmMargemBruta.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label34
            // 
            label34.AutoSize = true;
            label34.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label34.Location = new System.Drawing.Point(236, 127);
            label34.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label34.Name = "label34";
            label34.Size = new System.Drawing.Size(73, 13);
            label34.TabIndex = 81;
            label34.Text = "Margem Bruta";
            // 
            // CmRelEstoqueVenda
            // 
            CmRelEstoqueVenda.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmRelEstoqueVenda.Location = new System.Drawing.Point(349, 101);
            CmRelEstoqueVenda.MaxLength = 16;
            CmRelEstoqueVenda.Name = "CmRelEstoqueVenda";
            CmRelEstoqueVenda.ReadOnly = true;
            CmRelEstoqueVenda.Size = new System.Drawing.Size(78, 22);
            CmRelEstoqueVenda.TabIndex = 80;
            CmRelEstoqueVenda.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label35
            // 
            label35.AutoSize = true;
            label35.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label35.Location = new System.Drawing.Point(236, 105);
            label35.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label35.Name = "label35";
            label35.Size = new System.Drawing.Size(99, 13);
            label35.TabIndex = 79;
            label35.Text = "Rel Estoque Venda";
            // 
            // CmCompraSugerida
            // 
            CmCompraSugerida.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmCompraSugerida.Location = new System.Drawing.Point(349, 79);
            CmCompraSugerida.MaxLength = 16;
            CmCompraSugerida.Name = "CmCompraSugerida";
            CmCompraSugerida.ReadOnly = true;
            CmCompraSugerida.Size = new System.Drawing.Size(78, 22);
            CmCompraSugerida.TabIndex = 78;
            CmCompraSugerida.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label36
            // 
            label36.AutoSize = true;
            label36.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label36.Location = new System.Drawing.Point(236, 83);
            label36.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label36.Name = "label36";
            label36.Size = new System.Drawing.Size(88, 13);
            label36.TabIndex = 77;
            label36.Text = "Compra Sugerida";
            // 
            // CmMinimoDefinido
            // 
            CmMinimoDefinido.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmMinimoDefinido.Location = new System.Drawing.Point(349, 57);
            CmMinimoDefinido.MaxLength = 16;
            CmMinimoDefinido.Name = "CmMinimoDefinido";
            CmMinimoDefinido.ReadOnly = true;
            CmMinimoDefinido.Size = new System.Drawing.Size(78, 22);
            CmMinimoDefinido.TabIndex = 76;
            CmMinimoDefinido.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label37
            // 
            label37.AutoSize = true;
            label37.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label37.Location = new System.Drawing.Point(236, 61);
            label37.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label37.Name = "label37";
            label37.Size = new System.Drawing.Size(84, 13);
            label37.TabIndex = 75;
            label37.Text = "Mínimo Definido";
            // 
            // CmMinimoSugerido
            // 
            CmMinimoSugerido.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmMinimoSugerido.Location = new System.Drawing.Point(349, 35);
            CmMinimoSugerido.MaxLength = 16;
            CmMinimoSugerido.Name = "CmMinimoSugerido";
            CmMinimoSugerido.ReadOnly = true;
            CmMinimoSugerido.Size = new System.Drawing.Size(78, 22);
            CmMinimoSugerido.TabIndex = 74;
            CmMinimoSugerido.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label38
            // 
            label38.AutoSize = true;
            label38.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label38.Location = new System.Drawing.Point(236, 39);
            label38.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label38.Name = "label38";
            label38.Size = new System.Drawing.Size(87, 13);
            label38.TabIndex = 73;
            label38.Text = "Mínimo Sugerido";
            // 
            // CmEstoqueLiquido
            // 
            CmEstoqueLiquido.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmEstoqueLiquido.Location = new System.Drawing.Point(125, 146);
            CmEstoqueLiquido.MaxLength = 16;
            CmEstoqueLiquido.Name = "CmEstoqueLiquido";
            CmEstoqueLiquido.ReadOnly = true;
            CmEstoqueLiquido.Size = new System.Drawing.Size(78, 22);
            CmEstoqueLiquido.TabIndex = 72;
            CmEstoqueLiquido.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label33
            // 
            label33.AutoSize = true;
            label33.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label33.Location = new System.Drawing.Point(15, 150);
            label33.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label33.Name = "label33";
            label33.Size = new System.Drawing.Size(85, 13);
            label33.TabIndex = 71;
            label33.Text = "Estoque Líquido";
            // 
            // CmPedidosASair
            // 
            CmPedidosASair.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmPedidosASair.Location = new System.Drawing.Point(125, 124);
            CmPedidosASair.MaxLength = 16;
            CmPedidosASair.Name = "CmPedidosASair";
            CmPedidosASair.ReadOnly = true;
            CmPedidosASair.Size = new System.Drawing.Size(78, 22);
            CmPedidosASair.TabIndex = 70;
            CmPedidosASair.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label30
            // 
            label30.AutoSize = true;
            label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label30.Location = new System.Drawing.Point(15, 128);
            label30.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label30.Name = "label30";
            label30.Size = new System.Drawing.Size(75, 13);
            label30.TabIndex = 69;
            label30.Text = "Pedidos a Sair";
            // 
            // CmPedidosAChegar
            // 
            CmPedidosAChegar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmPedidosAChegar.Location = new System.Drawing.Point(125, 102);
            CmPedidosAChegar.MaxLength = 16;
            CmPedidosAChegar.Name = "CmPedidosAChegar";
            CmPedidosAChegar.ReadOnly = true;
            CmPedidosAChegar.Size = new System.Drawing.Size(78, 22);
            CmPedidosAChegar.TabIndex = 68;
            CmPedidosAChegar.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label29
            // 
            label29.AutoSize = true;
            label29.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label29.Location = new System.Drawing.Point(15, 106);
            label29.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label29.Name = "label29";
            label29.Size = new System.Drawing.Size(91, 13);
            label29.TabIndex = 67;
            label29.Text = "Pedidos a Chegar";
            // 
            // CmEstoque
            // 
            CmEstoque.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmEstoque.Location = new System.Drawing.Point(125, 80);
            CmEstoque.MaxLength = 16;
            CmEstoque.Name = "CmEstoque";
            CmEstoque.ReadOnly = true;
            CmEstoque.Size = new System.Drawing.Size(78, 22);
            CmEstoque.TabIndex = 66;
            CmEstoque.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label28
            // 
            label28.AutoSize = true;
            label28.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label28.Location = new System.Drawing.Point(15, 84);
            label28.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label28.Name = "label28";
            label28.Size = new System.Drawing.Size(46, 13);
            label28.TabIndex = 65;
            label28.Text = "Estoque";
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label26.Location = new System.Drawing.Point(15, 31);
            label26.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label26.Name = "label26";
            label26.Size = new System.Drawing.Size(43, 13);
            label26.TabIndex = 39;
            label26.Text = "Markup";
            // 
            // CmPrecoVenda1
            // 
            CmPrecoVenda1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmPrecoVenda1.Location = new System.Drawing.Point(126, 48);
            CmPrecoVenda1.MaxLength = 16;
            CmPrecoVenda1.Name = "CmPrecoVenda1";
            CmPrecoVenda1.ReadOnly = true;
            CmPrecoVenda1.Size = new System.Drawing.Size(78, 22);
            CmPrecoVenda1.TabIndex = 52;
            CmPrecoVenda1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label39
            // 
            label39.AutoSize = true;
            label39.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label39.Location = new System.Drawing.Point(15, 53);
            label39.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label39.Name = "label39";
            label39.Size = new System.Drawing.Size(78, 13);
            label39.TabIndex = 51;
            label39.Text = "Preço Venda 1";
            // 
            // tabPage1
            // 
            tabPage1.Controls.Add(label2);
            tabPage1.Controls.Add(CmTransportadoraNome);
            tabPage1.Controls.Add(CmDados);
            tabPage1.Controls.Add(CmDataEntrega);
            tabPage1.Controls.Add(CmData);
            tabPage1.Controls.Add(CmFilial);
            tabPage1.Controls.Add(CmCFOP);
            tabPage1.Controls.Add(CmCCustos);
            tabPage1.Controls.Add(CmTransacao);
            tabPage1.Controls.Add(CmCompradores);
            tabPage1.Controls.Add(CmNaturezas);
            tabPage1.Controls.Add(CmGerarPedido);
            tabPage1.Controls.Add(label46);
            tabPage1.Controls.Add(CmTransportadora);
            tabPage1.Controls.Add(label47);
            tabPage1.Controls.Add(label48);
            tabPage1.Controls.Add(label49);
            tabPage1.Controls.Add(label50);
            tabPage1.Controls.Add(label41);
            tabPage1.Controls.Add(label42);
            tabPage1.Controls.Add(label43);
            tabPage1.Controls.Add(label44);
            tabPage1.Controls.Add(CmFornecedorPedido);
            tabPage1.Controls.Add(label45);
            tabPage1.Location = new System.Drawing.Point(4, 28);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new System.Windows.Forms.Padding(3);
            tabPage1.Size = new System.Drawing.Size(1170, 209);
            tabPage1.TabIndex = 2;
            tabPage1.Text = "Pedido";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.BackColor = System.Drawing.SystemColors.Control;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label2.Location = new System.Drawing.Point(927, 77);
            label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(237, 40);
            label2.TabIndex = 80;
            label2.Text = "O itens do pedido serão aqueles\r\nda aba 'A Repor'.\r\n";
            // 
            // CmTransportadoraNome
            // 
            CmTransportadoraNome.AutoSize = true;
            CmTransportadoraNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmTransportadoraNome.Location = new System.Drawing.Point(234, 86);
            CmTransportadoraNome.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            CmTransportadoraNome.Name = "CmTransportadoraNome";
            CmTransportadoraNome.Size = new System.Drawing.Size(79, 13);
            CmTransportadoraNome.TabIndex = 21;
            CmTransportadoraNome.Text = "Transportadora";
            // 
            // CmDados
            // 
            CmDados.AutoSize = true;
            CmDados.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmDados.Location = new System.Drawing.Point(234, 59);
            CmDados.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            CmDados.Name = "CmDados";
            CmDados.Size = new System.Drawing.Size(61, 13);
            CmDados.TabIndex = 14;
            CmDados.Text = "Fornecedor";
            // 
            // CmDataEntrega
            // 
            CmDataEntrega.CustomFormat = "";
            CmDataEntrega.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDataEntrega.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            CmDataEntrega.Location = new System.Drawing.Point(111, 165);
            CmDataEntrega.Name = "CmDataEntrega";
            CmDataEntrega.Size = new System.Drawing.Size(120, 21);
            CmDataEntrega.TabIndex = 11;
            CmDataEntrega.ValueChanged += EvPularCamposDataDateTimePicker;
            CmDataEntrega.Leave += CmDataEntrega_Leave;
            // 
            // CmData
            // 
            CmData.CustomFormat = "";
            CmData.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmData.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            CmData.Location = new System.Drawing.Point(111, 138);
            CmData.Name = "CmData";
            CmData.Size = new System.Drawing.Size(120, 21);
            CmData.TabIndex = 9;
            CmData.ValueChanged += EvPularCamposDataDateTimePicker;
            CmData.Leave += CmData_Leave;
            // 
            // CmFilial
            // 
            CmFilial.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmFilial.DisplayMember = "None";
            CmFilial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmFilial.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmFilial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmFilial.FormattingEnabled = true;
            CmFilial.Location = new System.Drawing.Point(111, 26);
            CmFilial.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmFilial.Name = "CmFilial";
            CmFilial.Size = new System.Drawing.Size(260, 23);
            CmFilial.TabIndex = 1;
            // 
            // CmCFOP
            // 
            CmCFOP.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmCFOP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmCFOP.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmCFOP.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmCFOP.FormattingEnabled = true;
            CmCFOP.Location = new System.Drawing.Point(487, 109);
            CmCFOP.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmCFOP.Name = "CmCFOP";
            CmCFOP.Size = new System.Drawing.Size(260, 23);
            CmCFOP.TabIndex = 16;
            CmCFOP.Leave += cmCFOP_Leave;
            // 
            // CmCCustos
            // 
            CmCCustos.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmCCustos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmCCustos.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmCCustos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmCCustos.FormattingEnabled = true;
            CmCCustos.Location = new System.Drawing.Point(111, 109);
            CmCCustos.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmCCustos.Name = "CmCCustos";
            CmCCustos.Size = new System.Drawing.Size(260, 23);
            CmCCustos.TabIndex = 7;
            CmCCustos.Leave += CmCCustos_Leave;
            // 
            // CmTransacao
            // 
            CmTransacao.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmTransacao.DisplayMember = "None";
            CmTransacao.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmTransacao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmTransacao.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmTransacao.FormattingEnabled = true;
            CmTransacao.Location = new System.Drawing.Point(487, 164);
            CmTransacao.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmTransacao.Name = "CmTransacao";
            CmTransacao.Size = new System.Drawing.Size(260, 23);
            CmTransacao.TabIndex = 20;
            CmTransacao.Leave += CmOperacao_Leave;
            // 
            // CmCompradores
            // 
            CmCompradores.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmCompradores.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmCompradores.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmCompradores.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmCompradores.FormattingEnabled = true;
            CmCompradores.Location = new System.Drawing.Point(487, 26);
            CmCompradores.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmCompradores.Name = "CmCompradores";
            CmCompradores.Size = new System.Drawing.Size(260, 23);
            CmCompradores.TabIndex = 13;
            // 
            // CmNaturezas
            // 
            CmNaturezas.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmNaturezas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CmNaturezas.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            CmNaturezas.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmNaturezas.FormattingEnabled = true;
            CmNaturezas.Location = new System.Drawing.Point(487, 137);
            CmNaturezas.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmNaturezas.Name = "CmNaturezas";
            CmNaturezas.Size = new System.Drawing.Size(260, 23);
            CmNaturezas.TabIndex = 18;
            CmNaturezas.Leave += cmNatureza_Leave;
            // 
            // CmGerarPedido
            // 
            CmGerarPedido.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            CmGerarPedido.Image = Properties.Resources.Start;
            CmGerarPedido.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmGerarPedido.Location = new System.Drawing.Point(1014, 131);
            CmGerarPedido.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmGerarPedido.Name = "CmGerarPedido";
            CmGerarPedido.Size = new System.Drawing.Size(151, 69);
            CmGerarPedido.TabIndex = 0;
            CmGerarPedido.Text = "Gerar Pedido";
            CmGerarPedido.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmGerarPedido.UseVisualStyleBackColor = true;
            CmGerarPedido.Click += CmGerarPedido_Click;
            // 
            // label46
            // 
            label46.AutoSize = true;
            label46.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label46.Location = new System.Drawing.Point(401, 114);
            label46.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label46.Name = "label46";
            label46.Size = new System.Drawing.Size(35, 13);
            label46.TabIndex = 15;
            label46.Text = "CFOP";
            // 
            // CmTransportadora
            // 
            CmTransportadora.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmTransportadora.Location = new System.Drawing.Point(111, 82);
            CmTransportadora.MaxLength = 6;
            CmTransportadora.Name = "CmTransportadora";
            CmTransportadora.Size = new System.Drawing.Size(109, 21);
            CmTransportadora.TabIndex = 5;
            CmTransportadora.KeyDown += CmTransportadora_KeyDown;
            CmTransportadora.Leave += CmTransportadora_Leave;
            // 
            // label47
            // 
            label47.AutoSize = true;
            label47.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label47.Location = new System.Drawing.Point(11, 86);
            label47.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label47.Name = "label47";
            label47.Size = new System.Drawing.Size(79, 13);
            label47.TabIndex = 4;
            label47.Text = "Transportadora";
            // 
            // label48
            // 
            label48.AutoSize = true;
            label48.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label48.Location = new System.Drawing.Point(401, 142);
            label48.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label48.Name = "label48";
            label48.Size = new System.Drawing.Size(50, 13);
            label48.TabIndex = 17;
            label48.Text = "Natureza";
            // 
            // label49
            // 
            label49.AutoSize = true;
            label49.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label49.Location = new System.Drawing.Point(401, 31);
            label49.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label49.Name = "label49";
            label49.Size = new System.Drawing.Size(58, 13);
            label49.TabIndex = 12;
            label49.Text = "Comprador";
            // 
            // label50
            // 
            label50.AutoSize = true;
            label50.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label50.Location = new System.Drawing.Point(11, 169);
            label50.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label50.Name = "label50";
            label50.Size = new System.Drawing.Size(85, 13);
            label50.TabIndex = 10;
            label50.Text = "Data de Entrega";
            // 
            // label41
            // 
            label41.AutoSize = true;
            label41.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label41.Location = new System.Drawing.Point(11, 142);
            label41.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label41.Name = "label41";
            label41.Size = new System.Drawing.Size(81, 13);
            label41.TabIndex = 8;
            label41.Text = "Data do Pedido";
            // 
            // label42
            // 
            label42.AutoSize = true;
            label42.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label42.Location = new System.Drawing.Point(11, 114);
            label42.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label42.Name = "label42";
            label42.Size = new System.Drawing.Size(59, 13);
            label42.TabIndex = 6;
            label42.Text = "C de Custo";
            // 
            // label43
            // 
            label43.AutoSize = true;
            label43.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label43.Location = new System.Drawing.Point(401, 169);
            label43.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label43.Name = "label43";
            label43.Size = new System.Drawing.Size(58, 13);
            label43.TabIndex = 19;
            label43.Text = "Transação";
            // 
            // label44
            // 
            label44.AutoSize = true;
            label44.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label44.Location = new System.Drawing.Point(11, 31);
            label44.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label44.Name = "label44";
            label44.Size = new System.Drawing.Size(27, 13);
            label44.TabIndex = 0;
            label44.Text = "Filial";
            // 
            // CmFornecedorPedido
            // 
            CmFornecedorPedido.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmFornecedorPedido.Location = new System.Drawing.Point(111, 55);
            CmFornecedorPedido.MaxLength = 6;
            CmFornecedorPedido.Name = "CmFornecedorPedido";
            CmFornecedorPedido.Size = new System.Drawing.Size(108, 21);
            CmFornecedorPedido.TabIndex = 3;
            CmFornecedorPedido.KeyDown += CmFornecedorPedido_KeyDown;
            CmFornecedorPedido.Leave += cmAgente_Leave;
            // 
            // label45
            // 
            label45.AutoSize = true;
            label45.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label45.Location = new System.Drawing.Point(11, 59);
            label45.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label45.Name = "label45";
            label45.Size = new System.Drawing.Size(61, 13);
            label45.TabIndex = 2;
            label45.Text = "Fornecedor";
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(GridExtrato);
            tabPage2.Location = new System.Drawing.Point(4, 28);
            tabPage2.Name = "tabPage2";
            tabPage2.Padding = new System.Windows.Forms.Padding(3);
            tabPage2.Size = new System.Drawing.Size(1170, 209);
            tabPage2.TabIndex = 3;
            tabPage2.Text = "Extrato";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // GridExtrato
            // 
            GridExtrato.AccessibleName = "Table";
            GridExtrato.AllowEditing = false;
            GridExtrato.AllowFiltering = true;
            GridExtrato.AllowResizingColumns = true;
            GridExtrato.AllowStandardTab = true;
            GridExtrato.AutoGenerateColumns = false;
            GridExtrato.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridExtrato.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            GridExtrato.HeaderRowHeight = 25;
            GridExtrato.Location = new System.Drawing.Point(5, 2);
            GridExtrato.Name = "GridExtrato";
            GridExtrato.RowHeaderWidth = 20D;
            GridExtrato.RowHeight = 20;
            GridExtrato.Size = new System.Drawing.Size(1161, 204);
            GridExtrato.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridExtrato.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridExtrato.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridExtrato.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridExtrato.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridExtrato.TabIndex = 80;
            GridExtrato.Text = "Grid";
            // 
            // CmAbaFornecedores
            // 
            CmAbaFornecedores.Controls.Add(GridFornecedores);
            CmAbaFornecedores.Location = new System.Drawing.Point(4, 28);
            CmAbaFornecedores.Name = "CmAbaFornecedores";
            CmAbaFornecedores.Padding = new System.Windows.Forms.Padding(3);
            CmAbaFornecedores.Size = new System.Drawing.Size(1170, 209);
            CmAbaFornecedores.TabIndex = 4;
            CmAbaFornecedores.Text = "Fornecedores";
            CmAbaFornecedores.UseVisualStyleBackColor = true;
            // 
            // GridFornecedores
            // 
            GridFornecedores.AccessibleName = "Table";
            GridFornecedores.AllowEditing = false;
            GridFornecedores.AllowFiltering = true;
            GridFornecedores.AllowResizingColumns = true;
            GridFornecedores.AllowStandardTab = true;
            GridFornecedores.AutoGenerateColumns = false;
            GridFornecedores.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridFornecedores.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            GridFornecedores.HeaderRowHeight = 25;
            GridFornecedores.Location = new System.Drawing.Point(3, 2);
            GridFornecedores.Name = "GridFornecedores";
            GridFornecedores.RowHeaderWidth = 20D;
            GridFornecedores.RowHeight = 20;
            GridFornecedores.Size = new System.Drawing.Size(1161, 204);
            GridFornecedores.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridFornecedores.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridFornecedores.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridFornecedores.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridFornecedores.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridFornecedores.TabIndex = 79;
            GridFornecedores.Text = "Grid";
            // 
            // TabAbaPropostas
            // 
            TabAbaPropostas.Controls.Add(GridPropostas);
            TabAbaPropostas.Location = new System.Drawing.Point(4, 28);
            TabAbaPropostas.Name = "TabAbaPropostas";
            TabAbaPropostas.Padding = new System.Windows.Forms.Padding(3);
            TabAbaPropostas.Size = new System.Drawing.Size(1170, 209);
            TabAbaPropostas.TabIndex = 5;
            TabAbaPropostas.Text = "Propostas";
            TabAbaPropostas.UseVisualStyleBackColor = true;
            // 
            // GridPropostas
            // 
            GridPropostas.AccessibleName = "Table";
            GridPropostas.AllowEditing = false;
            GridPropostas.AllowFiltering = true;
            GridPropostas.AllowResizingColumns = true;
            GridPropostas.AllowStandardTab = true;
            GridPropostas.AutoGenerateColumns = false;
            GridPropostas.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridPropostas.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            GridPropostas.HeaderRowHeight = 25;
            GridPropostas.Location = new System.Drawing.Point(5, 3);
            GridPropostas.Name = "GridPropostas";
            GridPropostas.RowHeaderWidth = 20D;
            GridPropostas.RowHeight = 20;
            GridPropostas.Size = new System.Drawing.Size(1161, 201);
            GridPropostas.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridPropostas.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridPropostas.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridPropostas.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridPropostas.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridPropostas.TabIndex = 80;
            GridPropostas.Text = "Grid";
            // 
            // tabPage5
            // 
            tabPage5.Controls.Add(label66);
            tabPage5.Controls.Add(CmPrecoCompra);
            tabPage5.Controls.Add(CmOutrosNome);
            tabPage5.Controls.Add(CmOutros);
            tabPage5.Controls.Add(CmCOFINSNome);
            tabPage5.Controls.Add(CmCOFINS);
            tabPage5.Controls.Add(CmPISNome);
            tabPage5.Controls.Add(CmPIS);
            tabPage5.Controls.Add(CmMVANome);
            tabPage5.Controls.Add(CmMVA);
            tabPage5.Controls.Add(CmSTNome);
            tabPage5.Controls.Add(CmST);
            tabPage5.Controls.Add(CmICMSNome);
            tabPage5.Controls.Add(CmICMS);
            tabPage5.Controls.Add(CmIPINome);
            tabPage5.Controls.Add(CmIPI);
            tabPage5.Controls.Add(CmCustoFixoNome);
            tabPage5.Controls.Add(CmCustoFixo);
            tabPage5.Controls.Add(CmComissaoNome);
            tabPage5.Controls.Add(CmComissao);
            tabPage5.Controls.Add(label51);
            tabPage5.Controls.Add(label52);
            tabPage5.Controls.Add(label53);
            tabPage5.Controls.Add(label54);
            tabPage5.Controls.Add(label55);
            tabPage5.Controls.Add(label56);
            tabPage5.Controls.Add(CmPrecoVenda);
            tabPage5.Controls.Add(CmImpostoCredito);
            tabPage5.Controls.Add(CmMargemLiquida2);
            tabPage5.Controls.Add(CmDescontos);
            tabPage5.Controls.Add(CmAcrescimos);
            tabPage5.Controls.Add(CmImpostoDebito);
            tabPage5.Location = new System.Drawing.Point(4, 28);
            tabPage5.Name = "tabPage5";
            tabPage5.Padding = new System.Windows.Forms.Padding(3);
            tabPage5.Size = new System.Drawing.Size(1170, 209);
            tabPage5.TabIndex = 6;
            tabPage5.Text = "Cálculo Reverso";
            tabPage5.UseVisualStyleBackColor = true;
            // 
            // label66
            // 
            label66.AutoSize = true;
            label66.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label66.Location = new System.Drawing.Point(900, 161);
            label66.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label66.Name = "label66";
            label66.Size = new System.Drawing.Size(127, 13);
            label66.TabIndex = 30;
            label66.Text = "Preço de Compra Inverso";
            // 
            // CmPrecoCompra
            // 
            CmPrecoCompra.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmPrecoCompra.Location = new System.Drawing.Point(1033, 157);
            CmPrecoCompra.MaxLength = 16;
            CmPrecoCompra.Name = "CmPrecoCompra";
            CmPrecoCompra.ReadOnly = true;
            CmPrecoCompra.Size = new System.Drawing.Size(78, 22);
            CmPrecoCompra.TabIndex = 31;
            CmPrecoCompra.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmOutrosNome
            // 
            CmOutrosNome.AutoSize = true;
            CmOutrosNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmOutrosNome.Location = new System.Drawing.Point(650, 141);
            CmOutrosNome.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            CmOutrosNome.Name = "CmOutrosNome";
            CmOutrosNome.Size = new System.Drawing.Size(64, 13);
            CmOutrosNome.TabIndex = 28;
            CmOutrosNome.Text = "% de Outros";
            // 
            // CmOutros
            // 
            CmOutros.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmOutros.Location = new System.Drawing.Point(742, 137);
            CmOutros.MaxLength = 16;
            CmOutros.Name = "CmOutros";
            CmOutros.Size = new System.Drawing.Size(78, 22);
            CmOutros.TabIndex = 29;
            CmOutros.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmOutros.Leave += CmInverso_Click;
            // 
            // CmCOFINSNome
            // 
            CmCOFINSNome.AutoSize = true;
            CmCOFINSNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmCOFINSNome.Location = new System.Drawing.Point(650, 116);
            CmCOFINSNome.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            CmCOFINSNome.Name = "CmCOFINSNome";
            CmCOFINSNome.Size = new System.Drawing.Size(72, 13);
            CmCOFINSNome.TabIndex = 26;
            CmCOFINSNome.Text = "% de COFINS";
            // 
            // CmCOFINS
            // 
            CmCOFINS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmCOFINS.Location = new System.Drawing.Point(742, 112);
            CmCOFINS.MaxLength = 16;
            CmCOFINS.Name = "CmCOFINS";
            CmCOFINS.Size = new System.Drawing.Size(78, 22);
            CmCOFINS.TabIndex = 27;
            CmCOFINS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmCOFINS.Leave += CmInverso_Click;
            // 
            // CmPISNome
            // 
            CmPISNome.AutoSize = true;
            CmPISNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmPISNome.Location = new System.Drawing.Point(650, 91);
            CmPISNome.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            CmPISNome.Name = "CmPISNome";
            CmPISNome.Size = new System.Drawing.Size(50, 13);
            CmPISNome.TabIndex = 24;
            CmPISNome.Text = "% de PIS";
            // 
            // CmPIS
            // 
            CmPIS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmPIS.Location = new System.Drawing.Point(742, 87);
            CmPIS.MaxLength = 16;
            CmPIS.Name = "CmPIS";
            CmPIS.Size = new System.Drawing.Size(78, 22);
            CmPIS.TabIndex = 25;
            CmPIS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmPIS.Leave += CmInverso_Click;
            // 
            // CmMVANome
            // 
            CmMVANome.AutoSize = true;
            CmMVANome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmMVANome.Location = new System.Drawing.Point(650, 66);
            CmMVANome.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            CmMVANome.Name = "CmMVANome";
            CmMVANome.Size = new System.Drawing.Size(56, 13);
            CmMVANome.TabIndex = 22;
            CmMVANome.Text = "% de MVA";
            // 
            // CmMVA
            // 
            CmMVA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmMVA.Location = new System.Drawing.Point(742, 62);
            CmMVA.MaxLength = 16;
            CmMVA.Name = "CmMVA";
            CmMVA.Size = new System.Drawing.Size(78, 22);
            CmMVA.TabIndex = 23;
            CmMVA.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmMVA.Leave += CmInverso_Click;
            // 
            // CmSTNome
            // 
            CmSTNome.AutoSize = true;
            CmSTNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmSTNome.Location = new System.Drawing.Point(650, 41);
            CmSTNome.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            CmSTNome.Name = "CmSTNome";
            CmSTNome.Size = new System.Drawing.Size(87, 13);
            CmSTNome.TabIndex = 20;
            CmSTNome.Text = "% de Subst. Trib.";
            // 
            // CmST
            // 
            CmST.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmST.Location = new System.Drawing.Point(742, 37);
            CmST.MaxLength = 16;
            CmST.Name = "CmST";
            CmST.Size = new System.Drawing.Size(78, 22);
            CmST.TabIndex = 21;
            CmST.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmST.Leave += CmInverso_Click;
            // 
            // CmICMSNome
            // 
            CmICMSNome.AutoSize = true;
            CmICMSNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmICMSNome.Location = new System.Drawing.Point(468, 141);
            CmICMSNome.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            CmICMSNome.Name = "CmICMSNome";
            CmICMSNome.Size = new System.Drawing.Size(59, 13);
            CmICMSNome.TabIndex = 18;
            CmICMSNome.Text = "% de ICMS";
            // 
            // CmICMS
            // 
            CmICMS.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmICMS.Location = new System.Drawing.Point(557, 137);
            CmICMS.MaxLength = 16;
            CmICMS.Name = "CmICMS";
            CmICMS.Size = new System.Drawing.Size(78, 22);
            CmICMS.TabIndex = 19;
            CmICMS.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmICMS.Leave += CmInverso_Click;
            // 
            // CmIPINome
            // 
            CmIPINome.AutoSize = true;
            CmIPINome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmIPINome.Location = new System.Drawing.Point(468, 116);
            CmIPINome.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            CmIPINome.Name = "CmIPINome";
            CmIPINome.Size = new System.Drawing.Size(31, 13);
            CmIPINome.TabIndex = 16;
            CmIPINome.Text = "% IPI";
            // 
            // CmIPI
            // 
            CmIPI.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmIPI.Location = new System.Drawing.Point(557, 112);
            CmIPI.MaxLength = 16;
            CmIPI.Name = "CmIPI";
            CmIPI.Size = new System.Drawing.Size(78, 22);
            CmIPI.TabIndex = 17;
            CmIPI.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmIPI.Leave += CmInverso_Click;
            // 
            // CmCustoFixoNome
            // 
            CmCustoFixoNome.AutoSize = true;
            CmCustoFixoNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmCustoFixoNome.Location = new System.Drawing.Point(468, 91);
            CmCustoFixoNome.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            CmCustoFixoNome.Name = "CmCustoFixoNome";
            CmCustoFixoNome.Size = new System.Drawing.Size(82, 13);
            CmCustoFixoNome.TabIndex = 14;
            CmCustoFixoNome.Text = "% de Custo Fixo";
            // 
            // CmCustoFixo
            // 
            CmCustoFixo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmCustoFixo.Location = new System.Drawing.Point(557, 87);
            CmCustoFixo.MaxLength = 16;
            CmCustoFixo.Name = "CmCustoFixo";
            CmCustoFixo.Size = new System.Drawing.Size(78, 22);
            CmCustoFixo.TabIndex = 15;
            CmCustoFixo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmCustoFixo.Leave += CmInverso_Click;
            // 
            // CmComissaoNome
            // 
            CmComissaoNome.AutoSize = true;
            CmComissaoNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            CmComissaoNome.Location = new System.Drawing.Point(468, 66);
            CmComissaoNome.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            CmComissaoNome.Name = "CmComissaoNome";
            CmComissaoNome.Size = new System.Drawing.Size(78, 13);
            CmComissaoNome.TabIndex = 12;
            CmComissaoNome.Text = "% de Comissão";
            // 
            // CmComissao
            // 
            CmComissao.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmComissao.Location = new System.Drawing.Point(557, 62);
            CmComissao.MaxLength = 16;
            CmComissao.Name = "CmComissao";
            CmComissao.Size = new System.Drawing.Size(78, 22);
            CmComissao.TabIndex = 13;
            CmComissao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmComissao.Leave += CmInverso_Click;
            // 
            // label51
            // 
            label51.AutoSize = true;
            label51.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label51.Location = new System.Drawing.Point(12, 41);
            label51.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label51.Name = "label51";
            label51.Size = new System.Drawing.Size(84, 13);
            label51.TabIndex = 0;
            label51.Text = "Preço de Venda";
            // 
            // label52
            // 
            label52.AutoSize = true;
            label52.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label52.Location = new System.Drawing.Point(233, 41);
            label52.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label52.Name = "label52";
            label52.Size = new System.Drawing.Size(100, 13);
            label52.TabIndex = 2;
            label52.Text = "% Imposto a Crédito";
            // 
            // label53
            // 
            label53.AutoSize = true;
            label53.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label53.Location = new System.Drawing.Point(468, 41);
            label53.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label53.Name = "label53";
            label53.Size = new System.Drawing.Size(84, 13);
            label53.TabIndex = 10;
            label53.Text = "Margem Líquida";
            // 
            // label54
            // 
            label54.AutoSize = true;
            label54.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label54.Location = new System.Drawing.Point(234, 116);
            label54.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label54.Name = "label54";
            label54.Size = new System.Drawing.Size(84, 13);
            label54.TabIndex = 8;
            label54.Text = "% de Descontos";
            // 
            // label55
            // 
            label55.AutoSize = true;
            label55.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label55.Location = new System.Drawing.Point(234, 91);
            label55.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label55.Name = "label55";
            label55.Size = new System.Drawing.Size(87, 13);
            label55.TabIndex = 6;
            label55.Text = "% de Acréscimos";
            // 
            // label56
            // 
            label56.AutoSize = true;
            label56.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            label56.Location = new System.Drawing.Point(234, 66);
            label56.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label56.Name = "label56";
            label56.Size = new System.Drawing.Size(98, 13);
            label56.TabIndex = 4;
            label56.Text = "% Imposto a Débito";
            // 
            // CmPrecoVenda
            // 
            CmPrecoVenda.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmPrecoVenda.Location = new System.Drawing.Point(109, 37);
            CmPrecoVenda.MaxLength = 16;
            CmPrecoVenda.Name = "CmPrecoVenda";
            CmPrecoVenda.ReadOnly = true;
            CmPrecoVenda.Size = new System.Drawing.Size(78, 22);
            CmPrecoVenda.TabIndex = 1;
            CmPrecoVenda.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmImpostoCredito
            // 
            CmImpostoCredito.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmImpostoCredito.Location = new System.Drawing.Point(344, 37);
            CmImpostoCredito.MaxLength = 16;
            CmImpostoCredito.Name = "CmImpostoCredito";
            CmImpostoCredito.Size = new System.Drawing.Size(78, 22);
            CmImpostoCredito.TabIndex = 3;
            CmImpostoCredito.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmImpostoCredito.Leave += CmInverso_Click;
            // 
            // CmMargemLiquida2
            // 
            CmMargemLiquida2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmMargemLiquida2.Location = new System.Drawing.Point(557, 37);
            CmMargemLiquida2.MaxLength = 16;
            CmMargemLiquida2.Name = "CmMargemLiquida2";
            CmMargemLiquida2.Size = new System.Drawing.Size(78, 22);
            CmMargemLiquida2.TabIndex = 11;
            CmMargemLiquida2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmMargemLiquida2.Leave += CmInverso_Click;
            // 
            // CmDescontos
            // 
            CmDescontos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmDescontos.Location = new System.Drawing.Point(344, 112);
            CmDescontos.MaxLength = 16;
            CmDescontos.Name = "CmDescontos";
            CmDescontos.Size = new System.Drawing.Size(78, 22);
            CmDescontos.TabIndex = 9;
            CmDescontos.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmDescontos.Leave += CmInverso_Click;
            // 
            // CmAcrescimos
            // 
            CmAcrescimos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmAcrescimos.Location = new System.Drawing.Point(344, 87);
            CmAcrescimos.MaxLength = 16;
            CmAcrescimos.Name = "CmAcrescimos";
            CmAcrescimos.Size = new System.Drawing.Size(78, 22);
            CmAcrescimos.TabIndex = 7;
            CmAcrescimos.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmAcrescimos.Leave += CmInverso_Click;
            // 
            // CmImpostoDebito
            // 
            CmImpostoDebito.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            CmImpostoDebito.Location = new System.Drawing.Point(344, 62);
            CmImpostoDebito.MaxLength = 16;
            CmImpostoDebito.Name = "CmImpostoDebito";
            CmImpostoDebito.Size = new System.Drawing.Size(78, 22);
            CmImpostoDebito.TabIndex = 5;
            CmImpostoDebito.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            CmImpostoDebito.Leave += CmInverso_Click;
            // 
            // TabAbaARepor
            // 
            TabAbaARepor.Controls.Add(CmGerarSolicitacoes);
            TabAbaARepor.Controls.Add(label1);
            TabAbaARepor.Controls.Add(GridReposicao);
            TabAbaARepor.Location = new System.Drawing.Point(4, 28);
            TabAbaARepor.Name = "TabAbaARepor";
            TabAbaARepor.Padding = new System.Windows.Forms.Padding(3);
            TabAbaARepor.Size = new System.Drawing.Size(1170, 209);
            TabAbaARepor.TabIndex = 7;
            TabAbaARepor.Text = "A Repor";
            TabAbaARepor.UseVisualStyleBackColor = true;
            // 
            // CmGerarSolicitacoes
            // 
            CmGerarSolicitacoes.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            CmGerarSolicitacoes.Image = Properties.Resources.Start;
            CmGerarSolicitacoes.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            CmGerarSolicitacoes.Location = new System.Drawing.Point(1020, 134);
            CmGerarSolicitacoes.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            CmGerarSolicitacoes.Name = "CmGerarSolicitacoes";
            CmGerarSolicitacoes.Size = new System.Drawing.Size(145, 70);
            CmGerarSolicitacoes.TabIndex = 80;
            CmGerarSolicitacoes.Text = "Gerar\r\nSolicitações";
            CmGerarSolicitacoes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            CmGerarSolicitacoes.UseVisualStyleBackColor = true;
            CmGerarSolicitacoes.Click += CmGerarSolicitacoes_Click;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.BackColor = System.Drawing.SystemColors.Control;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label1.Location = new System.Drawing.Point(890, 9);
            label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(267, 120);
            label1.TabIndex = 79;
            label1.Text = "As colunas Código, Nome, Unidade, \r\n'A Repor' e Observação podem ser\r\najustadas direto na grade.\r\n\r\nSolicitações com 'A Repor' zero \r\nNÃO serão gravadas.";
            // 
            // GridReposicao
            // 
            GridReposicao.AccessibleName = "Table";
            GridReposicao.AllowEditing = false;
            GridReposicao.AllowFiltering = true;
            GridReposicao.AllowResizingColumns = true;
            GridReposicao.AllowStandardTab = true;
            GridReposicao.AutoGenerateColumns = false;
            GridReposicao.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridReposicao.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            GridReposicao.HeaderRowHeight = 25;
            GridReposicao.Location = new System.Drawing.Point(4, 1);
            GridReposicao.Name = "GridReposicao";
            GridReposicao.RowHeaderWidth = 20D;
            GridReposicao.RowHeight = 20;
            GridReposicao.Size = new System.Drawing.Size(866, 205);
            GridReposicao.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridReposicao.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridReposicao.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridReposicao.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridReposicao.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridReposicao.TabIndex = 78;
            GridReposicao.Text = "Grid";
            // 
            // cmTip
            // 
            cmTip.IsBalloon = true;
            cmTip.ShowAlways = true;
            // 
            // CmErro
            // 
            CmErro.ContainerControl = this;
            // 
            // GridProdutos
            // 
            GridProdutos.AccessibleName = "Table";
            GridProdutos.AllowDraggingColumns = true;
            GridProdutos.AllowEditing = false;
            GridProdutos.AllowFiltering = true;
            GridProdutos.AllowResizingColumns = true;
            GridProdutos.AllowStandardTab = true;
            GridProdutos.AutoGenerateColumns = false;
            GridProdutos.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            GridProdutos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            GridProdutos.HeaderRowHeight = 25;
            GridProdutos.Location = new System.Drawing.Point(4, 278);
            GridProdutos.Name = "GridProdutos";
            GridProdutos.PreviewRowHeight = 42;
            GridProdutos.RowHeaderWidth = 20D;
            GridProdutos.RowHeight = 20;
            GridProdutos.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            GridProdutos.Size = new System.Drawing.Size(1177, 378);
            GridProdutos.Style.BorderColor = System.Drawing.Color.FromArgb(100, 100, 100);
            GridProdutos.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridProdutos.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridProdutos.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridProdutos.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(0, 120, 215);
            GridProdutos.SummaryCalculationMode = Syncfusion.Data.CalculationMode.OnDemandCaptionSummary;
            GridProdutos.TabIndex = 33;
            GridProdutos.Text = "Grid";
            GridProdutos.CellDoubleClick += GridProdutos_CellDoubleClick;
            // 
            // FmComprasNegociacao
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1184, 661);
            Controls.Add(GridProdutos);
            Controls.Add(CmTab);
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            Name = "FmComprasNegociacao";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Negociação de Compras          [FmComprasNegociacao]";
            Load += fm_Load;
            CmTab.ResumeLayout(false);
            CmAbaSelecao.ResumeLayout(false);
            CmAbaSelecao.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            CmTotais.ResumeLayout(false);
            CmTotais.PerformLayout();
            tabPageAComprar.ResumeLayout(false);
            tabPageAComprar.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)GridExtrato).EndInit();
            CmAbaFornecedores.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)GridFornecedores).EndInit();
            TabAbaPropostas.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)GridPropostas).EndInit();
            tabPage5.ResumeLayout(false);
            tabPage5.PerformLayout();
            TabAbaARepor.ResumeLayout(false);
            TabAbaARepor.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)GridReposicao).EndInit();
            ((System.ComponentModel.ISupportInitialize)CmErro).EndInit();
            ((System.ComponentModel.ISupportInitialize)GridProdutos).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
