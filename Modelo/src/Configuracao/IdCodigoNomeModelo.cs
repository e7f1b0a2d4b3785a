namespace Modelo.Configuracao
{
    /// <summary>
    /// Numeric id with its code and name, as in the list of configured banks.
    /// </summary>
    public class IdCodigoNomeModelo
    {
        public int ID { get; set; }
        public string Codigo { get; set; }
        public string Nome { get; set; }

        public IdCodigoNomeModelo(int id, string codigo, string nome)
        {
            ID = id;
            Codigo = codigo?.Trim() ?? "";
            Nome = nome?.Trim() ?? "";
        }
    }
}
