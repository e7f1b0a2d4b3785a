// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Pedidos
{
    partial class FmPedidosApontamentos
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox CmPedido;
        private Label CmDados;
        private DataGridView GridApontamentos;
        private Label label2;
        private ComboBox CmEvento;
        private Label label3;
        private ComboBox CmPosicao;
        private Label label4;
        private TextBox CmGasto;
        private Label label5;
        private TextBox CmObservacao;
        private Button BtVoltar;
        private Button BtConfirmar;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            CmPedido = new TextBox();
            CmDados = new Label();
            GridApontamentos = new DataGridView();
            label2 = new Label();
            CmEvento = new ComboBox();
            label3 = new Label();
            CmPosicao = new ComboBox();
            label4 = new Label();
            CmGasto = new TextBox();
            label5 = new Label();
            CmObservacao = new TextBox();
            BtVoltar = new Button();
            BtConfirmar = new Button();
            ((System.ComponentModel.ISupportInitialize)GridApontamentos).BeginInit();
            SuspendLayout();
            label1.AutoSize = true;
            label1.Location = new Point(12, 15);
            label1.Name = "label1";
            label1.Text = "Pedido";
            CmPedido.Location = new Point(80, 12);
            CmPedido.Name = "CmPedido";
            CmPedido.Size = new Size(100, 20);
            CmPedido.Leave += CmPedido_Leave;
            CmDados.Location = new Point(190, 15);
            CmDados.Name = "CmDados";
            CmDados.Size = new Size(438, 15);
            CmDados.Text = "";
            GridApontamentos.Location = new Point(12, 40);
            GridApontamentos.Name = "GridApontamentos";
            GridApontamentos.Size = new Size(616, 200);
            GridApontamentos.AllowUserToAddRows = false;
            GridApontamentos.ReadOnly = true;
            GridApontamentos.Columns.Add("Data", "Data");
            GridApontamentos.Columns.Add("Evento", "Evento");
            GridApontamentos.Columns.Add("Posicao", "Posição");
            GridApontamentos.Columns.Add("Responsavel", "Responsável");
            GridApontamentos.Columns.Add("Gasto", "Gasto");
            GridApontamentos.Columns.Add("Observacao", "Observação");
            label2.AutoSize = true;
            label2.Location = new Point(12, 253);
            label2.Name = "label2";
            label2.Text = "Evento";
            CmEvento.Location = new Point(80, 250);
            CmEvento.Name = "CmEvento";
            CmEvento.Size = new Size(150, 21);
            CmEvento.DropDownStyle = ComboBoxStyle.DropDownList;
            label3.AutoSize = true;
            label3.Location = new Point(250, 253);
            label3.Name = "label3";
            label3.Text = "Posição";
            CmPosicao.Location = new Point(310, 250);
            CmPosicao.Name = "CmPosicao";
            CmPosicao.Size = new Size(150, 21);
            CmPosicao.DropDownStyle = ComboBoxStyle.DropDownList;
            label4.AutoSize = true;
            label4.Location = new Point(480, 253);
            label4.Name = "label4";
            label4.Text = "Gasto";
            CmGasto.Location = new Point(528, 250);
            CmGasto.Name = "CmGasto";
            CmGasto.Size = new Size(100, 20);
            label5.AutoSize = true;
            label5.Location = new Point(12, 283);
            label5.Name = "label5";
            label5.Text = "Observação";
            CmObservacao.Location = new Point(80, 280);
            CmObservacao.Name = "CmObservacao";
            CmObservacao.Size = new Size(548, 70);
            CmObservacao.Multiline = true;
            BtVoltar.Location = new Point(442, 364);
            BtVoltar.Name = "BtVoltar";
            BtVoltar.Size = new Size(90, 24);
            BtVoltar.Text = "Voltar (F12)";
            BtVoltar.Click += BtVoltar_Click;
            BtConfirmar.Location = new Point(538, 364);
            BtConfirmar.Name = "BtConfirmar";
            BtConfirmar.Size = new Size(90, 24);
            BtConfirmar.Text = "Apontar";
            BtConfirmar.Click += BtConfirmar_Click;
            ClientSize = new Size(640, 400);
            Controls.Add(label1);
            Controls.Add(CmPedido);
            Controls.Add(CmDados);
            Controls.Add(GridApontamentos);
            Controls.Add(label2);
            Controls.Add(CmEvento);
            Controls.Add(label3);
            Controls.Add(CmPosicao);
            Controls.Add(label4);
            Controls.Add(CmGasto);
            Controls.Add(label5);
            Controls.Add(CmObservacao);
            Controls.Add(BtVoltar);
            Controls.Add(BtConfirmar);
            KeyPreview = true;
            Name = "FmPedidosApontamentos";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Apontamentos de Pedidos          [FmPedidosApontamentos]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            ((System.ComponentModel.ISupportInitialize)GridApontamentos).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
