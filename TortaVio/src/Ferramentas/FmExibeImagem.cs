using System;
using System.Windows.Forms;

namespace TortaVio.Ferramentas
{
    /// <summary>
    /// Shows an image at its own size, with scroll bars when larger than the window.
    /// </summary>
    public partial class FmExibeImagem : Form
    {
        public FmExibeImagem(Image imagem, string titulo)
        {
            InitializeComponent();
            ImImagem.Image = imagem;
            if (!string.IsNullOrEmpty(titulo)) Text = titulo;
        }
    }
}
