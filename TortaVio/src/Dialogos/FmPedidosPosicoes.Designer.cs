// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Pedidos
{
    partial class FmPedidosPosicoes
    {
        private System.ComponentModel.IContainer components = null;
        private DataGridView GridPosicoes;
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
            GridPosicoes = new DataGridView();
            BtVoltar = new Button();
            BtConfirmar = new Button();
            ((System.ComponentModel.ISupportInitialize)GridPosicoes).BeginInit();
            SuspendLayout();
            GridPosicoes.Location = new Point(12, 12);
            GridPosicoes.Name = "GridPosicoes";
            GridPosicoes.Size = new Size(396, 240);
            GridPosicoes.AllowUserToAddRows = true;
            GridPosicoes.Columns.Add("Codigo", "Código");
            GridPosicoes.Columns.Add("Nome", "Nome");
            GridPosicoes.Columns.Add("Bloqueio", "Bloqueio (S/N)");
            BtVoltar.Location = new Point(222, 264);
            BtVoltar.Name = "BtVoltar";
            BtVoltar.Size = new Size(90, 24);
            BtVoltar.Text = "Voltar (F12)";
            BtVoltar.Click += BtVoltar_Click;
            BtConfirmar.Location = new Point(318, 264);
            BtConfirmar.Name = "BtConfirmar";
            BtConfirmar.Size = new Size(90, 24);
            BtConfirmar.Text = "Gravar";
            BtConfirmar.Click += BtConfirmar_Click;
            ClientSize = new Size(420, 300);
            Controls.Add(GridPosicoes);
            Controls.Add(BtVoltar);
            Controls.Add(BtConfirmar);
            KeyPreview = true;
            Name = "FmPedidosPosicoes";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Posições de Pedidos          [FmPedidosPosicoes]";
            Load += fm_Load;
            KeyDown += fm_KeyDown;
            ((System.ComponentModel.ISupportInitialize)GridPosicoes).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
