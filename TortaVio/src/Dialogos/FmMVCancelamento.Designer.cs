// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Movimentacao
{
    partial class FmMVCancelamento
    {
        private System.ComponentModel.IContainer components = null;
        private Label CmNota;
        private RadioButton CmCancelar;
        private RadioButton CmExcluir;
        private CheckBox CmVoltarPedido;
        private CheckBox CmVoltarFinanceiro;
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
            CmNota = new Label();
            CmCancelar = new RadioButton();
            CmExcluir = new RadioButton();
            CmVoltarPedido = new CheckBox();
            CmVoltarFinanceiro = new CheckBox();
            BtVoltar = new Button();
            BtConfirmar = new Button();
            SuspendLayout();
            CmNota.Location = new Point(12, 12);
            CmNota.Name = "CmNota";
            CmNota.Size = new Size(436, 15);
            CmNota.Text = "";
            CmCancelar.Location = new Point(12, 40);
            CmCancelar.Name = "CmCancelar";
            CmCancelar.Size = new Size(100, 20);
            CmCancelar.Text = "Cancelar";
            CmExcluir.Location = new Point(120, 40);
            CmExcluir.Name = "CmExcluir";
            CmExcluir.Size = new Size(100, 20);
            CmExcluir.Text = "Excluir";
            CmVoltarPedido.Location = new Point(12, 70);
            CmVoltarPedido.Name = "CmVoltarPedido";
            CmVoltarPedido.Size = new Size(300, 20);
            CmVoltarPedido.Text = "Voltar os itens ao pedido";
            CmVoltarFinanceiro.Location = new Point(12, 94);
            CmVoltarFinanceiro.Name = "CmVoltarFinanceiro";
            CmVoltarFinanceiro.Size = new Size(300, 20);
            CmVoltarFinanceiro.Text = "Voltar o financeiro";
            BtVoltar.Location = new Point(254, 134);
            BtVoltar.Name = "BtVoltar";
            BtVoltar.Size = new Size(90, 24);
            BtVoltar.Text = "Voltar (F12)";
            BtVoltar.Click += BtVoltar_Click;
            BtConfirmar.Location = new Point(350, 134);
            BtConfirmar.Name = "BtConfirmar";
            BtConfirmar.Size = new Size(90, 24);
            BtConfirmar.Text = "Confirmar (F11)";
            BtConfirmar.Click += BtConfirmar_Click;
            ClientSize = new Size(460, 170);
            Controls.Add(CmNota);
            Controls.Add(CmCancelar);
            Controls.Add(CmExcluir);
            Controls.Add(CmVoltarPedido);
            Controls.Add(CmVoltarFinanceiro);
            Controls.Add(BtVoltar);
            Controls.Add(BtConfirmar);
            KeyPreview = true;
            Name = "FmMVCancelamento";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Cancelamento de Nota          [FmMVCancelamento]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
