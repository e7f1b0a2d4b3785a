// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Cadastro
{
    partial class FmProdutosCopia
    {
        private System.ComponentModel.IContainer components = null;
        private Label LbOrigem;
        private TextBox TbOrigem;
        private Label LbNovo;
        private TextBox TbNovo;
        private Label LbNome;
        private TextBox TbNome;
        private Button BtCopiar;
        private Button BtSair;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            LbOrigem = new Label();
            TbOrigem = new TextBox();
            LbNovo = new Label();
            TbNovo = new TextBox();
            LbNome = new Label();
            TbNome = new TextBox();
            BtCopiar = new Button();
            BtSair = new Button();
            SuspendLayout();
            LbOrigem.Location = new Point(12, 15);
            LbOrigem.Size = new Size(100, 15);
            LbOrigem.Text = "Produto origem";
            TbOrigem.Location = new Point(114, 12);
            TbOrigem.Size = new Size(150, 23);
            LbNovo.Location = new Point(12, 44);
            LbNovo.Size = new Size(100, 15);
            LbNovo.Text = "Novo código";
            TbNovo.Location = new Point(114, 41);
            TbNovo.Size = new Size(150, 23);
            LbNome.Location = new Point(12, 73);
            LbNome.Size = new Size(100, 15);
            LbNome.Text = "Novo nome";
            TbNome.Location = new Point(114, 70);
            TbNome.Size = new Size(334, 23);
            BtCopiar.Location = new Point(262, 104);
            BtCopiar.Size = new Size(90, 24);
            BtCopiar.Text = "Copiar";
            BtCopiar.Click += BtCopiar_Click;
            BtSair.Location = new Point(358, 104);
            BtSair.Size = new Size(90, 24);
            BtSair.Text = "Sair";
            BtSair.Click += BtSair_Click;
            ClientSize = new Size(460, 138);
            Controls.Add(LbOrigem);
            Controls.Add(TbOrigem);
            Controls.Add(LbNovo);
            Controls.Add(TbNovo);
            Controls.Add(LbNome);
            Controls.Add(TbNome);
            Controls.Add(BtCopiar);
            Controls.Add(BtSair);
            Name = "FmProdutosCopia";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Cópia de Produto          [FmProdutosCopia]";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
