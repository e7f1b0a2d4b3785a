/*
 * Fixed defaults describing code "000", kept until a caller overwrites them.
 */
namespace Modelo.Cadastro
{
    public class CSTRT
    {
        public string Id { get; set; } = "000";
        public string Descricao { get; set; } = "Tributação Integral";
        public string Finalidade { get; set; } = "Tributação geral com alíquota integral";
    }
}
