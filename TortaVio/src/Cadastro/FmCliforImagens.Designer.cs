// Layout of the dialog, written plain: no designer file for it is in the first commit.
namespace TortaVio.Cadastro
{
    partial class FmCliforImagens
    {
        private System.ComponentModel.IContainer components = null;
        private Label LbClifor;
        private TextBox TbClifor;
        private Button BtCarregar;
        private ListBox LsImagens;
        private PictureBox ImImagem;
        private Label LbIdImagem;
        private TextBox TbIdImagem;
        private Button BtAdicionar;
        private Button BtRemover;
        private Button BtGravar;
        private Button BtSair;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            LbClifor = new Label();
            TbClifor = new TextBox();
            BtCarregar = new Button();
            LsImagens = new ListBox();
            ImImagem = new PictureBox();
            LbIdImagem = new Label();
            TbIdImagem = new TextBox();
            BtAdicionar = new Button();
            BtRemover = new Button();
            BtGravar = new Button();
            BtSair = new Button();
            SuspendLayout();
            LbClifor.Location = new Point(12, 15);
            LbClifor.Size = new Size(60, 15);
            LbClifor.Text = "Clifor";
            TbClifor.Location = new Point(74, 12);
            TbClifor.Size = new Size(140, 23);
            BtCarregar.Location = new Point(220, 11);
            BtCarregar.Size = new Size(90, 24);
            BtCarregar.Text = "Carregar";
            BtCarregar.Click += BtCarregar_Click;
            LsImagens.Location = new Point(12, 42);
            LsImagens.Size = new Size(240, 250);
            LsImagens.SelectedIndexChanged += LsImagens_SelectedIndexChanged;
            ImImagem.Location = new Point(260, 42);
            ImImagem.Size = new Size(300, 250);
            ImImagem.SizeMode = PictureBoxSizeMode.Zoom;
            LbIdImagem.Location = new Point(12, 305);
            LbIdImagem.Size = new Size(60, 15);
            LbIdImagem.Text = "Imagem";
            TbIdImagem.Location = new Point(74, 302);
            TbIdImagem.Size = new Size(80, 23);
            BtAdicionar.Location = new Point(160, 301);
            BtAdicionar.Size = new Size(90, 24);
            BtAdicionar.Text = "Adicionar";
            BtAdicionar.Click += BtAdicionar_Click;
            BtRemover.Location = new Point(256, 301);
            BtRemover.Size = new Size(90, 24);
            BtRemover.Text = "Remover";
            BtRemover.Click += BtRemover_Click;
            BtGravar.Location = new Point(374, 301);
            BtGravar.Size = new Size(90, 24);
            BtGravar.Text = "Gravar";
            BtGravar.Click += BtGravar_Click;
            BtSair.Location = new Point(470, 301);
            BtSair.Size = new Size(90, 24);
            BtSair.Text = "Sair";
            BtSair.Click += BtSair_Click;
            ClientSize = new Size(572, 336);
            Controls.Add(LbClifor);
            Controls.Add(TbClifor);
            Controls.Add(BtCarregar);
            Controls.Add(LsImagens);
            Controls.Add(ImImagem);
            Controls.Add(LbIdImagem);
            Controls.Add(TbIdImagem);
            Controls.Add(BtAdicionar);
            Controls.Add(BtRemover);
            Controls.Add(BtGravar);
            Controls.Add(BtSair);
            Name = "FmCliforImagens";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Imagens de Clifor          [FmCliforImagens]";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
