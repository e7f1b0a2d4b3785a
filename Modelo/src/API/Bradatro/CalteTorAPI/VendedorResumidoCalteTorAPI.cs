/*
 * A short seller record whose fields are never null.
 */
namespace Modelo.API.Bradatro.CalteTorAPI
{
    public class VendedorResumidoCalteTorAPI
    {
        public string Codigo { get; set; } = "";
        public string Nome { get; set; } = "";
        public string Celular { get; set; } = "";
        public string EMail { get; set; } = "";
        
        public VendedorResumidoCalteTorAPI()
        {

        }

        /// <summary>
        /// Each argument is trimmed and null becomes "", so " 12 " is stored as "12" and a null
        /// argument as "".
        /// </summary>
        public VendedorResumidoCalteTorAPI(string codigo, string nome, string celular, string eMail)
        {
            Codigo = codigo?.Trim()??"";
            Nome = nome?.Trim()??"";
            Celular = celular?.Trim()??"";
            EMail = eMail?.Trim()??"";
        }
    }
}
