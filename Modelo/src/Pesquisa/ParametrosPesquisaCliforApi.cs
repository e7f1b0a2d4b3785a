/*
 * Search request shape in which every customer filter is a plain string and the status and
 * person-type flags are nullable, so a caller can leave any of them unset.
 * ParametrosPesquisaClifor.Converte turns it into the criteria-based ParametrosPesquisaClifor.
 */
namespace Modelo.Pesquisa
{
    public class ParametrosPesquisaCliforAPI : ParametrosPesquisaBase
    {

        public string Codigo { get; set; }
        public string Nome { get; set; }
        public string NomeReduzido { get; set; }
        public string Telefone { get; set; }
        public string CNPJ { get; set; }
        public string InscEstadual { get; set; }
        public string Endereco { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string Estado { get; set; }
        public string Territorio { get; set; }
        public string GrupoImpostos { get; set; }
        public string GrupoPrecos { get; set; }
        public string CategoriaCredito { get; set; }
        public string Vendedor { get; set; }
        public string Carteira { get; set; }
        public string Centralizadora { get; set; }
        public string DataInclusao { get; set; }
        public string Perfil { get; set; }



        /// <summary>
        /// Left null, each of these becomes true in Converte, so omitting a flag includes that
        /// group.
        /// </summary>
        public bool? MostrarAtivos { get; set; }
        public bool? MostrarInativos { get; set; }
        public bool? MostrarPessoaFisica { get; set; }
        public bool? MostrarPessoaJuridica { get; set; }
    }
}
