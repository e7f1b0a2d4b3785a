namespace TortaVio.Ferramentas
{
    /// <summary>
    /// Waiting window shown while a long task runs on the caller's thread; it shows the message
    /// given and is closed by the caller.
    /// </summary>
    public partial class FmCarregando : Form
    {
        public FmCarregando(string mensagem)
        {
            InitializeComponent();
            if (!string.IsNullOrWhiteSpace(mensagem)) CmMensagem.Text = mensagem;
        }
    }
}
