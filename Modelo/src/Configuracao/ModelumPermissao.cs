/*
 * Links a model code to a security rule name; both start empty.
 */
using Modelo.Cadastro;

namespace Modelo.Configuracao
{
    public class ModelumPermissao
    {
        public string Modelo { get; set; }
        public string RegraSeguranca { get; set; }
        public ModelumPermissao()
        {
            Modelo = "";
            RegraSeguranca = "";
        }
    }
}
