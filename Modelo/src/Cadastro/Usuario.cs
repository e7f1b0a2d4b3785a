/*
 * Holds a user record with password data, a security rule code, an extra discount, a commission
 * factor and restricted branches. Both constructors set the same defaults except for code and
 * name: Liberacao B (Bloqueado in Liberacoes), a fixed placeholder password, today's date as
 * password validity, and commission factor 1.
 */
using System;

namespace Modelo.Cadastro
{
	//TABELA/CLASSE: regra.rules
	//PK: Codigo
	//FK: CodRegraSeguranca
	public class Usuario
	{
		/// <summary>
		/// Filled only in the constructors, by splitting FiliaisRestritasLista on commas, so
		/// setting the list later does not refresh this array. Splitting the empty default gives a
		/// one-element array holding an empty string, not an empty array.
		/// </summary>
		public string[] FiliaisRestritas;

		#region "Atributos"

		#region "PK"
		public string Codigo { get; set; }
        #endregion
        #endregion

        #region "Propriedades"

        public string Nome { get; set; }
		public string CodRegraSeguranca { get; set; }
		public string Senha { get; set; }
		public DateTime DataValidadeSenha { get; set; }
		public string Liberacao { get; set; }
		public string EMail { get; set; }
		public string Conexao { get; set; }
		public string Funcao { get; set; }
		public decimal DescontoAdicional { get; set; }
		public decimal XComissao { get; set; }
		public string FiliaisRestritasLista { get; set; }

		#endregion

		#region "Coleções Tipadas"
		public static object Liberacoes = new (string, string)[] {
				("Regra", "G"),
				("Bloqueado", "B"),
		};

		public static string[] LiberacoesValidas = { "G", "B" };
        #endregion

        #region "Construtores"

        public Usuario()
		{
			// The default constructor takes code and name from Comum.CodUsuario and
			// Comum.UsuarioNome.
			this.Codigo = Comum.CodUsuario;
			this.Nome = Comum.UsuarioNome;
			this.CodRegraSeguranca = "";
			this.Senha = "()()";
			this.DataValidadeSenha = DateTime.Now.Date;
			this.Liberacao = "B";
			this.EMail = "";
			this.Conexao = "";
			this.Funcao="";
			this.DescontoAdicional = 0;
			this.XComissao = 1;
			this.FiliaisRestritasLista = "";

			FiliaisRestritas = FiliaisRestritasLista.Split(',');
		}

		public Usuario(string codigoUsuario)
		{
			this.Codigo = codigoUsuario;
			this.Nome = "";
			this.CodRegraSeguranca = "";
			this.Senha = "()()";
			this.DataValidadeSenha = DateTime.Now.Date;
			this.Liberacao = "B";
			this.EMail = "";
			this.Conexao = "";
			this.Funcao = "";
			this.DescontoAdicional = 0;
			this.XComissao = 1;
			this.FiliaisRestritasLista = "";

            FiliaisRestritas = FiliaisRestritasLista.Split(',');
		}

		#endregion
	}
}
