namespace TortaVio.Cadastro
{
    partial class FmProdutos
    {
        private void InitializeComponentPart3()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            //
            // label63
            //
            this.label63.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label63.Location = new System.Drawing.Point(498, 71);
            this.label63.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(78, 15);
            this.label63.TabIndex = 16;
            this.label63.Text = "Largura (cm)";
            //
            // label62
            //
            this.label62.AutoSize = true;
            this.label62.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label62.Location = new System.Drawing.Point(402, 71);
            this.label62.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(66, 15);
            this.label62.TabIndex = 14;
            this.label62.Text = "Altura (cm)";
            //
            // CmAlturaSecundario
            //
            this.CmAlturaSecundario.BackColor = System.Drawing.Color.Cornsilk;
            this.CmAlturaSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmAlturaSecundario.Location = new System.Drawing.Point(402, 88);
            this.CmAlturaSecundario.MaxLength = 20;
            this.CmAlturaSecundario.Name = "CmAlturaSecundario";
            this.CmAlturaSecundario.Size = new System.Drawing.Size(90, 21);
            this.CmAlturaSecundario.TabIndex = 15;
            this.CmAlturaSecundario.TabStop = false;
            this.CmAlturaSecundario.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmAlturaSecundario.Leave += new System.EventHandler(this.CmAltura_Leave);
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label59.Location = new System.Drawing.Point(594, 23);
            this.label59.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(78, 15);
            this.label59.TabIndex = 8;
            this.label59.Text = "Multiplicador";
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label58.Location = new System.Drawing.Point(498, 23);
            this.label58.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(54, 15);
            this.label58.TabIndex = 6;
            this.label58.Text = "Unidade";
            // 
            // CmUnidadeSecundario
            // 
            this.CmUnidadeSecundario.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CmUnidadeSecundario.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmUnidadeSecundario.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmUnidadeSecundario.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmUnidadeSecundario.DropDownWidth = 200;
            this.CmUnidadeSecundario.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmUnidadeSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmUnidadeSecundario.FormattingEnabled = true;
            this.CmUnidadeSecundario.Location = new System.Drawing.Point(498, 41);
            this.CmUnidadeSecundario.Margin = new System.Windows.Forms.Padding(2);
            this.CmUnidadeSecundario.Name = "CmUnidadeSecundario";
            this.CmUnidadeSecundario.Size = new System.Drawing.Size(90, 23);
            this.CmUnidadeSecundario.TabIndex = 7;
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label57.Location = new System.Drawing.Point(402, 23);
            this.label57.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(31, 15);
            this.label57.TabIndex = 4;
            this.label57.Text = "Tipo";
            // 
            // CmTipoSecundario
            // 
            this.CmTipoSecundario.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CmTipoSecundario.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmTipoSecundario.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmTipoSecundario.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmTipoSecundario.DropDownWidth = 200;
            this.CmTipoSecundario.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmTipoSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmTipoSecundario.FormattingEnabled = true;
            this.CmTipoSecundario.Location = new System.Drawing.Point(402, 41);
            this.CmTipoSecundario.Margin = new System.Windows.Forms.Padding(2);
            this.CmTipoSecundario.Name = "CmTipoSecundario";
            this.CmTipoSecundario.Size = new System.Drawing.Size(90, 23);
            this.CmTipoSecundario.TabIndex = 5;
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label56.Location = new System.Drawing.Point(87, 23);
            this.label56.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(41, 15);
            this.label56.TabIndex = 2;
            this.label56.Text = "Nome";
            // 
            // CmProfundidadeSecundario
            // 
            this.CmProfundidadeSecundario.BackColor = System.Drawing.Color.Cornsilk;
            this.CmProfundidadeSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmProfundidadeSecundario.Location = new System.Drawing.Point(594, 88);
            this.CmProfundidadeSecundario.MaxLength = 20;
            this.CmProfundidadeSecundario.Name = "CmProfundidadeSecundario";
            this.CmProfundidadeSecundario.Size = new System.Drawing.Size(90, 21);
            this.CmProfundidadeSecundario.TabIndex = 19;
            this.CmProfundidadeSecundario.TabStop = false;
            this.CmProfundidadeSecundario.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmProfundidadeSecundario.Leave += new System.EventHandler(this.CmProfundidade_Leave);
            // 
            // CmNomeSecundario
            // 
            this.CmNomeSecundario.BackColor = System.Drawing.Color.Cornsilk;
            this.CmNomeSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmNomeSecundario.Location = new System.Drawing.Point(87, 40);
            this.CmNomeSecundario.MaxLength = 120;
            this.CmNomeSecundario.Name = "CmNomeSecundario";
            this.CmNomeSecundario.Size = new System.Drawing.Size(293, 21);
            this.CmNomeSecundario.TabIndex = 3;
            this.CmNomeSecundario.Leave += new System.EventHandler(this.CmNomeSecundario_Leave);
            // 
            // CmLarguraSecundario
            // 
            this.CmLarguraSecundario.BackColor = System.Drawing.Color.Cornsilk;
            this.CmLarguraSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmLarguraSecundario.Location = new System.Drawing.Point(498, 88);
            this.CmLarguraSecundario.MaxLength = 20;
            this.CmLarguraSecundario.Name = "CmLarguraSecundario";
            this.CmLarguraSecundario.Size = new System.Drawing.Size(90, 21);
            this.CmLarguraSecundario.TabIndex = 17;
            this.CmLarguraSecundario.TabStop = false;
            this.CmLarguraSecundario.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmLarguraSecundario.Leave += new System.EventHandler(this.CmLargura_Leave);
            // 
            // CmExcluirSecundario
            // 
            this.CmExcluirSecundario.BackColor = System.Drawing.Color.Cornsilk;
            this.CmExcluirSecundario.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmExcluirSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            this.CmExcluirSecundario.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CmExcluirSecundario.Location = new System.Drawing.Point(864, 77);
            this.CmExcluirSecundario.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmExcluirSecundario.Name = "CmExcluirSecundario";
            this.CmExcluirSecundario.Size = new System.Drawing.Size(135, 30);
            this.CmExcluirSecundario.TabIndex = 24;
            this.CmExcluirSecundario.TabStop = false;
            this.CmExcluirSecundario.Text = "Excluir Código";
            this.CmExcluirSecundario.UseVisualStyleBackColor = false;
            this.CmExcluirSecundario.Click += new System.EventHandler(this.CmExcluirSecundario_Click);
            // 
            // CmProporcaoSecundario
            // 
            this.CmProporcaoSecundario.BackColor = System.Drawing.Color.Cornsilk;
            this.CmProporcaoSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmProporcaoSecundario.Location = new System.Drawing.Point(594, 40);
            this.CmProporcaoSecundario.MaxLength = 20;
            this.CmProporcaoSecundario.Name = "CmProporcaoSecundario";
            this.CmProporcaoSecundario.Size = new System.Drawing.Size(90, 21);
            this.CmProporcaoSecundario.TabIndex = 9;
            this.CmProporcaoSecundario.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmProporcaoSecundario.Leave += new System.EventHandler(this.CmProporcao_Leave);
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label55.Location = new System.Drawing.Point(7, 23);
            this.label55.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(17, 15);
            this.label55.TabIndex = 0;
            this.label55.Text = "Id";
            // 
            // CmCodigoSecundario
            // 
            this.CmCodigoSecundario.BackColor = System.Drawing.Color.Cornsilk;
            this.CmCodigoSecundario.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.CmCodigoSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmCodigoSecundario.Location = new System.Drawing.Point(7, 40);
            this.CmCodigoSecundario.MaxLength = 25;
            this.CmCodigoSecundario.Name = "CmCodigoSecundario";
            this.CmCodigoSecundario.Size = new System.Drawing.Size(75, 21);
            this.CmCodigoSecundario.TabIndex = 1;
            this.CmCodigoSecundario.Enter += new System.EventHandler(this.CmCodigoSecundario_Enter);
            this.CmCodigoSecundario.Leave += new System.EventHandler(this.CmCodigoSecundario_Leave);
            // 
            // CmEditarSecundario
            // 
            this.CmEditarSecundario.BackColor = System.Drawing.Color.Cornsilk;
            this.CmEditarSecundario.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmEditarSecundario.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            this.CmEditarSecundario.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CmEditarSecundario.Location = new System.Drawing.Point(864, 36);
            this.CmEditarSecundario.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmEditarSecundario.Name = "CmEditarSecundario";
            this.CmEditarSecundario.Size = new System.Drawing.Size(135, 30);
            this.CmEditarSecundario.TabIndex = 23;
            this.CmEditarSecundario.Text = "Incluir Código";
            this.CmEditarSecundario.UseVisualStyleBackColor = false;
            this.CmEditarSecundario.Click += new System.EventHandler(this.CmEditarSecundario_Click);
            // 
            // GridCodigos
            // 
            this.GridCodigos.AllowUserToAddRows = false;
            this.GridCodigos.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.Beige;
            this.GridCodigos.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.GridCodigos.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.GridCodigos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GridCodigos.DefaultCellStyle = dataGridViewCellStyle2;
            this.GridCodigos.Location = new System.Drawing.Point(4, 139);
            this.GridCodigos.Margin = new System.Windows.Forms.Padding(2);
            this.GridCodigos.Name = "GridCodigos";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.Format = "N0";
            dataGridViewCellStyle3.NullValue = null;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GridCodigos.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.GridCodigos.RowHeadersVisible = false;
            this.GridCodigos.RowHeadersWidth = 51;
            this.GridCodigos.RowTemplate.DefaultCellStyle.Format = "N2";
            this.GridCodigos.RowTemplate.DefaultCellStyle.NullValue = null;
            this.GridCodigos.Size = new System.Drawing.Size(1162, 378);
            this.GridCodigos.StandardTab = true;
            this.GridCodigos.TabIndex = 48;
            this.GridCodigos.TabStop = false;
            this.GridCodigos.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.CmTabela_DataError);
            //
            // TabAbaImagens
            //
            this.TabAbaImagens.Controls.Add(this.label35);
            this.TabAbaImagens.Controls.Add(this.CmExcluirImagem);
            this.TabAbaImagens.Controls.Add(this.CmEditarImagem);
            this.TabAbaImagens.Controls.Add(this.label60);
            this.TabAbaImagens.Controls.Add(this.CmTipoImagem);
            this.TabAbaImagens.Controls.Add(this.CmNomeImagem);
            this.TabAbaImagens.Controls.Add(this.label38);
            this.TabAbaImagens.Controls.Add(this.CmIdImagem);
            this.TabAbaImagens.Controls.Add(this.CmImagens);
            this.TabAbaImagens.Controls.Add(this.CmImagem);
            this.TabAbaImagens.Location = new System.Drawing.Point(4, 28);
            this.TabAbaImagens.Name = "TabAbaImagens";
            this.TabAbaImagens.Padding = new System.Windows.Forms.Padding(3);
            this.TabAbaImagens.Size = new System.Drawing.Size(1169, 525);
            this.TabAbaImagens.TabIndex = 11;
            this.TabAbaImagens.Text = "Imagens";
            this.TabAbaImagens.UseVisualStyleBackColor = true;
            this.TabAbaImagens.Enter += new System.EventHandler(this.CmAbaImagens_Enter);
            this.TabAbaImagens.Leave += new System.EventHandler(this.CmAbaImagens_Leave);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Font = new System.Drawing.Font("Cascadia Mono", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label35.Location = new System.Drawing.Point(781, 28);
            this.label35.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(344, 36);
            this.label35.TabIndex = 18;
            this.label35.Text = "As imagens devem ser cadastradas em \r\nNúcleo > Configurações > Tabelas > Imagens" +
    "";
            // 
            // CmExcluirImagem
            // 
            this.CmExcluirImagem.BackColor = System.Drawing.Color.Cornsilk;
            this.CmExcluirImagem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmExcluirImagem.Font = new System.Drawing.Font("Cascadia Mono", 9.75F, System.Drawing.FontStyle.Bold);
            this.CmExcluirImagem.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CmExcluirImagem.Location = new System.Drawing.Point(463, 52);
            this.CmExcluirImagem.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmExcluirImagem.Name = "CmExcluirImagem";
            this.CmExcluirImagem.Size = new System.Drawing.Size(111, 30);
            this.CmExcluirImagem.TabIndex = 7;
            this.CmExcluirImagem.TabStop = false;
            this.CmExcluirImagem.Text = "Excluir Código";
            this.CmExcluirImagem.UseVisualStyleBackColor = false;
            this.CmExcluirImagem.Click += new System.EventHandler(this.CmExcluirImagem_Click);
            // 
            // CmEditarImagem
            // 
            this.CmEditarImagem.BackColor = System.Drawing.Color.Cornsilk;
            this.CmEditarImagem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmEditarImagem.Font = new System.Drawing.Font("Cascadia Mono", 9.75F, System.Drawing.FontStyle.Bold);
            this.CmEditarImagem.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CmEditarImagem.Location = new System.Drawing.Point(463, 11);
            this.CmEditarImagem.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmEditarImagem.Name = "CmEditarImagem";
            this.CmEditarImagem.Size = new System.Drawing.Size(111, 30);
            this.CmEditarImagem.TabIndex = 6;
            this.CmEditarImagem.TabStop = false;
            this.CmEditarImagem.Text = "Incluir Código";
            this.CmEditarImagem.UseVisualStyleBackColor = false;
            this.CmEditarImagem.Click += new System.EventHandler(this.CmEditarImagem_Click);
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label60.Location = new System.Drawing.Point(113, 16);
            this.label60.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(93, 13);
            this.label60.TabIndex = 4;
            this.label60.Text = "Imagem Principal?";
            // 
            // CmTipoImagem
            // 
            this.CmTipoImagem.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmTipoImagem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmTipoImagem.DropDownWidth = 200;
            this.CmTipoImagem.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmTipoImagem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.CmTipoImagem.FormattingEnabled = true;
            this.CmTipoImagem.Location = new System.Drawing.Point(113, 36);
            this.CmTipoImagem.Margin = new System.Windows.Forms.Padding(2);
            this.CmTipoImagem.Name = "CmTipoImagem";
            this.CmTipoImagem.Size = new System.Drawing.Size(140, 21);
            this.CmTipoImagem.TabIndex = 5;
            this.CmTipoImagem.TabStop = false;
            // 
            // CmNomeImagem
            // 
            this.CmNomeImagem.BackColor = System.Drawing.Color.Cornsilk;
            this.CmNomeImagem.Location = new System.Drawing.Point(7, 65);
            this.CmNomeImagem.MaxLength = 60;
            this.CmNomeImagem.Name = "CmNomeImagem";
            this.CmNomeImagem.Size = new System.Drawing.Size(379, 22);
            this.CmNomeImagem.TabIndex = 3;
            this.CmNomeImagem.TabStop = false;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label38.Location = new System.Drawing.Point(7, 19);
            this.label38.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(56, 13);
            this.label38.TabIndex = 0;
            this.label38.Text = "Id Imagem";
            // 
            // CmIdImagem
            // 
            this.CmIdImagem.BackColor = System.Drawing.Color.Cornsilk;
            this.CmIdImagem.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.CmIdImagem.Location = new System.Drawing.Point(7, 36);
            this.CmIdImagem.MaxLength = 25;
            this.CmIdImagem.Name = "CmIdImagem";
            this.CmIdImagem.Size = new System.Drawing.Size(73, 22);
            this.CmIdImagem.TabIndex = 1;
            this.CmIdImagem.TabStop = false;
            this.CmIdImagem.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.CmIdImagem.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmIdImagem_KeyDown);
            this.CmIdImagem.Leave += new System.EventHandler(this.CmIdImagem_Leave);
            // 
            // CmImagens
            // 
            this.CmImagens.AllowUserToAddRows = false;
            this.CmImagens.AllowUserToDeleteRows = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmImagens.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
            this.CmImagens.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.CmImagens.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.CmImagens.Location = new System.Drawing.Point(7, 98);
            this.CmImagens.Margin = new System.Windows.Forms.Padding(2);
            this.CmImagens.Name = "CmImagens";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.Format = "N0";
            dataGridViewCellStyle5.NullValue = null;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.CmImagens.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.CmImagens.RowHeadersVisible = false;
            this.CmImagens.RowHeadersWidth = 51;
            this.CmImagens.RowTemplate.DefaultCellStyle.Format = "N2";
            this.CmImagens.RowTemplate.DefaultCellStyle.NullValue = null;
            this.CmImagens.Size = new System.Drawing.Size(570, 409);
            this.CmImagens.StandardTab = true;
            this.CmImagens.TabIndex = 8;
            this.CmImagens.TabStop = false;
            this.CmImagens.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.CmTabela_DataError);
            // 
            // CmImagem
            // 
            this.CmImagem.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.CmImagem.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CmImagem.InitialImage = global::TortaVio.Properties.Resources.icons8_galeria_de_imagens_96;
            this.CmImagem.Location = new System.Drawing.Point(733, 98);
            this.CmImagem.Name = "CmImagem";
            this.CmImagem.Size = new System.Drawing.Size(409, 409);
            this.CmImagem.TabIndex = 17;
            this.CmImagem.TabStop = false;
            //
            // TabAbaCodigos
            //
            this.TabAbaCodigos.Controls.Add(this.CmResumoEntradaSaida);
            this.TabAbaCodigos.Controls.Add(this.GridExtrato);
            this.TabAbaCodigos.Controls.Add(this.label67);
            this.TabAbaCodigos.Controls.Add(this.CmAteExtrato);
            this.TabAbaCodigos.Controls.Add(this.CmFilialLista);
            this.TabAbaCodigos.Controls.Add(this.label36);
            this.TabAbaCodigos.Controls.Add(this.CmInterna);
            this.TabAbaCodigos.Controls.Add(this.CmBuscarExtrato);
            this.TabAbaCodigos.Controls.Add(this.label84);
            this.TabAbaCodigos.Controls.Add(this.CmDesdeExtrato);
            this.TabAbaCodigos.Controls.Add(this.CmEntrada);
            this.TabAbaCodigos.Controls.Add(this.CmSaida);
            this.TabAbaCodigos.Location = new System.Drawing.Point(4, 28);
            this.TabAbaCodigos.Name = "TabAbaCodigos";
            this.TabAbaCodigos.Padding = new System.Windows.Forms.Padding(3);
            this.TabAbaCodigos.Size = new System.Drawing.Size(1169, 525);
            this.TabAbaCodigos.TabIndex = 13;
            this.TabAbaCodigos.Text = "Extrato";
            this.TabAbaCodigos.UseVisualStyleBackColor = true;
            // 
            // CmResumoEntradaSaida
            //
            this.CmResumoEntradaSaida.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmResumoEntradaSaida.Location = new System.Drawing.Point(8, 297);
            this.CmResumoEntradaSaida.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.CmResumoEntradaSaida.MaxLength = 512;
            this.CmResumoEntradaSaida.Multiline = true;
            this.CmResumoEntradaSaida.Name = "CmResumoEntradaSaida";
            this.CmResumoEntradaSaida.Size = new System.Drawing.Size(152, 111);
            this.CmResumoEntradaSaida.TabIndex = 98;
            this.CmResumoEntradaSaida.TabStop = false;
            // 
            // GridExtrato
            //
            this.GridExtrato.AccessibleName = "Table";
            this.GridExtrato.AllowDraggingColumns = true;
            this.GridExtrato.AllowEditing = false;
            this.GridExtrato.AllowResizingColumns = true;
            this.GridExtrato.AllowStandardTab = true;
            this.GridExtrato.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            this.GridExtrato.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.GridExtrato.HeaderRowHeight = 25;
            this.GridExtrato.Location = new System.Drawing.Point(180, 5);
            this.GridExtrato.Name = "GridExtrato";
            this.GridExtrato.RowHeaderWidth = 20D;
            this.GridExtrato.RowHeight = 20;
            this.GridExtrato.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.GridExtrato.Size = new System.Drawing.Size(983, 524);
            this.GridExtrato.Style.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.GridExtrato.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridExtrato.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridExtrato.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridExtrato.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));

            this.GridExtrato.TabIndex = 97;
            this.GridExtrato.Text = "Grid";

            // 
            // label67
            // 
            this.label67.AutoSize = true;
            this.label67.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label67.Location = new System.Drawing.Point(11, 100);
            this.label67.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(24, 15);
            this.label67.TabIndex = 96;
            this.label67.Text = "Até";
            // 
            // CmAteExtrato
            // 
            this.CmAteExtrato.CustomFormat = "dd/mm/yyyy";
            this.CmAteExtrato.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmAteExtrato.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.CmAteExtrato.Location = new System.Drawing.Point(55, 100);
            this.CmAteExtrato.Margin = new System.Windows.Forms.Padding(2);
            this.CmAteExtrato.Name = "CmAteExtrato";
            this.CmAteExtrato.Size = new System.Drawing.Size(102, 21);
            this.CmAteExtrato.TabIndex = 95;
            this.CmAteExtrato.TabStop = false;
            this.CmAteExtrato.ValueChanged += new System.EventHandler(this.EvPularCamposDataDateTimePicker);
            // 
            // CmFilialLista
            // 
            this.CmFilialLista.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmFilialLista.Location = new System.Drawing.Point(55, 141);
            this.CmFilialLista.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.CmFilialLista.MaxLength = 512;
            this.CmFilialLista.Name = "CmFilialLista";
            this.CmFilialLista.Size = new System.Drawing.Size(102, 21);
            this.CmFilialLista.TabIndex = 94;
            this.CmFilialLista.TabStop = false;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label36.Location = new System.Drawing.Point(11, 144);
            this.label36.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(33, 15);
            this.label36.TabIndex = 93;
            this.label36.Text = "Filial";
            // 
            // CmInterna
            // 
            this.CmInterna.AutoSize = true;
            this.CmInterna.Checked = true;
            this.CmInterna.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CmInterna.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmInterna.Location = new System.Drawing.Point(8, 50);
            this.CmInterna.Margin = new System.Windows.Forms.Padding(2);
            this.CmInterna.Name = "CmInterna";
            this.CmInterna.Size = new System.Drawing.Size(64, 19);
            this.CmInterna.TabIndex = 91;
            this.CmInterna.TabStop = false;
            this.CmInterna.Text = "Interna";
            this.CmInterna.UseVisualStyleBackColor = true;
            // 
            // CmBuscarExtrato
            // 
            this.CmBuscarExtrato.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmBuscarExtrato.Image = global::TortaVio.Properties.Resources.Pesquisar;
            this.CmBuscarExtrato.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmBuscarExtrato.Location = new System.Drawing.Point(5, 191);
            this.CmBuscarExtrato.Margin = new System.Windows.Forms.Padding(2);
            this.CmBuscarExtrato.Name = "CmBuscarExtrato";
            this.CmBuscarExtrato.Size = new System.Drawing.Size(152, 70);
            this.CmBuscarExtrato.TabIndex = 90;
            this.CmBuscarExtrato.Text = "Buscar\r\nExtrato";
            this.CmBuscarExtrato.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CmBuscarExtrato.UseVisualStyleBackColor = true;
            this.CmBuscarExtrato.Click += new System.EventHandler(this.BtPesquisarExtrato_Click);
            // 
            // label84
            // 
            this.label84.AutoSize = true;
            this.label84.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label84.Location = new System.Drawing.Point(9, 79);
            this.label84.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label84.Name = "label84";
            this.label84.Size = new System.Drawing.Size(23, 15);
            this.label84.TabIndex = 89;
            this.label84.Text = "De";
            // 
            // CmDesdeExtrato
            // 
            this.CmDesdeExtrato.CustomFormat = "dd/mm/yyyy";
            this.CmDesdeExtrato.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmDesdeExtrato.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.CmDesdeExtrato.Location = new System.Drawing.Point(55, 76);
            this.CmDesdeExtrato.Margin = new System.Windows.Forms.Padding(2);
            this.CmDesdeExtrato.Name = "CmDesdeExtrato";
            this.CmDesdeExtrato.Size = new System.Drawing.Size(102, 21);
            this.CmDesdeExtrato.TabIndex = 88;
            this.CmDesdeExtrato.TabStop = false;
            this.CmDesdeExtrato.ValueChanged += new System.EventHandler(this.EvPularCamposDataDateTimePicker);
            // 
            // CmEntrada
            // 
            this.CmEntrada.AutoSize = true;
            this.CmEntrada.Checked = true;
            this.CmEntrada.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CmEntrada.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmEntrada.Location = new System.Drawing.Point(8, 34);
            this.CmEntrada.Margin = new System.Windows.Forms.Padding(2);
            this.CmEntrada.Name = "CmEntrada";
            this.CmEntrada.Size = new System.Drawing.Size(69, 19);
            this.CmEntrada.TabIndex = 87;
            this.CmEntrada.TabStop = false;
            this.CmEntrada.Text = "Entrada";
            this.CmEntrada.UseVisualStyleBackColor = true;
            // 
            // CmSaida
            // 
            this.CmSaida.AutoSize = true;
            this.CmSaida.Checked = true;
            this.CmSaida.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CmSaida.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmSaida.Location = new System.Drawing.Point(8, 17);
            this.CmSaida.Margin = new System.Windows.Forms.Padding(2);
            this.CmSaida.Name = "CmSaida";
            this.CmSaida.Size = new System.Drawing.Size(58, 19);
            this.CmSaida.TabIndex = 86;
            this.CmSaida.TabStop = false;
            this.CmSaida.Text = "Saída";
            this.CmSaida.UseVisualStyleBackColor = true;
            //
            // TabAbaAliquotas
            //
            this.TabAbaAliquotas.Controls.Add(this.CmNCMAliquota);
            this.TabAbaAliquotas.Controls.Add(this.label30);
            this.TabAbaAliquotas.Controls.Add(this.CmAliquotas);
            this.TabAbaAliquotas.Location = new System.Drawing.Point(4, 28);
            this.TabAbaAliquotas.Name = "TabAbaAliquotas";
            this.TabAbaAliquotas.Padding = new System.Windows.Forms.Padding(3);
            this.TabAbaAliquotas.Size = new System.Drawing.Size(1169, 525);
            this.TabAbaAliquotas.TabIndex = 14;
            this.TabAbaAliquotas.Text = "Alíquotas";
            this.TabAbaAliquotas.UseVisualStyleBackColor = true;
            // 
            // CmNCMAliquota
            // 
            this.CmNCMAliquota.AutoSize = true;
            this.CmNCMAliquota.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmNCMAliquota.ForeColor = System.Drawing.Color.Red;
            this.CmNCMAliquota.Location = new System.Drawing.Point(337, 18);
            this.CmNCMAliquota.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.CmNCMAliquota.Name = "CmNCMAliquota";
            this.CmNCMAliquota.Size = new System.Drawing.Size(40, 16);
            this.CmNCMAliquota.TabIndex = 31;
            this.CmNCMAliquota.Text = "NCM";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label30.ForeColor = System.Drawing.Color.Red;
            this.label30.Location = new System.Drawing.Point(7, 18);
            this.label30.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(321, 16);
            this.label30.TabIndex = 30;
            this.label30.Text = "Alíquotas definidas para todos os produtos da NCM: ";
            // 
            // CmAliquotas
            // 
            this.CmAliquotas.BackColor = System.Drawing.Color.Beige;
            this.CmAliquotas.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.CmAliquotas.FullRowSelect = true;
            this.CmAliquotas.GridLines = true;
            this.CmAliquotas.Location = new System.Drawing.Point(3, 45);
            this.CmAliquotas.Margin = new System.Windows.Forms.Padding(2);
            this.CmAliquotas.Name = "CmAliquotas";
            this.CmAliquotas.Size = new System.Drawing.Size(1161, 486);
            this.CmAliquotas.TabIndex = 29;
            this.CmAliquotas.TabStop = false;
            this.CmAliquotas.UseCompatibleStateImageBehavior = false;
            this.CmAliquotas.View = System.Windows.Forms.View.Details;
            //
            // TabAbaEstoque
            //
            this.TabAbaEstoque.Controls.Add(this.CmEstoqueLotes);
            this.TabAbaEstoque.Controls.Add(this.CmEstoqueCCustos);
            this.TabAbaEstoque.Location = new System.Drawing.Point(4, 28);
            this.TabAbaEstoque.Name = "TabAbaEstoque";
            this.TabAbaEstoque.Padding = new System.Windows.Forms.Padding(3);
            this.TabAbaEstoque.Size = new System.Drawing.Size(1169, 525);
            this.TabAbaEstoque.TabIndex = 15;
            this.TabAbaEstoque.Text = "Estoques";
            this.TabAbaEstoque.UseVisualStyleBackColor = true;
            // 
            // CmEstoqueLotes
            // 
            this.CmEstoqueLotes.AllowUserToAddRows = false;
            this.CmEstoqueLotes.AllowUserToDeleteRows = false;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.LightBlue;
            this.CmEstoqueLotes.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle6;
            this.CmEstoqueLotes.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.CmEstoqueLotes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.CmEstoqueLotes.Location = new System.Drawing.Point(602, 5);
            this.CmEstoqueLotes.Margin = new System.Windows.Forms.Padding(2);
            this.CmEstoqueLotes.Name = "CmEstoqueLotes";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.Format = "N0";
            dataGridViewCellStyle7.NullValue = null;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.CmEstoqueLotes.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.CmEstoqueLotes.RowHeadersVisible = false;
            this.CmEstoqueLotes.RowHeadersWidth = 51;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.CmEstoqueLotes.RowsDefaultCellStyle = dataGridViewCellStyle8;
            this.CmEstoqueLotes.RowTemplate.DefaultCellStyle.Format = "N2";
            this.CmEstoqueLotes.RowTemplate.DefaultCellStyle.NullValue = null;
            this.CmEstoqueLotes.Size = new System.Drawing.Size(562, 514);
            this.CmEstoqueLotes.StandardTab = true;
            this.CmEstoqueLotes.TabIndex = 42;
            // 
            // CmEstoqueCCustos
            // 
            this.CmEstoqueCCustos.AllowUserToAddRows = false;
            this.CmEstoqueCCustos.AllowUserToDeleteRows = false;
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.LightBlue;
            this.CmEstoqueCCustos.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle9;
            this.CmEstoqueCCustos.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
            this.CmEstoqueCCustos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.CmEstoqueCCustos.Location = new System.Drawing.Point(3, 5);
            this.CmEstoqueCCustos.Margin = new System.Windows.Forms.Padding(2);
            this.CmEstoqueCCustos.Name = "CmEstoqueCCustos";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.Format = "N0";
            dataGridViewCellStyle10.NullValue = null;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.GradientActiveCaption;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.CmEstoqueCCustos.RowHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.CmEstoqueCCustos.RowHeadersVisible = false;
            this.CmEstoqueCCustos.RowHeadersWidth = 51;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("Cascadia Mono", 8.25F);
            this.CmEstoqueCCustos.RowsDefaultCellStyle = dataGridViewCellStyle11;
            this.CmEstoqueCCustos.RowTemplate.DefaultCellStyle.Format = "N2";
            this.CmEstoqueCCustos.RowTemplate.DefaultCellStyle.NullValue = null;
            this.CmEstoqueCCustos.Size = new System.Drawing.Size(562, 514);
            this.CmEstoqueCCustos.StandardTab = true;
            this.CmEstoqueCCustos.TabIndex = 41;
            //
            // TabAbaSimilares
            //
            this.TabAbaSimilares.Controls.Add(this.BtSimilares);
            this.TabAbaSimilares.Controls.Add(this.GridSimilares);
            this.TabAbaSimilares.Location = new System.Drawing.Point(4, 28);
            this.TabAbaSimilares.Name = "TabAbaSimilares";
            this.TabAbaSimilares.Padding = new System.Windows.Forms.Padding(3);
            this.TabAbaSimilares.Size = new System.Drawing.Size(1169, 525);
            this.TabAbaSimilares.TabIndex = 16;
            this.TabAbaSimilares.Text = "Similares";
            this.TabAbaSimilares.UseVisualStyleBackColor = true;
            // 
            // BtSimilares
            // 
            this.BtSimilares.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.BtSimilares.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtSimilares.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.BtSimilares.Image = global::TortaVio.Properties.Resources.AlterarV;
            this.BtSimilares.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtSimilares.Location = new System.Drawing.Point(430, 452);
            this.BtSimilares.Margin = new System.Windows.Forms.Padding(2);
            this.BtSimilares.Name = "BtSimilares";
            this.BtSimilares.Size = new System.Drawing.Size(280, 64);
            this.BtSimilares.TabIndex = 100;
            this.BtSimilares.Text = "Atualizar Similares";
            this.BtSimilares.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtSimilares.UseVisualStyleBackColor = false;
            this.BtSimilares.Click += new System.EventHandler(this.BtSimilares_Click);
            // 
            // GridSimilares
            // 
            this.GridSimilares.AccessibleName = "Table";
            this.GridSimilares.AllowDraggingColumns = true;
            this.GridSimilares.AllowEditing = false;
            this.GridSimilares.AllowResizingColumns = true;
            this.GridSimilares.AllowStandardTab = true;
            this.GridSimilares.AutoGenerateColumns = false;
            this.GridSimilares.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.AllCells;
            this.GridSimilares.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.GridSimilares.HeaderRowHeight = 25;
            this.GridSimilares.Location = new System.Drawing.Point(2, 6);
            this.GridSimilares.Name = "GridSimilares";
            this.GridSimilares.RowHeaderWidth = 20D;
            this.GridSimilares.RowHeight = 20;
            this.GridSimilares.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.GridSimilares.Size = new System.Drawing.Size(1161, 428);
            this.GridSimilares.Style.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.GridSimilares.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridSimilares.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridSimilares.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridSimilares.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridSimilares.TabIndex = 98;
            this.GridSimilares.Text = "Grid";
            //
            // TabAbaSimulacao
            //
            this.TabAbaSimulacao.Controls.Add(this.BtBuscarQualidade);
            this.TabAbaSimulacao.Controls.Add(this.GridTabelasPrecos);
            this.TabAbaSimulacao.Controls.Add(this.BtTabelasPrecos);
            this.TabAbaSimulacao.Controls.Add(this.label78);
            this.TabAbaSimulacao.Controls.Add(this.TbSimulacaoFilial);
            this.TabAbaSimulacao.Controls.Add(this.label71);
            this.TabAbaSimulacao.Controls.Add(this.BtIdeiaSimulacao);
            this.TabAbaSimulacao.Controls.Add(this.BtAnalisePreco);
            this.TabAbaSimulacao.Controls.Add(this.label77);
            this.TabAbaSimulacao.Controls.Add(this.label76);
            this.TabAbaSimulacao.Controls.Add(this.label72);
            this.TabAbaSimulacao.Controls.Add(this.TbSimulacaoCustoMedio);
            this.TabAbaSimulacao.Controls.Add(this.TbSimulacaoUltimoCusto);
            this.TabAbaSimulacao.Controls.Add(this.TbSimulacaoUltPrecoCompra);
            this.TabAbaSimulacao.Controls.Add(this.groupBox6);
            this.TabAbaSimulacao.Controls.Add(this.BtSimular);
            this.TabAbaSimulacao.Controls.Add(this.groupBox3);
            this.TabAbaSimulacao.Controls.Add(this.groupBox1);
            this.TabAbaSimulacao.Controls.Add(this.groupBox4);
            this.TabAbaSimulacao.Location = new System.Drawing.Point(4, 28);
            this.TabAbaSimulacao.Name = "TabAbaSimulacao";
            this.TabAbaSimulacao.Padding = new System.Windows.Forms.Padding(3);
            this.TabAbaSimulacao.Size = new System.Drawing.Size(1169, 525);
            this.TabAbaSimulacao.TabIndex = 12;
            this.TabAbaSimulacao.Text = "Simulação";
            this.TabAbaSimulacao.UseVisualStyleBackColor = true;
            //
            // BtBuscarQualidade
            //
            this.BtBuscarQualidade.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.BtBuscarQualidade.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtBuscarQualidade.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            this.BtBuscarQualidade.Image = global::TortaVio.Properties.Resources.Importar2;
            this.BtBuscarQualidade.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        }
    }
}
