
/*
 * Holds a salesperson with documents, type, address, territory, team, branch, person kind, status
 * and commission factor. Both constructors set the same defaults: an internal, active legal-person
 * seller with the Generico territory and team and the branch from Comum.CodFilial. They differ
 * only in whether the code comes from Generico.Vendedor or from the argument, so any change to a
 * default has to be made in both.
 */
namespace Modelo.Cadastro
{
	//TABELA/CLASSE: vende
	//PK: Codigo
	//FKs: Territorio, Equipe, Endereco, Filial
	public class Vendedor
	{
		#region "Atributos"

		#region "PK"
		public string Codigo { get; set; }
		#endregion

		#endregion

		#region "Propriedades"

		public string Nome { get; set; }
		public string NomeReduzido { get; set; }
		public string CNPJ { get; set; }
		public string InscEstadual { get; set; }
		public string TipoDoc { get; set; }
		public string Doc { get; set; }
		public string Tipo { get; set; }
		public string TipoNome { get; set; }
		public CliforEndereco Endereco { get; set; }
		public string CodTerritorio { get; set; }
		public string CodEquipe { get; set; }
		public string CodFilial { get; set; }
		public string Pessoa { get; set; }
		public string PessoaNome { get; set; }
		public string Status { get; set; }
		public string StatusNome { get; set; }

		public decimal XComissao { get; set; }

		#endregion

		#region "Coleções Tipadas"
		/// <summary>
		/// (label, code) pairs typed as object, with PessoasValidas listing the same codes; the
		/// defaults J and Jurídica match the second pair.
		/// </summary>
		public static object Pessoas = new (string, string)[] {
				("Física","F"),
				("Jurídica", "J"),
		};

		public static string[] PessoasValidas = { "F", "J" };

		public static object Statuss = new (string, string)[] {
				("Ativo","A"),
				("Inativo", "I"),
		};

		public static string[] StatussValidos = { "A", "I" };

		public static Tupla[] Tipos = {
			new Tupla("I", "Interno"),
			new Tupla("E", "Externo"),
			new Tupla("G", "Gerente"),
			new Tupla("R", "Representante"),
			new Tupla("P", "Promotor"),
			new Tupla("C", "Comprador"),
		};
        #endregion

        #region "Construtores"
        public Vendedor()
		{
			this.Codigo = Generico.Vendedor;
			this.Nome = "Interno";
			this.NomeReduzido = "";
			this.CNPJ = "";
			this.InscEstadual = "";
			this.TipoDoc = "";
			this.Doc = "";
			this.Tipo = "I";
			this.TipoNome = "Interno";
			this.Endereco = new CliforEndereco();
			this.CodTerritorio = Generico.Territorio;
			this.CodEquipe = Generico.Equipe;
			this.CodFilial = Comum.CodFilial;
			this.Pessoa = "J";
			this.PessoaNome = "Jurídica";
			this.Status = "A";
			this.StatusNome = "Ativo";
			this.XComissao = 1;
		}

		public Vendedor(string codigoVendedor)
		{
			this.Codigo = codigoVendedor;
			this.Nome = "Interno";
			this.NomeReduzido = "";
			this.CNPJ = "";
			this.InscEstadual = "";
			this.TipoDoc = "";
			this.Doc = "";
			this.Tipo = "I";
			this.TipoNome = "Interno";
			this.Endereco = new CliforEndereco();
			this.CodTerritorio = Generico.Territorio;
			this.CodEquipe = Generico.Equipe;
			this.CodFilial = Comum.CodFilial;
			this.Pessoa = "J";
			this.PessoaNome = "Jurídica";
			this.Status = "A";
			this.StatusNome = "Ativo";
			this.XComissao = 1;
		}
        #endregion
    }
}
