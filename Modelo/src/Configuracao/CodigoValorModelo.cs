namespace Modelo.Configuracao
{
    /// <summary>
    /// Code and value pair, such as a branch code and its logo id.
    /// </summary>
    public class CodigoValorModelo
    {
        public string Codigo { get; set; }
        public string Valor { get; set; }

        public CodigoValorModelo(string codigo, string valor)
        {
            Codigo = codigo?.Trim() ?? "";
            Valor = valor?.Trim() ?? "";
        }
    }
}
