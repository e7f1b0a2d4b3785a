namespace TortaVio.Ferramentas
{
    partial class FmImportaExcel
    {
        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.CmSair = new System.Windows.Forms.Button();
            this.CmImportar = new System.Windows.Forms.Button();
            this.CmArquivo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.CmProgresso = new System.Windows.Forms.ProgressBar();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.CmCest = new System.Windows.Forms.RadioButton();
            this.CmNCM = new System.Windows.Forms.RadioButton();
            this.CmMarcas = new System.Windows.Forms.RadioButton();
            this.CmProdutosMitra = new System.Windows.Forms.RadioButton();
            this.CmCategorias = new System.Windows.Forms.RadioButton();
            this.CmUnidades = new System.Windows.Forms.RadioButton();
            this.CmProdutos = new System.Windows.Forms.RadioButton();
            this.CmClifor = new System.Windows.Forms.RadioButton();
            this.CmPlano = new System.Windows.Forms.RadioButton();
            this.CmOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.CmBuscaArquivo = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.CmPrimeiraLinha = new System.Windows.Forms.TextBox();
            this.CmProgressoGravados = new System.Windows.Forms.ProgressBar();
            this.CmObs = new System.Windows.Forms.RichTextBox();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // CmSair
            // 
            this.CmSair.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmSair.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmSair.Image = global::TortaVio.Properties.Resources.Sair;
            this.CmSair.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmSair.Location = new System.Drawing.Point(261, 306);
            this.CmSair.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.CmSair.Name = "CmSair";
            this.CmSair.Size = new System.Drawing.Size(183, 82);
            this.CmSair.TabIndex = 4;
            this.CmSair.Text = "&Sair";
            this.CmSair.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CmSair.UseVisualStyleBackColor = true;
            this.CmSair.Click += new System.EventHandler(this.CmSair_Click);
            // 
            // CmImportar
            // 
            this.CmImportar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmImportar.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmImportar.Image = global::TortaVio.Properties.Resources.Excel;
            this.CmImportar.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmImportar.Location = new System.Drawing.Point(71, 306);
            this.CmImportar.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.CmImportar.Name = "CmImportar";
            this.CmImportar.Size = new System.Drawing.Size(183, 82);
            this.CmImportar.TabIndex = 3;
            this.CmImportar.Text = "&Importar";
            this.CmImportar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CmImportar.UseVisualStyleBackColor = true;
            this.CmImportar.Click += new System.EventHandler(this.CmImportar_Click);
            // 
            // CmArquivo
            // 
            this.CmArquivo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmArquivo.Location = new System.Drawing.Point(22, 239);
            this.CmArquivo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.CmArquivo.Name = "CmArquivo";
            this.CmArquivo.Size = new System.Drawing.Size(431, 21);
            this.CmArquivo.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(22, 223);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 15);
            this.label3.TabIndex = 1;
            this.label3.Text = "Arquivo Excel";
            // 
            // CmProgresso
            // 
            this.CmProgresso.Location = new System.Drawing.Point(7, 435);
            this.CmProgresso.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.CmProgresso.Name = "CmProgresso";
            this.CmProgresso.Size = new System.Drawing.Size(515, 27);
            this.CmProgresso.TabIndex = 5;
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Beige;
            this.groupBox2.Controls.Add(this.CmCest);
            this.groupBox2.Controls.Add(this.CmNCM);
            this.groupBox2.Controls.Add(this.CmMarcas);
            this.groupBox2.Controls.Add(this.CmProdutosMitra);
            this.groupBox2.Controls.Add(this.CmCategorias);
            this.groupBox2.Controls.Add(this.CmUnidades);
            this.groupBox2.Controls.Add(this.CmProdutos);
            this.groupBox2.Controls.Add(this.CmClifor);
            this.groupBox2.Controls.Add(this.CmPlano);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.groupBox2.Location = new System.Drawing.Point(22, 18);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(500, 110);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Tabelas";
            this.groupBox2.Enter += new System.EventHandler(this.CmTabelas_Enter);
            // 
            // CmCest
            // 
            this.CmCest.AutoSize = true;
            this.CmCest.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmCest.Location = new System.Drawing.Point(282, 78);
            this.CmCest.Name = "CmCest";
            this.CmCest.Size = new System.Drawing.Size(49, 19);
            this.CmCest.TabIndex = 8;
            this.CmCest.TabStop = true;
            this.CmCest.Text = "Cest";
            this.CmCest.UseVisualStyleBackColor = true;
            // 
            // CmNCM
            // 
            this.CmNCM.AutoSize = true;
            this.CmNCM.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmNCM.Location = new System.Drawing.Point(150, 78);
            this.CmNCM.Name = "CmNCM";
            this.CmNCM.Size = new System.Drawing.Size(53, 19);
            this.CmNCM.TabIndex = 7;
            this.CmNCM.TabStop = true;
            this.CmNCM.Text = "NCM";
            this.CmNCM.UseVisualStyleBackColor = true;
            // 
            // CmMarcas
            // 
            this.CmMarcas.AutoSize = true;
            this.CmMarcas.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmMarcas.Location = new System.Drawing.Point(37, 78);
            this.CmMarcas.Name = "CmMarcas";
            this.CmMarcas.Size = new System.Drawing.Size(66, 19);
            this.CmMarcas.TabIndex = 6;
            this.CmMarcas.TabStop = true;
            this.CmMarcas.Text = "Marcas";
            this.CmMarcas.UseVisualStyleBackColor = true;
            // 
            // CmProdutosMitra
            // 
            this.CmProdutosMitra.AutoSize = true;
            this.CmProdutosMitra.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmProdutosMitra.Location = new System.Drawing.Point(282, 53);
            this.CmProdutosMitra.Name = "CmProdutosMitra";
            this.CmProdutosMitra.Size = new System.Drawing.Size(130, 19);
            this.CmProdutosMitra.TabIndex = 5;
            this.CmProdutosMitra.TabStop = true;
            this.CmProdutosMitra.Text = "Produto Norvale";
            this.CmProdutosMitra.UseVisualStyleBackColor = true;
            // 
            // CmCategorias
            // 
            this.CmCategorias.AutoSize = true;
            this.CmCategorias.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmCategorias.Location = new System.Drawing.Point(150, 53);
            this.CmCategorias.Name = "CmCategorias";
            this.CmCategorias.Size = new System.Drawing.Size(84, 19);
            this.CmCategorias.TabIndex = 4;
            this.CmCategorias.TabStop = true;
            this.CmCategorias.Text = "Categorias";
            this.CmCategorias.UseVisualStyleBackColor = true;
            // 
            // CmUnidades
            // 
            this.CmUnidades.AutoSize = true;
            this.CmUnidades.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmUnidades.Location = new System.Drawing.Point(37, 53);
            this.CmUnidades.Name = "CmUnidades";
            this.CmUnidades.Size = new System.Drawing.Size(78, 19);
            this.CmUnidades.TabIndex = 3;
            this.CmUnidades.TabStop = true;
            this.CmUnidades.Text = "Unidades";
            this.CmUnidades.UseVisualStyleBackColor = true;
            // 
            // CmProdutos
            // 
            this.CmProdutos.AutoSize = true;
            this.CmProdutos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmProdutos.Location = new System.Drawing.Point(150, 28);
            this.CmProdutos.Name = "CmProdutos";
            this.CmProdutos.Size = new System.Drawing.Size(74, 19);
            this.CmProdutos.TabIndex = 1;
            this.CmProdutos.TabStop = true;
            this.CmProdutos.Text = "Produtos";
            this.CmProdutos.UseVisualStyleBackColor = true;
            this.CmProdutos.CheckedChanged += new System.EventHandler(this.CmTabela_CheckedChanged);
            // 
            // CmClifor
            // 
            this.CmClifor.AutoSize = true;
            this.CmClifor.Checked = true;
            this.CmClifor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmClifor.Location = new System.Drawing.Point(37, 28);
            this.CmClifor.Name = "CmClifor";
            this.CmClifor.Size = new System.Drawing.Size(53, 19);
            this.CmClifor.TabIndex = 0;
            this.CmClifor.TabStop = true;
            this.CmClifor.Text = "Clifor";
            this.CmClifor.UseVisualStyleBackColor = true;
            this.CmClifor.CheckedChanged += new System.EventHandler(this.CmTabela_CheckedChanged);
            // 
            // CmPlano
            // 
            this.CmPlano.AutoSize = true;
            this.CmPlano.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmPlano.Location = new System.Drawing.Point(282, 28);
            this.CmPlano.Name = "CmPlano";
            this.CmPlano.Size = new System.Drawing.Size(57, 19);
            this.CmPlano.TabIndex = 2;
            this.CmPlano.TabStop = true;
            this.CmPlano.Text = "Plano";
            this.CmPlano.UseVisualStyleBackColor = true;
            this.CmPlano.CheckedChanged += new System.EventHandler(this.CmTabela_CheckedChanged);
            // 
            // CmOpenFileDialog
            // 
            this.CmOpenFileDialog.FileName = "openFileDialog1";
            // 
            // CmBuscaArquivo
            // 
            this.CmBuscaArquivo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmBuscaArquivo.Image = global::TortaVio.Properties.Resources.Pasta;
            this.CmBuscaArquivo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmBuscaArquivo.Location = new System.Drawing.Point(461, 229);
            this.CmBuscaArquivo.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.CmBuscaArquivo.Name = "CmBuscaArquivo";
            this.CmBuscaArquivo.Size = new System.Drawing.Size(38, 41);
            this.CmBuscaArquivo.TabIndex = 8;
            this.CmBuscaArquivo.TabStop = false;
            this.CmBuscaArquivo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CmBuscaArquivo.UseVisualStyleBackColor = true;
            this.CmBuscaArquivo.Click += new System.EventHandler(this.CmBuscaArquivo_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(22, 153);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(147, 15);
            this.label4.TabIndex = 14;
            this.label4.Text = "Primeira Linha a Importar";
            // 
            // CmPrimeiraLinha
            // 
            this.CmPrimeiraLinha.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmPrimeiraLinha.Location = new System.Drawing.Point(22, 171);
            this.CmPrimeiraLinha.MaxLength = 25;
            this.CmPrimeiraLinha.Name = "CmPrimeiraLinha";
            this.CmPrimeiraLinha.Size = new System.Drawing.Size(77, 21);
            this.CmPrimeiraLinha.TabIndex = 15;
            this.CmPrimeiraLinha.TabStop = false;
            this.CmPrimeiraLinha.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CmProgressoGravados
            // 
            this.CmProgressoGravados.Location = new System.Drawing.Point(7, 402);
            this.CmProgressoGravados.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.CmProgressoGravados.Name = "CmProgressoGravados";
            this.CmProgressoGravados.Size = new System.Drawing.Size(515, 27);
            this.CmProgressoGravados.TabIndex = 16;
            // 
            // CmObs
            // 
            this.CmObs.Location = new System.Drawing.Point(546, 18);
            this.CmObs.Name = "CmObs";
            this.CmObs.Size = new System.Drawing.Size(437, 444);
            this.CmObs.TabIndex = 17;
            this.CmObs.Text = "";
            this.CmObs.WordWrap = false;
            // 
            // FmImportaExcel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1001, 478);
            this.Controls.Add(this.CmObs);
            this.Controls.Add(this.CmProgressoGravados);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.CmPrimeiraLinha);
            this.Controls.Add(this.CmBuscaArquivo);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.CmProgresso);
            this.Controls.Add(this.CmSair);
            this.Controls.Add(this.CmImportar);
            this.Controls.Add(this.CmArquivo);
            this.Controls.Add(this.label3);
            this.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.Name = "FmImportaExcel";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Importações Excel               [FmImportaExcel]";
            this.Load += new System.EventHandler(this.fm_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button CmSair;
        private System.Windows.Forms.Button CmImportar;
        private System.Windows.Forms.TextBox CmArquivo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ProgressBar CmProgresso;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton CmCest;
        private System.Windows.Forms.RadioButton CmNCM;
        private System.Windows.Forms.RadioButton CmMarcas;
        private System.Windows.Forms.RadioButton CmProdutosMitra;
        private System.Windows.Forms.RadioButton CmCategorias;
        private System.Windows.Forms.RadioButton CmUnidades;
        private System.Windows.Forms.RadioButton CmProdutos;
        private System.Windows.Forms.RadioButton CmClifor;
        private System.Windows.Forms.RadioButton CmPlano;
        private System.Windows.Forms.OpenFileDialog CmOpenFileDialog;
        private System.Windows.Forms.Button CmBuscaArquivo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox CmPrimeiraLinha;
        private System.Windows.Forms.ProgressBar CmProgressoGravados;
        private System.Windows.Forms.RichTextBox CmObs;
    }
}
