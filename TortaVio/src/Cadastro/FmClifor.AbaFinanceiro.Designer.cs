using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.WinForms.DataGrid;
using Syncfusion.WinForms.DataGrid.Enums;
using Syncfusion.Windows.Forms.Tools;


namespace TortaVio.Cadastro
{
    public partial class FmClifor : Form
    {
        /// <summary>
        /// Sets up the orders, contacts and financial tabs; financial totals are read-only.
        /// </summary>
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FmClifor));
            this.label14.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(37, 13);
            this.label14.TabIndex = 11;
            this.label14.Text = "Status";
            // 
            // CmStatus
            // 
            this.CmStatus.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CmStatus.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CmStatus.BackColor = System.Drawing.Color.Beige;
            this.CmStatus.DropDownHeight = 250;
            this.CmStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmStatus.DropDownWidth = 250;
            this.CmStatus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.CmStatus.FormattingEnabled = true;
            this.CmStatus.IntegralHeight = false;
            this.CmStatus.Location = new System.Drawing.Point(365, 71);
            this.CmStatus.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmStatus.Name = "CmStatus";
            this.CmStatus.Size = new System.Drawing.Size(147, 21);
            this.CmStatus.TabIndex = 12;
            this.CmStatus.Leave += new System.EventHandler(this.cmStatus_Leave);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label10.Location = new System.Drawing.Point(302, 408);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(34, 13);
            this.label10.TabIndex = 56;
            this.label10.Text = "Bairro";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label9.Location = new System.Drawing.Point(11, 387);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 13);
            this.label9.TabIndex = 52;
            this.label9.Text = "Endereço";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label6.Location = new System.Drawing.Point(11, 121);
            this.label6.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(50, 13);
            this.label6.TabIndex = 7;
            this.label6.Text = "Inscrição";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label5.Location = new System.Drawing.Point(11, 98);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "CNPJ / CPF";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label3.Location = new System.Drawing.Point(11, 74);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Nome Reduzido";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label2.Location = new System.Drawing.Point(11, 18);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Nome";
            // 
            // TabAbaPedidos
            // 
            this.TabAbaPedidos.Controls.Add(this.GridPedidos);
            this.TabAbaPedidos.Controls.Add(this.CmLinhasPedidos);
            this.TabAbaPedidos.Controls.Add(this.label34);
            this.TabAbaPedidos.Controls.Add(this.CmPedidosComItens);
            this.TabAbaPedidos.Controls.Add(this.CmPesquisarPedido);
            this.TabAbaPedidos.Controls.Add(this.CmPedidosFechados);
            this.TabAbaPedidos.Controls.Add(this.CmPedidosAbertos);
            this.TabAbaPedidos.Location = new System.Drawing.Point(4, 28);
            this.TabAbaPedidos.Name = "TabAbaPedidos";
            this.TabAbaPedidos.Padding = new System.Windows.Forms.Padding(3);
            this.TabAbaPedidos.Size = new System.Drawing.Size(1155, 560);
            this.TabAbaPedidos.TabIndex = 5;
            this.TabAbaPedidos.Text = "Pedidos";
            this.TabAbaPedidos.UseVisualStyleBackColor = true;
            // 
            // GridPedidos
            // 
            this.GridPedidos.AccessibleName = "Table";
            this.GridPedidos.AllowDraggingColumns = true;
            this.GridPedidos.AllowEditing = false;
            this.GridPedidos.AllowFiltering = true;
            this.GridPedidos.AllowResizingColumns = true;
            this.GridPedidos.AllowStandardTab = true;
            this.GridPedidos.AutoGenerateColumns = false;
            this.GridPedidos.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
            this.GridPedidos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GridPedidos.HeaderRowHeight = 25;
            this.GridPedidos.Location = new System.Drawing.Point(135, 20);
            this.GridPedidos.Name = "GridPedidos";
            this.GridPedidos.RowHeaderWidth = 20D;
            this.GridPedidos.RowHeight = 20;
            this.GridPedidos.SelectionMode = Syncfusion.WinForms.DataGrid.Enums.GridSelectionMode.Extended;
            this.GridPedidos.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.GridPedidos.Size = new System.Drawing.Size(1014, 529);
            this.GridPedidos.Style.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.GridPedidos.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridPedidos.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridPedidos.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridPedidos.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridPedidos.TabIndex = 74;
            this.GridPedidos.Text = "Grid";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label34.Location = new System.Drawing.Point(4, 173);
            this.label34.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(74, 15);
            this.label34.TabIndex = 68;
            this.label34.Text = "Núm Linhas";
            // 
            // CmPedidosComItens
            // 
            this.CmPedidosComItens.AutoSize = true;
            this.CmPedidosComItens.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmPedidosComItens.Location = new System.Drawing.Point(16, 140);
            this.CmPedidosComItens.Name = "CmPedidosComItens";
            this.CmPedidosComItens.Size = new System.Drawing.Size(81, 19);
            this.CmPedidosComItens.TabIndex = 67;
            this.CmPedidosComItens.TabStop = false;
            this.CmPedidosComItens.Text = "Com Itens";
            this.CmPedidosComItens.UseVisualStyleBackColor = true;
            // 
            // CmPesquisarPedido
            // 
            this.CmPesquisarPedido.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmPesquisarPedido.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmPesquisarPedido.Image = ((System.Drawing.Image)(resources.GetObject("CmPesquisarPedido.Image")));
            this.CmPesquisarPedido.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmPesquisarPedido.Location = new System.Drawing.Point(10, 22);
            this.CmPesquisarPedido.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmPesquisarPedido.Name = "CmPesquisarPedido";
            this.CmPesquisarPedido.Size = new System.Drawing.Size(114, 46);
            this.CmPesquisarPedido.TabIndex = 66;
            this.CmPesquisarPedido.Text = "Buscar\r\nPedidos";
            this.CmPesquisarPedido.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CmPesquisarPedido.UseVisualStyleBackColor = true;
            this.CmPesquisarPedido.Click += new System.EventHandler(this.MostragemPedido);
            // 
            // CmPedidosFechados
            // 
            this.CmPedidosFechados.AutoSize = true;
            this.CmPedidosFechados.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmPedidosFechados.Location = new System.Drawing.Point(16, 117);
            this.CmPedidosFechados.Name = "CmPedidosFechados";
            this.CmPedidosFechados.Size = new System.Drawing.Size(80, 19);
            this.CmPedidosFechados.TabIndex = 63;
            this.CmPedidosFechados.TabStop = false;
            this.CmPedidosFechados.Text = "Fechados";
            this.CmPedidosFechados.UseVisualStyleBackColor = true;
            // 
            // CmPedidosAbertos
            // 
            this.CmPedidosAbertos.AutoSize = true;
            this.CmPedidosAbertos.Checked = true;
            this.CmPedidosAbertos.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CmPedidosAbertos.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmPedidosAbertos.Location = new System.Drawing.Point(16, 94);
            this.CmPedidosAbertos.Name = "CmPedidosAbertos";
            this.CmPedidosAbertos.Size = new System.Drawing.Size(67, 19);
            this.CmPedidosAbertos.TabIndex = 62;
            this.CmPedidosAbertos.TabStop = false;
            this.CmPedidosAbertos.Text = "Abertos";
            this.CmPedidosAbertos.UseVisualStyleBackColor = true;
            // 
            // TabAbaContatos
            // 
            this.TabAbaContatos.Controls.Add(this.CmContatosLista);
            this.TabAbaContatos.Controls.Add(this.TbContatoCargo);
            this.TabAbaContatos.Controls.Add(this.label100);
            this.TabAbaContatos.Controls.Add(this.label4);
            this.TabAbaContatos.Controls.Add(this.CmContatoTexto);
            this.TabAbaContatos.Controls.Add(this.CmExcluirContato);
            this.TabAbaContatos.Controls.Add(this.CmEditarContato);
            this.TabAbaContatos.Controls.Add(this.CmContatoEMail);
            this.TabAbaContatos.Controls.Add(this.label19);
            this.TabAbaContatos.Controls.Add(this.CmContatoTelefone);
            this.TabAbaContatos.Controls.Add(this.label22);
            this.TabAbaContatos.Controls.Add(this.label30);
            this.TabAbaContatos.Controls.Add(this.CmContatoTipo);
            this.TabAbaContatos.Controls.Add(this.CmContatoNome);
            this.TabAbaContatos.Controls.Add(this.label55);
            this.TabAbaContatos.Controls.Add(this.CmContatoId);
            this.TabAbaContatos.Controls.Add(this.label91);
            this.TabAbaContatos.Location = new System.Drawing.Point(4, 28);
            this.TabAbaContatos.Name = "TabAbaContatos";
            this.TabAbaContatos.Padding = new System.Windows.Forms.Padding(3);
            this.TabAbaContatos.Size = new System.Drawing.Size(1155, 560);
            this.TabAbaContatos.TabIndex = 6;
            this.TabAbaContatos.Text = "Contatos";
            this.TabAbaContatos.UseVisualStyleBackColor = true;
            // 
            // CmContatosLista
            // 
            this.CmContatosLista.BackColor = System.Drawing.Color.Beige;
            this.CmContatosLista.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmContatosLista.FullRowSelect = true;
            this.CmContatosLista.GridLines = true;
            this.CmContatosLista.Location = new System.Drawing.Point(4, 177);
            this.CmContatosLista.Margin = new System.Windows.Forms.Padding(2);
            this.CmContatosLista.Name = "CmContatosLista";
            this.CmContatosLista.Size = new System.Drawing.Size(1146, 367);
            this.CmContatosLista.TabIndex = 28;
            this.CmContatosLista.TabStop = false;
            this.CmContatosLista.UseCompatibleStateImageBehavior = false;
            this.CmContatosLista.View = System.Windows.Forms.View.Details;
            this.CmContatosLista.Click += new System.EventHandler(this.CmContatosLista_Click);
            // 
            // TbContatoCargo
            // 
            this.TbContatoCargo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbContatoCargo.Location = new System.Drawing.Point(82, 40);
            this.TbContatoCargo.MaxLength = 40;
            this.TbContatoCargo.Name = "TbContatoCargo";
            this.TbContatoCargo.Size = new System.Drawing.Size(156, 21);
            this.TbContatoCargo.TabIndex = 7;
            this.TbContatoCargo.Leave += new System.EventHandler(this.CmContatoCarga_Leave);
            // 
            // label100
            // 
            this.label100.AutoSize = true;
            this.label100.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label100.Location = new System.Drawing.Point(10, 43);
            this.label100.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label100.Name = "label100";
            this.label100.Size = new System.Drawing.Size(40, 15);
            this.label100.TabIndex = 6;
            this.label100.Text = "Cargo";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label4.Location = new System.Drawing.Point(10, 96);
            this.label4.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 15);
            this.label4.TabIndex = 12;
            this.label4.Text = "Texto";
            // 
            // CmContatoTexto
            // 
            this.CmContatoTexto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmContatoTexto.Location = new System.Drawing.Point(82, 96);
            this.CmContatoTexto.MaxLength = 250;
            this.CmContatoTexto.Multiline = true;
            this.CmContatoTexto.Name = "CmContatoTexto";
            this.CmContatoTexto.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.CmContatoTexto.Size = new System.Drawing.Size(575, 53);
            this.CmContatoTexto.TabIndex = 13;
            this.CmContatoTexto.Leave += new System.EventHandler(this.CmContatoTexto_Leave);
            // 
            // CmExcluirContato
            // 
            this.CmExcluirContato.BackColor = System.Drawing.Color.LightYellow;
            this.CmExcluirContato.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmExcluirContato.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            this.CmExcluirContato.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmExcluirContato.Location = new System.Drawing.Point(1001, 60);
            this.CmExcluirContato.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmExcluirContato.Name = "CmExcluirContato";
            this.CmExcluirContato.Size = new System.Drawing.Size(143, 44);
            this.CmExcluirContato.TabIndex = 15;
            this.CmExcluirContato.Text = "Excluir Contato";
            this.CmExcluirContato.UseVisualStyleBackColor = false;
            this.CmExcluirContato.Click += new System.EventHandler(this.CmExcluirContato_Click);
            // 
            // CmEditarContato
            // 
            this.CmEditarContato.BackColor = System.Drawing.Color.LightYellow;
            this.CmEditarContato.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmEditarContato.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold);
            this.CmEditarContato.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmEditarContato.Location = new System.Drawing.Point(1001, 16);
            this.CmEditarContato.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmEditarContato.Name = "CmEditarContato";
            this.CmEditarContato.Size = new System.Drawing.Size(143, 44);
            this.CmEditarContato.TabIndex = 14;
            this.CmEditarContato.Text = "Editar Contato";
            this.CmEditarContato.UseVisualStyleBackColor = false;
            this.CmEditarContato.Click += new System.EventHandler(this.CmEditarContato_Click);
            // 
            // CmContatoEMail
            // 
            this.CmContatoEMail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmContatoEMail.Location = new System.Drawing.Point(82, 68);
            this.CmContatoEMail.MaxLength = 120;
            this.CmContatoEMail.Name = "CmContatoEMail";
            this.CmContatoEMail.Size = new System.Drawing.Size(576, 21);
            this.CmContatoEMail.TabIndex = 11;
            this.CmContatoEMail.Leave += new System.EventHandler(this.CmContatoEMail_Leave);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label19.Location = new System.Drawing.Point(10, 71);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(39, 15);
            this.label19.TabIndex = 10;
            this.label19.Text = "EMail";
            // 
            // CmContatoTelefone
            // 
            this.CmContatoTelefone.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmContatoTelefone.Location = new System.Drawing.Point(312, 40);
            this.CmContatoTelefone.MaxLength = 40;
            this.CmContatoTelefone.Name = "CmContatoTelefone";
            this.CmContatoTelefone.Size = new System.Drawing.Size(346, 21);
            this.CmContatoTelefone.TabIndex = 9;
            this.CmContatoTelefone.Leave += new System.EventHandler(this.CmContatoTelefone_Leave);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label22.Location = new System.Drawing.Point(253, 43);
            this.label22.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(55, 15);
            this.label22.TabIndex = 8;
            this.label22.Text = "Telefone";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label30.Location = new System.Drawing.Point(678, 15);
            this.label30.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(31, 15);
            this.label30.TabIndex = 4;
            this.label30.Text = "Tipo";
            // 
            // CmContatoTipo
            // 
            this.CmContatoTipo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CmContatoTipo.DropDownHeight = 250;
            this.CmContatoTipo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmContatoTipo.DropDownWidth = 250;
            this.CmContatoTipo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CmContatoTipo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmContatoTipo.FormattingEnabled = true;
            this.CmContatoTipo.IntegralHeight = false;
            this.CmContatoTipo.Location = new System.Drawing.Point(714, 11);
            this.CmContatoTipo.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.CmContatoTipo.Name = "CmContatoTipo";
            this.CmContatoTipo.Size = new System.Drawing.Size(131, 23);
            this.CmContatoTipo.TabIndex = 5;
            // 
            // CmContatoNome
            // 
            this.CmContatoNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmContatoNome.Location = new System.Drawing.Point(312, 12);
            this.CmContatoNome.MaxLength = 40;
            this.CmContatoNome.Name = "CmContatoNome";
            this.CmContatoNome.Size = new System.Drawing.Size(346, 21);
            this.CmContatoNome.TabIndex = 3;
            this.CmContatoNome.Leave += new System.EventHandler(this.CmContatoNome_Leave);
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label55.Location = new System.Drawing.Point(277, 15);
            this.label55.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(41, 15);
            this.label55.TabIndex = 2;
            this.label55.Text = "Nome";
            // 
            // CmContatoId
            // 
            this.CmContatoId.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.CmContatoId.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmContatoId.Location = new System.Drawing.Point(82, 12);
            this.CmContatoId.MaxLength = 16;
            this.CmContatoId.Name = "CmContatoId";
            this.CmContatoId.Size = new System.Drawing.Size(160, 21);
            this.CmContatoId.TabIndex = 1;
            this.CmContatoId.Leave += new System.EventHandler(this.CmContatoId_Leave);
            // 
            // label91
            // 
            this.label91.AutoSize = true;
            this.label91.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label91.Location = new System.Drawing.Point(10, 15);
            this.label91.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label91.Name = "label91";
            this.label91.Size = new System.Drawing.Size(62, 15);
            this.label91.TabIndex = 0;
            this.label91.Text = "Id Contato";
            // 
            // TabAbaFinanceiro
            // 
            this.TabAbaFinanceiro.Controls.Add(this.tabControl2);
            this.TabAbaFinanceiro.Controls.Add(this.TbRecebido);
            this.TabAbaFinanceiro.Controls.Add(this.TbRemetido);
            this.TabAbaFinanceiro.Controls.Add(this.TbSaldo);
            this.TabAbaFinanceiro.Controls.Add(this.TbVrAplicado);
            this.TabAbaFinanceiro.Controls.Add(this.TbSaldoAAplicar);
            this.TabAbaFinanceiro.Controls.Add(this.TbNumCompras);
            this.TabAbaFinanceiro.Controls.Add(this.TbAtrasoMedioFinanceiro);
            this.TabAbaFinanceiro.Controls.Add(this.TbMorAtrasoFinanceiro);
            this.TabAbaFinanceiro.Controls.Add(this.TbReceberAberto);
            this.TabAbaFinanceiro.Controls.Add(this.TbReceberAtraso);
            this.TabAbaFinanceiro.Controls.Add(this.TbPagarAberto);
            this.TabAbaFinanceiro.Controls.Add(this.TbPagarAtraso);
            this.TabAbaFinanceiro.Controls.Add(this.TbLimiteDisponivel);
            this.TabAbaFinanceiro.Controls.Add(this.TbRendaFinanceira);
            this.TabAbaFinanceiro.Controls.Add(this.GrFinanceiro);
            this.TabAbaFinanceiro.Controls.Add(this.CmSaldoTexto);
            this.TabAbaFinanceiro.Controls.Add(this.label92);
            this.TabAbaFinanceiro.Controls.Add(this.label93);
            this.TabAbaFinanceiro.Controls.Add(this.label94);
            this.TabAbaFinanceiro.Controls.Add(this.label95);
            this.TabAbaFinanceiro.Controls.Add(this.label52);
            this.TabAbaFinanceiro.Controls.Add(this.CmLinhasFicha);
            this.TabAbaFinanceiro.Controls.Add(this.label73);
            this.TabAbaFinanceiro.Controls.Add(this.label71);
            this.TabAbaFinanceiro.Controls.Add(this.label69);
            this.TabAbaFinanceiro.Controls.Add(this.label67);
            this.TabAbaFinanceiro.Controls.Add(this.label65);
            this.TabAbaFinanceiro.Controls.Add(this.label63);
            this.TabAbaFinanceiro.Controls.Add(this.label61);
            this.TabAbaFinanceiro.Controls.Add(this.label59);
            this.TabAbaFinanceiro.Controls.Add(this.label57);
            this.TabAbaFinanceiro.Controls.Add(this.label56);
            this.TabAbaFinanceiro.Controls.Add(this.cmAberto);
            this.TabAbaFinanceiro.Controls.Add(this.cmLiquidado);
            this.TabAbaFinanceiro.Controls.Add(this.BtPesquisarFichaFinanceira);
            this.TabAbaFinanceiro.Location = new System.Drawing.Point(4, 28);
            this.TabAbaFinanceiro.Name = "TabAbaFinanceiro";
            this.TabAbaFinanceiro.Padding = new System.Windows.Forms.Padding(3);
            this.TabAbaFinanceiro.Size = new System.Drawing.Size(1155, 560);
            this.TabAbaFinanceiro.TabIndex = 7;
            this.TabAbaFinanceiro.Text = "Financeiro";
            this.TabAbaFinanceiro.UseVisualStyleBackColor = true;
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.AbaLancamentos);
            this.tabControl2.Controls.Add(this.AbaPedidos);
            this.tabControl2.Location = new System.Drawing.Point(242, 381);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(907, 163);
            this.tabControl2.TabIndex = 88;
            // 
            // AbaLancamentos
            // 
            this.AbaLancamentos.Controls.Add(this.GridAdiantamentos);
            this.AbaLancamentos.Location = new System.Drawing.Point(4, 25);
            this.AbaLancamentos.Name = "AbaLancamentos";
            this.AbaLancamentos.Padding = new System.Windows.Forms.Padding(3);
            this.AbaLancamentos.Size = new System.Drawing.Size(899, 134);
            this.AbaLancamentos.TabIndex = 0;
            this.AbaLancamentos.Text = "Lançamentos";
            this.AbaLancamentos.UseVisualStyleBackColor = true;
            // 
            // GridAdiantamentos
            // 
            this.GridAdiantamentos.AccessibleName = "Table";
            this.GridAdiantamentos.AllowDraggingColumns = true;
            this.GridAdiantamentos.AllowEditing = false;
            this.GridAdiantamentos.AllowFiltering = true;
            this.GridAdiantamentos.AllowResizingColumns = true;
            this.GridAdiantamentos.AllowStandardTab = true;
            this.GridAdiantamentos.AutoGenerateColumns = false;
            this.GridAdiantamentos.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
            this.GridAdiantamentos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GridAdiantamentos.HeaderRowHeight = 25;
            this.GridAdiantamentos.Location = new System.Drawing.Point(2, 2);
            this.GridAdiantamentos.Name = "GridAdiantamentos";
            this.GridAdiantamentos.RowHeaderWidth = 20D;
            this.GridAdiantamentos.RowHeight = 20;
            this.GridAdiantamentos.SelectionMode = Syncfusion.WinForms.DataGrid.Enums.GridSelectionMode.Extended;
            this.GridAdiantamentos.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.GridAdiantamentos.Size = new System.Drawing.Size(894, 129);
            this.GridAdiantamentos.Style.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.GridAdiantamentos.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridAdiantamentos.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridAdiantamentos.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridAdiantamentos.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridAdiantamentos.TabIndex = 88;
            this.GridAdiantamentos.Text = "Grid";
            // 
            // AbaPedidos
            // 
            this.AbaPedidos.Controls.Add(this.GridPedidosAdiantamentos);
            this.AbaPedidos.Location = new System.Drawing.Point(4, 24);
            this.AbaPedidos.Name = "AbaPedidos";
            this.AbaPedidos.Padding = new System.Windows.Forms.Padding(3);
            this.AbaPedidos.Size = new System.Drawing.Size(899, 135);
            this.AbaPedidos.TabIndex = 1;
            this.AbaPedidos.Text = "Pedidos Vinculados";
            this.AbaPedidos.UseVisualStyleBackColor = true;
            // 
            // GridPedidosAdiantamentos
            // 
            this.GridPedidosAdiantamentos.AccessibleName = "Table";
            this.GridPedidosAdiantamentos.AllowDraggingColumns = true;
            this.GridPedidosAdiantamentos.AllowEditing = false;
            this.GridPedidosAdiantamentos.AllowFiltering = true;
            this.GridPedidosAdiantamentos.AllowResizingColumns = true;
            this.GridPedidosAdiantamentos.AllowStandardTab = true;
            this.GridPedidosAdiantamentos.AutoGenerateColumns = false;
            this.GridPedidosAdiantamentos.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
            this.GridPedidosAdiantamentos.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GridPedidosAdiantamentos.HeaderRowHeight = 25;
            this.GridPedidosAdiantamentos.Location = new System.Drawing.Point(1, 2);
            this.GridPedidosAdiantamentos.Name = "GridPedidosAdiantamentos";
            this.GridPedidosAdiantamentos.RowHeaderWidth = 20D;
            this.GridPedidosAdiantamentos.RowHeight = 20;
            this.GridPedidosAdiantamentos.SelectionMode = Syncfusion.WinForms.DataGrid.Enums.GridSelectionMode.Extended;
            this.GridPedidosAdiantamentos.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.GridPedidosAdiantamentos.Size = new System.Drawing.Size(892, 131);
            this.GridPedidosAdiantamentos.Style.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.GridPedidosAdiantamentos.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridPedidosAdiantamentos.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridPedidosAdiantamentos.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridPedidosAdiantamentos.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GridPedidosAdiantamentos.TabIndex = 89;
            this.GridPedidosAdiantamentos.Text = "Grid";
            // 
            // TbRecebido
            // 
            this.TbRecebido.BackColor = System.Drawing.Color.White;
            this.TbRecebido.BeforeTouchSize = new System.Drawing.Size(112, 21);
            this.TbRecebido.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TbRecebido.CornerRadius = 4;
            this.TbRecebido.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbRecebido.Location = new System.Drawing.Point(111, 428);
            this.TbRecebido.MinimumSize = new System.Drawing.Size(20, 16);
            this.TbRecebido.Name = "TbRecebido";
            this.TbRecebido.ReadOnly = true;
            this.TbRecebido.Size = new System.Drawing.Size(112, 21);
            this.TbRecebido.TabIndex = 86;
            this.TbRecebido.TabStop = false;
            this.TbRecebido.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TbRemetido
            // 
            this.TbRemetido.BackColor = System.Drawing.Color.White;
            this.TbRemetido.BeforeTouchSize = new System.Drawing.Size(112, 21);
            this.TbRemetido.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TbRemetido.CornerRadius = 4;
            this.TbRemetido.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbRemetido.Location = new System.Drawing.Point(111, 450);
            this.TbRemetido.MinimumSize = new System.Drawing.Size(20, 16);
            this.TbRemetido.Name = "TbRemetido";
            this.TbRemetido.ReadOnly = true;
            this.TbRemetido.Size = new System.Drawing.Size(112, 21);
            this.TbRemetido.TabIndex = 85;
            this.TbRemetido.TabStop = false;
            this.TbRemetido.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TbSaldo
            // 
            this.TbSaldo.BackColor = System.Drawing.Color.White;
            this.TbSaldo.BeforeTouchSize = new System.Drawing.Size(112, 21);
            this.TbSaldo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TbSaldo.CornerRadius = 4;
            this.TbSaldo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbSaldo.Location = new System.Drawing.Point(111, 472);
            this.TbSaldo.MinimumSize = new System.Drawing.Size(20, 16);
            this.TbSaldo.Name = "TbSaldo";
            this.TbSaldo.ReadOnly = true;
            this.TbSaldo.Size = new System.Drawing.Size(112, 21);
            this.TbSaldo.TabIndex = 84;
            this.TbSaldo.TabStop = false;
            this.TbSaldo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TbVrAplicado
            // 
            this.TbVrAplicado.BackColor = System.Drawing.Color.White;
            this.TbVrAplicado.BeforeTouchSize = new System.Drawing.Size(112, 21);
            this.TbVrAplicado.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TbVrAplicado.CornerRadius = 4;
            this.TbVrAplicado.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbVrAplicado.Location = new System.Drawing.Point(111, 494);
            this.TbVrAplicado.MinimumSize = new System.Drawing.Size(20, 16);
            this.TbVrAplicado.Name = "TbVrAplicado";
            this.TbVrAplicado.ReadOnly = true;
            this.TbVrAplicado.Size = new System.Drawing.Size(112, 21);
            this.TbVrAplicado.TabIndex = 83;
            this.TbVrAplicado.TabStop = false;
            this.TbVrAplicado.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TbSaldoAAplicar
            // 
            this.TbSaldoAAplicar.BackColor = System.Drawing.Color.White;
            this.TbSaldoAAplicar.BeforeTouchSize = new System.Drawing.Size(112, 21);
            this.TbSaldoAAplicar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TbSaldoAAplicar.CornerRadius = 4;
            this.TbSaldoAAplicar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbSaldoAAplicar.Location = new System.Drawing.Point(111, 516);
            this.TbSaldoAAplicar.MinimumSize = new System.Drawing.Size(20, 16);
            this.TbSaldoAAplicar.Name = "TbSaldoAAplicar";
            this.TbSaldoAAplicar.ReadOnly = true;
            this.TbSaldoAAplicar.Size = new System.Drawing.Size(112, 21);
            this.TbSaldoAAplicar.TabIndex = 82;
            this.TbSaldoAAplicar.TabStop = false;
            this.TbSaldoAAplicar.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TbNumCompras
            // 
            this.TbNumCompras.BackColor = System.Drawing.Color.White;
            this.TbNumCompras.BeforeTouchSize = new System.Drawing.Size(112, 21);
            this.TbNumCompras.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TbNumCompras.CornerRadius = 4;
            this.TbNumCompras.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbNumCompras.Location = new System.Drawing.Point(111, 178);
            this.TbNumCompras.MinimumSize = new System.Drawing.Size(20, 16);
            this.TbNumCompras.Name = "TbNumCompras";
            this.TbNumCompras.ReadOnly = true;
            this.TbNumCompras.Size = new System.Drawing.Size(112, 21);
            this.TbNumCompras.TabIndex = 81;
            this.TbNumCompras.TabStop = false;
            this.TbNumCompras.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TbAtrasoMedioFinanceiro
            // 
            this.TbAtrasoMedioFinanceiro.BackColor = System.Drawing.Color.White;
            this.TbAtrasoMedioFinanceiro.BeforeTouchSize = new System.Drawing.Size(112, 21);
            this.TbAtrasoMedioFinanceiro.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TbAtrasoMedioFinanceiro.CornerRadius = 4;
            this.TbAtrasoMedioFinanceiro.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbAtrasoMedioFinanceiro.Location = new System.Drawing.Point(111, 199);
            this.TbAtrasoMedioFinanceiro.MinimumSize = new System.Drawing.Size(20, 16);
            this.TbAtrasoMedioFinanceiro.Name = "TbAtrasoMedioFinanceiro";
            this.TbAtrasoMedioFinanceiro.ReadOnly = true;
            this.TbAtrasoMedioFinanceiro.Size = new System.Drawing.Size(112, 21);
            this.TbAtrasoMedioFinanceiro.TabIndex = 80;
            this.TbAtrasoMedioFinanceiro.TabStop = false;
            this.TbAtrasoMedioFinanceiro.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TbMorAtrasoFinanceiro
            // 
            this.TbMorAtrasoFinanceiro.BackColor = System.Drawing.Color.White;
            this.TbMorAtrasoFinanceiro.BeforeTouchSize = new System.Drawing.Size(112, 21);
            this.TbMorAtrasoFinanceiro.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TbMorAtrasoFinanceiro.CornerRadius = 4;
            this.TbMorAtrasoFinanceiro.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbMorAtrasoFinanceiro.Location = new System.Drawing.Point(111, 220);
            this.TbMorAtrasoFinanceiro.MinimumSize = new System.Drawing.Size(20, 16);
            this.TbMorAtrasoFinanceiro.Name = "TbMorAtrasoFinanceiro";
            this.TbMorAtrasoFinanceiro.ReadOnly = true;
            this.TbMorAtrasoFinanceiro.Size = new System.Drawing.Size(112, 21);
            this.TbMorAtrasoFinanceiro.TabIndex = 79;
            this.TbMorAtrasoFinanceiro.TabStop = false;
            this.TbMorAtrasoFinanceiro.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TbReceberAberto
            // 
            this.TbReceberAberto.BackColor = System.Drawing.Color.White;
            this.TbReceberAberto.BeforeTouchSize = new System.Drawing.Size(112, 21);
            this.TbReceberAberto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TbReceberAberto.CornerRadius = 4;
            this.TbReceberAberto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbReceberAberto.Location = new System.Drawing.Point(111, 241);
            this.TbReceberAberto.MinimumSize = new System.Drawing.Size(20, 16);
            this.TbReceberAberto.Name = "TbReceberAberto";
            this.TbReceberAberto.ReadOnly = true;
            this.TbReceberAberto.Size = new System.Drawing.Size(112, 21);
            this.TbReceberAberto.TabIndex = 78;
            this.TbReceberAberto.TabStop = false;
            this.TbReceberAberto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TbReceberAtraso
            // 
            this.TbReceberAtraso.BackColor = System.Drawing.Color.White;
            this.TbReceberAtraso.BeforeTouchSize = new System.Drawing.Size(112, 21);
            this.TbReceberAtraso.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TbReceberAtraso.CornerRadius = 4;
            this.TbReceberAtraso.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbReceberAtraso.Location = new System.Drawing.Point(111, 262);
            this.TbReceberAtraso.MinimumSize = new System.Drawing.Size(20, 16);
            this.TbReceberAtraso.Name = "TbReceberAtraso";
            this.TbReceberAtraso.ReadOnly = true;
            this.TbReceberAtraso.Size = new System.Drawing.Size(112, 21);
            this.TbReceberAtraso.TabIndex = 77;
            this.TbReceberAtraso.TabStop = false;
            this.TbReceberAtraso.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TbPagarAberto
            // 
            this.TbPagarAberto.BackColor = System.Drawing.Color.White;
            this.TbPagarAberto.BeforeTouchSize = new System.Drawing.Size(112, 21);
            this.TbPagarAberto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TbPagarAberto.CornerRadius = 4;
            this.TbPagarAberto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbPagarAberto.Location = new System.Drawing.Point(111, 283);
            this.TbPagarAberto.MinimumSize = new System.Drawing.Size(20, 16);
            this.TbPagarAberto.Name = "TbPagarAberto";
            this.TbPagarAberto.ReadOnly = true;
            this.TbPagarAberto.Size = new System.Drawing.Size(112, 21);
            this.TbPagarAberto.TabIndex = 76;
            this.TbPagarAberto.TabStop = false;
            this.TbPagarAberto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TbPagarAtraso
            // 
            this.TbPagarAtraso.BackColor = System.Drawing.Color.White;
            this.TbPagarAtraso.BeforeTouchSize = new System.Drawing.Size(112, 21);
            this.TbPagarAtraso.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TbPagarAtraso.CornerRadius = 4;
            this.TbPagarAtraso.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbPagarAtraso.Location = new System.Drawing.Point(111, 304);
            this.TbPagarAtraso.MinimumSize = new System.Drawing.Size(20, 16);
            this.TbPagarAtraso.Name = "TbPagarAtraso";
            this.TbPagarAtraso.ReadOnly = true;
            this.TbPagarAtraso.Size = new System.Drawing.Size(112, 21);
            this.TbPagarAtraso.TabIndex = 75;
            this.TbPagarAtraso.TabStop = false;
            this.TbPagarAtraso.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TbLimiteDisponivel
            // 
            this.TbLimiteDisponivel.BackColor = System.Drawing.Color.White;
            this.TbLimiteDisponivel.BeforeTouchSize = new System.Drawing.Size(112, 21);
            this.TbLimiteDisponivel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TbLimiteDisponivel.CornerRadius = 4;
            this.TbLimiteDisponivel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbLimiteDisponivel.Location = new System.Drawing.Point(111, 325);
            this.TbLimiteDisponivel.MinimumSize = new System.Drawing.Size(20, 16);
            this.TbLimiteDisponivel.Name = "TbLimiteDisponivel";
            this.TbLimiteDisponivel.ReadOnly = true;
            this.TbLimiteDisponivel.Size = new System.Drawing.Size(112, 21);
            this.TbLimiteDisponivel.TabIndex = 74;
            this.TbLimiteDisponivel.TabStop = false;
            this.TbLimiteDisponivel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TbRendaFinanceira
            // 
            this.TbRendaFinanceira.BackColor = System.Drawing.Color.White;
            this.TbRendaFinanceira.BeforeTouchSize = new System.Drawing.Size(112, 21);
            this.TbRendaFinanceira.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TbRendaFinanceira.CornerRadius = 4;
            this.TbRendaFinanceira.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TbRendaFinanceira.Location = new System.Drawing.Point(111, 157);
            this.TbRendaFinanceira.MinimumSize = new System.Drawing.Size(20, 16);
            this.TbRendaFinanceira.Name = "TbRendaFinanceira";
            this.TbRendaFinanceira.ReadOnly = true;
            this.TbRendaFinanceira.Size = new System.Drawing.Size(112, 21);
            this.TbRendaFinanceira.TabIndex = 73;
            this.TbRendaFinanceira.TabStop = false;
            this.TbRendaFinanceira.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // GrFinanceiro
            // 
            this.GrFinanceiro.AccessibleName = "Table";
            this.GrFinanceiro.AllowDraggingColumns = true;
            this.GrFinanceiro.AllowEditing = false;
            this.GrFinanceiro.AllowFiltering = true;
            this.GrFinanceiro.AllowResizingColumns = true;
            this.GrFinanceiro.AllowStandardTab = true;
            this.GrFinanceiro.AutoGenerateColumns = false;
            this.GrFinanceiro.AutoSizeColumnsMode = Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill;
            this.GrFinanceiro.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GrFinanceiro.HeaderRowHeight = 25;
            this.GrFinanceiro.Location = new System.Drawing.Point(239, 9);
            this.GrFinanceiro.Name = "GrFinanceiro";
            this.GrFinanceiro.RowHeaderWidth = 20D;
            this.GrFinanceiro.RowHeight = 20;
            this.GrFinanceiro.SelectionMode = Syncfusion.WinForms.DataGrid.Enums.GridSelectionMode.Extended;
            this.GrFinanceiro.SelectionUnit = Syncfusion.WinForms.DataGrid.Enums.SelectionUnit.Cell;
            this.GrFinanceiro.Size = new System.Drawing.Size(910, 337);
            this.GrFinanceiro.Style.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(100)))), ((int)(((byte)(100)))));
            this.GrFinanceiro.Style.CheckBoxStyle.CheckedBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GrFinanceiro.Style.CheckBoxStyle.CheckedBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GrFinanceiro.Style.CheckBoxStyle.IndeterminateBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GrFinanceiro.Style.HyperlinkStyle.DefaultLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(120)))), ((int)(((byte)(215)))));
            this.GrFinanceiro.TabIndex = 72;
            this.GrFinanceiro.Text = "Grid";
            // 
            // CmSaldoTexto
            // 
            this.CmSaldoTexto.AutoSize = true;
            this.CmSaldoTexto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CmSaldoTexto.Location = new System.Drawing.Point(11, 475);
            this.CmSaldoTexto.Name = "CmSaldoTexto";
            this.CmSaldoTexto.Size = new System.Drawing.Size(39, 15);
            this.CmSaldoTexto.TabIndex = 66;
            this.CmSaldoTexto.Text = "Saldo";
            // 
            // label92
            // 
            this.label92.AutoSize = true;
            this.label92.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label92.Location = new System.Drawing.Point(11, 519);
            this.label92.Name = "label92";
            this.label92.Size = new System.Drawing.Size(89, 15);
            this.label92.TabIndex = 70;
            this.label92.Text = "Saldo a Aplicar";
            // 
            // label93
            // 
            this.label93.AutoSize = true;
            this.label93.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label93.Location = new System.Drawing.Point(11, 497);
            this.label93.Name = "label93";
            this.label93.Size = new System.Drawing.Size(85, 15);
            this.label93.TabIndex = 68;
        }
    }
}
