#pragma warning disable CS1591, CS0108, CS0114, CS0169, CS1635, CS8625

namespace TortaVio.Cadastro
{
    public partial class FmProdutos : Form
    {
        private void InitializeComponentPart5()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FmProdutos));
            TabAbaMemoria.Controls.Add(label83);
            TabAbaMemoria.Controls.Add(CmPrazoEntregaInicial);
            TabAbaMemoria.Controls.Add(label88);
            TabAbaMemoria.Controls.Add(CmFracaoInicial);
            TabAbaMemoria.Controls.Add(CmCasasDecimaisInicial);
            TabAbaMemoria.Controls.Add(label54);
            TabAbaMemoria.Controls.Add(CmOrigemFiscalInicial);
            TabAbaMemoria.Controls.Add(label18);
            TabAbaMemoria.Controls.Add(CmIsencaoSTInicial);
            TabAbaMemoria.Controls.Add(CmOrgaoFiscalizadorInicial);
            TabAbaMemoria.Controls.Add(label19);
            TabAbaMemoria.Controls.Add(label21);
            TabAbaMemoria.Controls.Add(CmNatRecPISCOFINSInicial);
            TabAbaMemoria.Controls.Add(label23);
            TabAbaMemoria.Controls.Add(CmCodFiscalServicoInicial);
            TabAbaMemoria.Controls.Add(label25);
            TabAbaMemoria.Controls.Add(CmCodEnquadramentoIPIInicial);
            TabAbaMemoria.Controls.Add(label32);
            TabAbaMemoria.Controls.Add(CmCestInicial);
            TabAbaMemoria.Controls.Add(label33);
            TabAbaMemoria.Controls.Add(CmNCMInicial);
            TabAbaMemoria.Controls.Add(label34);
            TabAbaMemoria.Controls.Add(CmCodExcecaoIPIInicial);
            TabAbaMemoria.Controls.Add(label42);
            TabAbaMemoria.Controls.Add(CmCodTributacaoInicial);
            TabAbaMemoria.Controls.Add(label45);
            TabAbaMemoria.Controls.Add(CmMarcaInicial);
            TabAbaMemoria.Controls.Add(label46);
            TabAbaMemoria.Controls.Add(CmTipoInicial);
            TabAbaMemoria.Controls.Add(CmGruposPrecoInicial);
            TabAbaMemoria.Controls.Add(label47);
            TabAbaMemoria.Controls.Add(label48);
            TabAbaMemoria.Controls.Add(CmCategoriaInicial);
            TabAbaMemoria.Controls.Add(CmFornecedorInicial);
            TabAbaMemoria.Controls.Add(label49);
            TabAbaMemoria.Controls.Add(label51);
            TabAbaMemoria.Controls.Add(CmNaturezaInicial);
            TabAbaMemoria.Controls.Add(label52);
            TabAbaMemoria.Controls.Add(CmUnidadeInicial);
            TabAbaMemoria.Location = new System.Drawing.Point(4, 28);
            TabAbaMemoria.Margin = new System.Windows.Forms.Padding(2);
            TabAbaMemoria.Name = "TabAbaMemoria";
            TabAbaMemoria.Padding = new System.Windows.Forms.Padding(2);
            TabAbaMemoria.Size = new System.Drawing.Size(1169, 525);
            TabAbaMemoria.TabIndex = 10;
            TabAbaMemoria.Text = "Memória";
            TabAbaMemoria.UseVisualStyleBackColor = true;
            // 
            // BtGravarMemoria
            // 
            BtGravarMemoria.BackColor = System.Drawing.SystemColors.ButtonFace;
            BtGravarMemoria.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            BtGravarMemoria.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            BtGravarMemoria.Image = Properties.Resources.Memoria;
            BtGravarMemoria.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            BtGravarMemoria.Location = new System.Drawing.Point(897, 446);
            BtGravarMemoria.Margin = new System.Windows.Forms.Padding(2);
            BtGravarMemoria.Name = "BtGravarMemoria";
            BtGravarMemoria.Size = new System.Drawing.Size(90, 64);
            BtGravarMemoria.TabIndex = 120;
            BtGravarMemoria.Text = "Memória";
            BtGravarMemoria.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            BtGravarMemoria.UseVisualStyleBackColor = false;
            BtGravarMemoria.Click += BtGravarMemoria_Click;
            // 
            // CmCSTSaidaInicial
            // 
            CmCSTSaidaInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmCSTSaidaInicial.Location = new System.Drawing.Point(168, 399);
            CmCSTSaidaInicial.Margin = new System.Windows.Forms.Padding(2);
            CmCSTSaidaInicial.MaxLength = 4;
            CmCSTSaidaInicial.Name = "CmCSTSaidaInicial";
            CmCSTSaidaInicial.Size = new System.Drawing.Size(77, 21);
            CmCSTSaidaInicial.TabIndex = 119;
            CmCSTSaidaInicial.TabStop = false;
            // 
            // label93
            // 
            label93.AutoSize = true;
            label93.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label93.Location = new System.Drawing.Point(23, 402);
            label93.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label93.Name = "label93";
            label93.Size = new System.Drawing.Size(106, 15);
            label93.TabIndex = 118;
            label93.Text = "CST Pis Cof Saída";
            // 
            // CmCSTEntradaInicial
            // 
            CmCSTEntradaInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmCSTEntradaInicial.Location = new System.Drawing.Point(168, 371);
            CmCSTEntradaInicial.Margin = new System.Windows.Forms.Padding(2);
            CmCSTEntradaInicial.MaxLength = 4;
            CmCSTEntradaInicial.Name = "CmCSTEntradaInicial";
            CmCSTEntradaInicial.Size = new System.Drawing.Size(77, 21);
            CmCSTEntradaInicial.TabIndex = 117;
            CmCSTEntradaInicial.TabStop = false;
            // 
            // label94
            // 
            label94.AutoSize = true;
            label94.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label94.Location = new System.Drawing.Point(23, 374);
            label94.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label94.Name = "label94";
            label94.Size = new System.Drawing.Size(117, 15);
            label94.TabIndex = 116;
            label94.Text = "CST Pis Cof Entrada";
            // 
            // CmCodTributacaoPDVInicial
            // 
            CmCodTributacaoPDVInicial.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmCodTributacaoPDVInicial.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmCodTributacaoPDVInicial.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmCodTributacaoPDVInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CmCodTributacaoPDVInicial.FlatStyle = FlatStyle.Flat;
            CmCodTributacaoPDVInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmCodTributacaoPDVInicial.FormattingEnabled = true;
            CmCodTributacaoPDVInicial.Location = new System.Drawing.Point(168, 284);
            CmCodTributacaoPDVInicial.Margin = new System.Windows.Forms.Padding(2);
            CmCodTributacaoPDVInicial.Name = "CmCodTributacaoPDVInicial";
            CmCodTributacaoPDVInicial.Size = new System.Drawing.Size(170, 23);
            CmCodTributacaoPDVInicial.TabIndex = 115;
            CmCodTributacaoPDVInicial.TabStop = false;
            // 
            // label92
            // 
            label92.AutoSize = true;
            label92.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label92.Location = new System.Drawing.Point(23, 287);
            label92.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label92.Name = "label92";
            label92.Size = new System.Drawing.Size(117, 15);
            label92.TabIndex = 114;
            label92.Text = "Cód Tributação PDV";
            // 
            // CmDiasValidadeInicial
            // 
            CmDiasValidadeInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmDiasValidadeInicial.Location = new System.Drawing.Point(776, 341);
            CmDiasValidadeInicial.Margin = new System.Windows.Forms.Padding(2);
            CmDiasValidadeInicial.MaxLength = 6;
            CmDiasValidadeInicial.Name = "CmDiasValidadeInicial";
            CmDiasValidadeInicial.Size = new System.Drawing.Size(70, 21);
            CmDiasValidadeInicial.TabIndex = 111;
            CmDiasValidadeInicial.TextAlign = HorizontalAlignment.Right;
            // 
            // label83
            // 
            label83.AutoSize = true;
            label83.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label83.Location = new System.Drawing.Point(507, 345);
            label83.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label83.Name = "label83";
            label83.Size = new System.Drawing.Size(141, 15);
            label83.TabIndex = 110;
            label83.Text = "Validade/Garantia (Dias)";
            // 
            // CmPrazoEntregaInicial
            // 
            CmPrazoEntregaInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmPrazoEntregaInicial.Location = new System.Drawing.Point(776, 313);
            CmPrazoEntregaInicial.Margin = new System.Windows.Forms.Padding(2);
            CmPrazoEntregaInicial.MaxLength = 4;
            CmPrazoEntregaInicial.Name = "CmPrazoEntregaInicial";
            CmPrazoEntregaInicial.Size = new System.Drawing.Size(70, 21);
            CmPrazoEntregaInicial.TabIndex = 109;
            CmPrazoEntregaInicial.TextAlign = HorizontalAlignment.Right;
            // 
            // label88
            // 
            label88.AutoSize = true;
            label88.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label88.Location = new System.Drawing.Point(507, 316);
            label88.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label88.Name = "label88";
            label88.Size = new System.Drawing.Size(187, 15);
            label88.TabIndex = 108;
            label88.Text = "Prazo Entrega / Cobertura  (Dias)";
            // 
            // CmFracaoInicial
            // 
            CmFracaoInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmFracaoInicial.Location = new System.Drawing.Point(776, 367);
            CmFracaoInicial.Margin = new System.Windows.Forms.Padding(2);
            CmFracaoInicial.MaxLength = 2;
            CmFracaoInicial.Name = "CmFracaoInicial";
            CmFracaoInicial.Size = new System.Drawing.Size(70, 21);
            CmFracaoInicial.TabIndex = 113;
            CmFracaoInicial.TextAlign = HorizontalAlignment.Right;
            // 
            // CmCasasDecimaisInicial
            // 
            CmCasasDecimaisInicial.AutoSize = true;
            CmCasasDecimaisInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmCasasDecimaisInicial.Location = new System.Drawing.Point(507, 371);
            CmCasasDecimaisInicial.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            CmCasasDecimaisInicial.Name = "CmCasasDecimaisInicial";
            CmCasasDecimaisInicial.Size = new System.Drawing.Size(161, 15);
            CmCasasDecimaisInicial.TabIndex = 112;
            CmCasasDecimaisInicial.Text = "Número de Casas Decimais";
            // 
            // label54
            // 
            label54.AutoSize = true;
            label54.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label54.Location = new System.Drawing.Point(23, 193);
            label54.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label54.Name = "label54";
            label54.Size = new System.Drawing.Size(99, 15);
            label54.TabIndex = 107;
            label54.Text = "Grupo de Preços";
            // 
            // CmOrigemFiscalInicial
            // 
            CmOrigemFiscalInicial.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmOrigemFiscalInicial.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmOrigemFiscalInicial.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmOrigemFiscalInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CmOrigemFiscalInicial.FlatStyle = FlatStyle.Flat;
            CmOrigemFiscalInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmOrigemFiscalInicial.FormattingEnabled = true;
            CmOrigemFiscalInicial.Location = new System.Drawing.Point(743, 253);
            CmOrigemFiscalInicial.Margin = new System.Windows.Forms.Padding(2);
            CmOrigemFiscalInicial.Name = "CmOrigemFiscalInicial";
            CmOrigemFiscalInicial.Size = new System.Drawing.Size(103, 23);
            CmOrigemFiscalInicial.TabIndex = 104;
            CmOrigemFiscalInicial.TabStop = false;
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label18.Location = new System.Drawing.Point(507, 255);
            label18.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label18.Name = "label18";
            label18.Size = new System.Drawing.Size(83, 15);
            label18.TabIndex = 103;
            label18.Text = "Origem Fiscal";
            // 
            // CmIsencaoSTInicial
            // 
            CmIsencaoSTInicial.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmIsencaoSTInicial.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmIsencaoSTInicial.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmIsencaoSTInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CmIsencaoSTInicial.FlatStyle = FlatStyle.Flat;
            CmIsencaoSTInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmIsencaoSTInicial.FormattingEnabled = true;
            CmIsencaoSTInicial.Location = new System.Drawing.Point(783, 285);
            CmIsencaoSTInicial.Margin = new System.Windows.Forms.Padding(2);
            CmIsencaoSTInicial.Name = "CmIsencaoSTInicial";
            CmIsencaoSTInicial.Size = new System.Drawing.Size(63, 23);
            CmIsencaoSTInicial.TabIndex = 106;
            CmIsencaoSTInicial.TabStop = false;
            // 
            // CmOrgaoFiscalizadorInicial
            // 
            CmOrgaoFiscalizadorInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmOrgaoFiscalizadorInicial.Location = new System.Drawing.Point(743, 220);
            CmOrgaoFiscalizadorInicial.Margin = new System.Windows.Forms.Padding(2);
            CmOrgaoFiscalizadorInicial.MaxLength = 32;
            CmOrgaoFiscalizadorInicial.Name = "CmOrgaoFiscalizadorInicial";
            CmOrgaoFiscalizadorInicial.Size = new System.Drawing.Size(103, 21);
            CmOrgaoFiscalizadorInicial.TabIndex = 102;
            CmOrgaoFiscalizadorInicial.TabStop = false;
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label19.Location = new System.Drawing.Point(507, 287);
            label19.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label19.Name = "label19";
            label19.Size = new System.Drawing.Size(175, 15);
            label19.TabIndex = 105;
            label19.Text = "Isenção Substituição Tributária";
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label21.Location = new System.Drawing.Point(507, 223);
            label21.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label21.Name = "label21";
            label21.Size = new System.Drawing.Size(110, 15);
            label21.TabIndex = 101;
            label21.Text = "Órgão Fiscalizador";
            // 
            // CmNatRecPISCOFINSInicial
            // 
            CmNatRecPISCOFINSInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmNatRecPISCOFINSInicial.Location = new System.Drawing.Point(776, 189);
            CmNatRecPISCOFINSInicial.Margin = new System.Windows.Forms.Padding(2);
            CmNatRecPISCOFINSInicial.MaxLength = 3;
            CmNatRecPISCOFINSInicial.Name = "CmNatRecPISCOFINSInicial";
            CmNatRecPISCOFINSInicial.Size = new System.Drawing.Size(70, 21);
            CmNatRecPISCOFINSInicial.TabIndex = 100;
            CmNatRecPISCOFINSInicial.TabStop = false;
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label23.Location = new System.Drawing.Point(507, 192);
            label23.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label23.Name = "label23";
            label23.Size = new System.Drawing.Size(171, 15);
            label23.TabIndex = 99;
            label23.Text = "Natureza Receita PIS COFINS";
            // 
            // CmCodFiscalServicoInicial
            // 
            CmCodFiscalServicoInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmCodFiscalServicoInicial.Location = new System.Drawing.Point(776, 158);
            CmCodFiscalServicoInicial.Margin = new System.Windows.Forms.Padding(2);
            CmCodFiscalServicoInicial.MaxLength = 4;
            CmCodFiscalServicoInicial.Name = "CmCodFiscalServicoInicial";
            CmCodFiscalServicoInicial.Size = new System.Drawing.Size(70, 21);
            CmCodFiscalServicoInicial.TabIndex = 98;
            CmCodFiscalServicoInicial.TabStop = false;
            // 
            // label25
            // 
            label25.AutoSize = true;
            label25.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label25.Location = new System.Drawing.Point(507, 161);
            label25.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label25.Name = "label25";
            label25.Size = new System.Drawing.Size(124, 15);
            label25.TabIndex = 97;
            label25.Text = "Cód Fiscal de Serviço";
            // 
            // CmCodEnquadramentoIPIInicial
            // 
            CmCodEnquadramentoIPIInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmCodEnquadramentoIPIInicial.Location = new System.Drawing.Point(765, 126);
            CmCodEnquadramentoIPIInicial.Margin = new System.Windows.Forms.Padding(2);
            CmCodEnquadramentoIPIInicial.MaxLength = 3;
            CmCodEnquadramentoIPIInicial.Name = "CmCodEnquadramentoIPIInicial";
            CmCodEnquadramentoIPIInicial.Size = new System.Drawing.Size(81, 21);
            CmCodEnquadramentoIPIInicial.TabIndex = 94;
            CmCodEnquadramentoIPIInicial.TabStop = false;
            // 
            // label32
            // 
            label32.AutoSize = true;
            label32.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label32.Location = new System.Drawing.Point(509, 129);
            label32.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label32.Name = "label32";
            label32.Size = new System.Drawing.Size(138, 15);
            label32.TabIndex = 93;
            label32.Text = "Cód Enquadramento IPI";
            // 
            // CmCestInicial
            // 
            CmCestInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmCestInicial.Location = new System.Drawing.Point(734, 64);
            CmCestInicial.Margin = new System.Windows.Forms.Padding(2);
            CmCestInicial.MaxLength = 7;
            CmCestInicial.Name = "CmCestInicial";
            CmCestInicial.Size = new System.Drawing.Size(112, 21);
            CmCestInicial.TabIndex = 90;
            CmCestInicial.TabStop = false;
            // 
            // label33
            // 
            label33.AutoSize = true;
            label33.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label33.Location = new System.Drawing.Point(509, 67);
            label33.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label33.Name = "label33";
            label33.Size = new System.Drawing.Size(31, 15);
            label33.TabIndex = 89;
            label33.Text = "Cest";
            // 
            // CmNCMInicial
            // 
            CmNCMInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmNCMInicial.Location = new System.Drawing.Point(168, 343);
            CmNCMInicial.Margin = new System.Windows.Forms.Padding(2);
            CmNCMInicial.MaxLength = 10;
            CmNCMInicial.Name = "CmNCMInicial";
            CmNCMInicial.Size = new System.Drawing.Size(114, 21);
            CmNCMInicial.TabIndex = 88;
            CmNCMInicial.TabStop = false;
            // 
            // label34
            // 
            label34.AutoSize = true;
            label34.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label34.Location = new System.Drawing.Point(23, 345);
            label34.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label34.Name = "label34";
            label34.Size = new System.Drawing.Size(35, 15);
            label34.TabIndex = 87;
            label34.Text = "NCM";
            // 
            // CmCodExcecaoIPIInicial
            // 
            CmCodExcecaoIPIInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmCodExcecaoIPIInicial.Location = new System.Drawing.Point(765, 95);
            CmCodExcecaoIPIInicial.Margin = new System.Windows.Forms.Padding(2);
            CmCodExcecaoIPIInicial.MaxLength = 3;
            CmCodExcecaoIPIInicial.Name = "CmCodExcecaoIPIInicial";
            CmCodExcecaoIPIInicial.Size = new System.Drawing.Size(81, 21);
            CmCodExcecaoIPIInicial.TabIndex = 92;
            CmCodExcecaoIPIInicial.TabStop = false;
            // 
            // label42
            // 
            label42.AutoSize = true;
            label42.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label42.Location = new System.Drawing.Point(509, 98);
            label42.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label42.Name = "label42";
            label42.Size = new System.Drawing.Size(120, 15);
            label42.TabIndex = 91;
            label42.Text = "Cód Exceção Tab IPI";
            // 
            // CmCodTributacaoInicial
            // 
            CmCodTributacaoInicial.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmCodTributacaoInicial.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmCodTributacaoInicial.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmCodTributacaoInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CmCodTributacaoInicial.FlatStyle = FlatStyle.Flat;
            CmCodTributacaoInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmCodTributacaoInicial.FormattingEnabled = true;
            CmCodTributacaoInicial.Location = new System.Drawing.Point(168, 253);
            CmCodTributacaoInicial.Margin = new System.Windows.Forms.Padding(2);
            CmCodTributacaoInicial.Name = "CmCodTributacaoInicial";
            CmCodTributacaoInicial.Size = new System.Drawing.Size(170, 23);
            CmCodTributacaoInicial.TabIndex = 84;
            CmCodTributacaoInicial.TabStop = false;
            // 
            // label45
            // 
            label45.AutoSize = true;
            label45.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label45.Location = new System.Drawing.Point(23, 256);
            label45.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label45.Name = "label45";
            label45.Size = new System.Drawing.Size(90, 15);
            label45.TabIndex = 83;
            label45.Text = "Cód Tributação";
            // 
            // CmMarcaInicial
            // 
            CmMarcaInicial.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmMarcaInicial.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmMarcaInicial.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmMarcaInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CmMarcaInicial.FlatStyle = FlatStyle.Flat;
            CmMarcaInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmMarcaInicial.FormattingEnabled = true;
            CmMarcaInicial.Location = new System.Drawing.Point(168, 221);
            CmMarcaInicial.Margin = new System.Windows.Forms.Padding(2);
            CmMarcaInicial.Name = "CmMarcaInicial";
            CmMarcaInicial.Size = new System.Drawing.Size(170, 23);
            CmMarcaInicial.TabIndex = 82;
            CmMarcaInicial.TabStop = false;
            // 
            // label46
            // 
            label46.AutoSize = true;
            label46.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label46.Location = new System.Drawing.Point(23, 225);
            label46.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label46.Name = "label46";
            label46.Size = new System.Drawing.Size(42, 15);
            label46.TabIndex = 81;
            label46.Text = "Marca";
            // 
            // CmTipoInicial
            // 
            CmTipoInicial.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmTipoInicial.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmTipoInicial.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmTipoInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CmTipoInicial.FlatStyle = FlatStyle.Flat;
            CmTipoInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmTipoInicial.FormattingEnabled = true;
            CmTipoInicial.Location = new System.Drawing.Point(168, 159);
            CmTipoInicial.Margin = new System.Windows.Forms.Padding(2);
            CmTipoInicial.Name = "CmTipoInicial";
            CmTipoInicial.Size = new System.Drawing.Size(170, 23);
            CmTipoInicial.TabIndex = 78;
            CmTipoInicial.TabStop = false;
            // 
            // CmGruposPrecoInicial
            // 
            CmGruposPrecoInicial.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmGruposPrecoInicial.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmGruposPrecoInicial.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmGruposPrecoInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CmGruposPrecoInicial.FlatStyle = FlatStyle.Flat;
            CmGruposPrecoInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmGruposPrecoInicial.FormattingEnabled = true;
            CmGruposPrecoInicial.Location = new System.Drawing.Point(168, 190);
            CmGruposPrecoInicial.Margin = new System.Windows.Forms.Padding(2);
            CmGruposPrecoInicial.Name = "CmGruposPrecoInicial";
            CmGruposPrecoInicial.Size = new System.Drawing.Size(170, 23);
            CmGruposPrecoInicial.TabIndex = 80;
            CmGruposPrecoInicial.TabStop = false;
            // 
            // label47
            // 
            label47.AutoSize = true;
            label47.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label47.Location = new System.Drawing.Point(23, 162);
            label47.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label47.Name = "label47";
            label47.Size = new System.Drawing.Size(94, 15);
            label47.TabIndex = 79;
            label47.Text = "Tipo do Produto";
            // 
            // label48
            // 
            label48.AutoSize = true;
            label48.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label48.Location = new System.Drawing.Point(23, 67);
            label48.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label48.Name = "label48";
            label48.Size = new System.Drawing.Size(60, 15);
            label48.TabIndex = 72;
            label48.Text = "Categoria";
            // 
            // CmCategoriaInicial
            // 
            CmCategoriaInicial.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmCategoriaInicial.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmCategoriaInicial.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmCategoriaInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CmCategoriaInicial.FlatStyle = FlatStyle.Flat;
            CmCategoriaInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmCategoriaInicial.FormattingEnabled = true;
            CmCategoriaInicial.Location = new System.Drawing.Point(168, 64);
            CmCategoriaInicial.Margin = new System.Windows.Forms.Padding(2);
            CmCategoriaInicial.Name = "CmCategoriaInicial";
            CmCategoriaInicial.Size = new System.Drawing.Size(297, 23);
            CmCategoriaInicial.TabIndex = 73;
            CmCategoriaInicial.TabStop = false;
            // 
            // CmFornecedorInicial
            // 
            CmFornecedorInicial.CharacterCasing = CharacterCasing.Upper;
            CmFornecedorInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmFornecedorInicial.Location = new System.Drawing.Point(168, 314);
            CmFornecedorInicial.Margin = new System.Windows.Forms.Padding(2);
            CmFornecedorInicial.MaxLength = 16;
            CmFornecedorInicial.Name = "CmFornecedorInicial";
            CmFornecedorInicial.Size = new System.Drawing.Size(114, 21);
            CmFornecedorInicial.TabIndex = 86;
            CmFornecedorInicial.TabStop = false;
            // 
            // label49
            // 
            label49.AutoSize = true;
            label49.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label49.Location = new System.Drawing.Point(23, 316);
            label49.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label49.Name = "label49";
            label49.Size = new System.Drawing.Size(70, 15);
            label49.TabIndex = 85;
            label49.Text = "Fornecedor";
            // 
            // label51
            // 
            label51.AutoSize = true;
            label51.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label51.Location = new System.Drawing.Point(23, 130);
            label51.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label51.Name = "label51";
            label51.Size = new System.Drawing.Size(57, 15);
            label51.TabIndex = 76;
            label51.Text = "Natureza";
            // 
            // CmNaturezaInicial
            // 
            CmNaturezaInicial.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmNaturezaInicial.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmNaturezaInicial.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmNaturezaInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CmNaturezaInicial.FlatStyle = FlatStyle.Flat;
            CmNaturezaInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmNaturezaInicial.FormattingEnabled = true;
            CmNaturezaInicial.Location = new System.Drawing.Point(168, 127);
            CmNaturezaInicial.Margin = new System.Windows.Forms.Padding(2);
            CmNaturezaInicial.Name = "CmNaturezaInicial";
            CmNaturezaInicial.Size = new System.Drawing.Size(170, 23);
            CmNaturezaInicial.TabIndex = 77;
            CmNaturezaInicial.TabStop = false;
            // 
            // label52
            // 
            label52.AutoSize = true;
            label52.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            label52.Location = new System.Drawing.Point(23, 99);
            label52.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            label52.Name = "label52";
            label52.Size = new System.Drawing.Size(54, 15);
            label52.TabIndex = 74;
            label52.Text = "Unidade";
            // 
            // CmUnidadeInicial
            // 
            CmUnidadeInicial.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmUnidadeInicial.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmUnidadeInicial.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmUnidadeInicial.DisplayMember = "None";
            CmUnidadeInicial.DropDownStyle = ComboBoxStyle.DropDownList;
            CmUnidadeInicial.FlatStyle = FlatStyle.Flat;
            CmUnidadeInicial.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            CmUnidadeInicial.FormattingEnabled = true;
            CmUnidadeInicial.Location = new System.Drawing.Point(168, 96);
            CmUnidadeInicial.Margin = new System.Windows.Forms.Padding(2);
            CmUnidadeInicial.Name = "CmUnidadeInicial";
            CmUnidadeInicial.Size = new System.Drawing.Size(170, 23);
            CmUnidadeInicial.TabIndex = 75;
            CmUnidadeInicial.TabStop = false;
            // 
            // CmFuncoes
            // 
            CmFuncoes.AutoCompleteMode = AutoCompleteMode.Suggest;
            CmFuncoes.AutoCompleteSource = AutoCompleteSource.ListItems;
            CmFuncoes.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            CmFuncoes.DropDownStyle = ComboBoxStyle.DropDownList;
            CmFuncoes.DropDownWidth = 400;
            CmFuncoes.FlatStyle = FlatStyle.Flat;
            CmFuncoes.Font = new System.Drawing.Font("Cascadia Mono", 11.25F, System.Drawing.FontStyle.Bold);
            CmFuncoes.FormattingEnabled = true;
            CmFuncoes.Location = new System.Drawing.Point(900, 23);
            CmFuncoes.Margin = new System.Windows.Forms.Padding(2);
            CmFuncoes.Name = "CmFuncoes";
            CmFuncoes.Size = new System.Drawing.Size(273, 28);
            CmFuncoes.TabIndex = 9;
            CmFuncoes.TabStop = false;
            CmFuncoes.SelectedIndexChanged += CbFuncoes_SelectedIndexChanged;
            // 
            // LbProximoMaior
            // 
            LbProximoMaior.AutoSize = true;
            LbProximoMaior.Font = new System.Drawing.Font("Microsoft New Tai Lue", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            LbProximoMaior.ForeColor = System.Drawing.Color.Teal;
            LbProximoMaior.Location = new System.Drawing.Point(307, 20);
            LbProximoMaior.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            LbProximoMaior.Name = "LbProximoMaior";
            LbProximoMaior.Size = new System.Drawing.Size(95, 17);
            LbProximoMaior.TabIndex = 10;
            LbProximoMaior.Text = "Próximo Maior";
            // 
            // LbProximoUltimo
            // 
            LbProximoUltimo.AutoSize = true;
            LbProximoUltimo.Font = new System.Drawing.Font("Microsoft New Tai Lue", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            LbProximoUltimo.ForeColor = System.Drawing.Color.Teal;
            LbProximoUltimo.Location = new System.Drawing.Point(307, 37);
            LbProximoUltimo.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            LbProximoUltimo.Name = "LbProximoUltimo";
            LbProximoUltimo.Size = new System.Drawing.Size(98, 17);
            LbProximoUltimo.TabIndex = 11;
            LbProximoUltimo.Text = "Próximo Último";
            // 
            // FmProdutos
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoScroll = true;
            BackColor = System.Drawing.SystemColors.ButtonFace;
            ClientSize = new System.Drawing.Size(1184, 643);
            Controls.Add(LbProximoUltimo);
            Controls.Add(LbProximoMaior);
            Controls.Add(CmFuncoes);
            Controls.Add(TabTab);
            Controls.Add(CmCodigo);
            Controls.Add(label1);
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            Margin = new System.Windows.Forms.Padding(2);
            Name = "FmProdutos";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Produtos                                    [FmProdutos]";
            Load += fm_Load;
            ((System.ComponentModel.ISupportInitialize)CmErro).EndInit();
            TabTab.ResumeLayout(false);
            TabAbaCadastro.ResumeLayout(false);
            TabAbaCadastro.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)CmMix).EndInit();
            cmControles.ResumeLayout(false);
            cmControles.PerformLayout();
            TabAbaSecundarios.ResumeLayout(false);
            TabAbaSecundarios.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)TbSecundarioVolume).EndInit();
            ((System.ComponentModel.ISupportInitialize)TbSecundarioPesoLiquido).EndInit();
            ((System.ComponentModel.ISupportInitialize)TbSecundarioPesoBruto).EndInit();
            ((System.ComponentModel.ISupportInitialize)GridCodigos).EndInit();
            TabAbaImagens.ResumeLayout(false);
            TabAbaImagens.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)CmImagens).EndInit();
            ((System.ComponentModel.ISupportInitialize)CmImagem).EndInit();
            TabAbaCodigos.ResumeLayout(false);
            TabAbaCodigos.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)GridExtrato).EndInit();
            TabAbaAliquotas.ResumeLayout(false);
            TabAbaAliquotas.PerformLayout();
            TabAbaEstoque.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)CmEstoqueLotes).EndInit();
            ((System.ComponentModel.ISupportInitialize)CmEstoqueCCustos).EndInit();
            TabAbaSimilares.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)GridSimilares).EndInit();
            TabAbaSimulacao.ResumeLayout(false);
            TabAbaSimulacao.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)GridTabelasPrecos).EndInit();
            ((System.ComponentModel.ISupportInitialize)TbSimulacaoFilial).EndInit();
            ((System.ComponentModel.ISupportInitialize)TbSimulacaoCustoMedio).EndInit();
            ((System.ComponentModel.ISupportInitialize)TbSimulacaoUltimoCusto).EndInit();
            ((System.ComponentModel.ISupportInitialize)TbSimulacaoUltPrecoCompra).EndInit();
            groupBox6.ResumeLayout(false);
            groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)TbCustoBase).EndInit();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)CmPreco4Simulado).EndInit();
            ((System.ComponentModel.ISupportInitialize)CmPreco3Simulado).EndInit();
            ((System.ComponentModel.ISupportInitialize)CmPreco2Simulado).EndInit();
            ((System.ComponentModel.ISupportInitialize)CmPreco1Simulado).EndInit();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)CmDespesaTotal).EndInit();
            TabAbaMemoria.ResumeLayout(false);
            TabAbaMemoria.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
