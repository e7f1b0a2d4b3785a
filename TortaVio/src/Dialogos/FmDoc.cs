using System;
using Modelo.Configuracao;

namespace TortaVio.Configuracao
{
    /// <summary>
    /// Shows the help text (title and text) of a screen.
    /// </summary>
    public partial class FmDoc : Form
    {
        public FmDoc(Doc doc)
        {
            InitializeComponent();
            Text = doc.Titulo;
            CmTexto.Text = doc.Texto;
        }
    }
}
