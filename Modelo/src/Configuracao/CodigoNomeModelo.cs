namespace Modelo.Configuracao
{
    /// <summary>
    /// Code and name pair, used for lists and combo boxes. The constructors trim each value and
    /// turn null (or a database null) into "".
    /// </summary>
    public class CodigoNomeModelo
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }

        public CodigoNomeModelo()
        {
            Codigo = "";
            Nome = "";
        }

        public CodigoNomeModelo(string codigo, string nome)
        {
            Codigo = codigo?.Trim() ?? "";
            Nome = nome?.Trim() ?? "";
        }

        public CodigoNomeModelo(object codigo, object nome)
            : this(_Util.Util.ConverteParaString(codigo), _Util.Util.ConverteParaString(nome))
        {
        }
    }
}
