namespace TortaVio.Ferramentas
{
    /// <summary>
    /// Waiting window without a message, shown while a long task runs on the caller's thread and
    /// closed by the caller.
    /// </summary>
    public partial class FmCarregando2 : Form
    {
        public FmCarregando2()
        {
            InitializeComponent();
        }
    }
}
