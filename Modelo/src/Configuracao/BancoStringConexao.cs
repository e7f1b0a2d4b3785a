/*
 * Parses a semicolon-separated "key=value" connection string into server, database, user and
 * password values and three boolean flags, then builds a SQL Server style string back from them.
 * Each value is looked up under a list of accepted key aliases, matched case-insensitively. Each
 * lookup parses the whole string again. ToString returns RegraNegocio.Conexao instead of a built
 * string when server or database is empty.
 */
using System;
using System.Linq;
using Modelo.Cadastro;
using Modelo._Util;

namespace Modelo.Configuracao
{
    public class BancoStringConexao
    {
        
        #region Aliases
        /// <summary>
        /// Aliases are tried in array order, so with both "Server=a" and "Data Source=b" present
        /// the value "a" wins.
        /// </summary>
        private static readonly string[] serverAliases = { "server", "host", "data source", "datasource", "address", "addr", "network address" };
        private static readonly string[] databaseAliases = { "database", "initial catalog" };
        private static readonly string[] usernameAliases = { "user id", "uid", "username", "user name", "user" };
        private static readonly string[] passwordAliases = { "password", "pwd" };
		private static readonly string[] multipleActiveResultSetsAliases = { "MultipleActiveResultSets" };
		private static readonly string[] persistSecurityInfo = { "Persist Security Info" };
		private static readonly string[] trustServerCertificate = { "TrustServerCertificate" };

		#endregion

		#region Propriedades
		public string Instancia { get; private set; } = "";
        public string Banco { get; private set; } = "";
        public string Usuario { get; private set; } = "";
        public string Senha { get; private set; } = "";
        /// <summary>
        /// These flags default to true both here and when the key is absent from a parsed string.
        /// </summary>
        public bool MultipleActiveResultSets { get; private set; } = true;
		public bool PersistSecurityInfo { get; private set; } = true;
		public bool TrustServerCertificate { get; private set; } = true;
		#endregion

		#region Construtores
		public BancoStringConexao()
		{
		}

		/// <summary>
		/// Unlike Valida, the constructor does not check for a null or empty string before parsing.
		/// </summary>
		public BancoStringConexao(string stringConexao)
        {
            Instancia = RetornaValorInstancia(stringConexao);
            Banco = RetornaValorBanco(stringConexao);
            Usuario = RetornaValorUsuario(stringConexao);
            Senha = RetornaValorSenha(stringConexao);
            MultipleActiveResultSets = RetornaValorMultipleActiveResultSets(stringConexao);
            PersistSecurityInfo = RetornaValorPersistSecurityInfo(stringConexao);
            TrustServerCertificate = RetornaValorTrustServerCertificate(stringConexao);
        }



        public string ConverteParaString()
        {
            return ToString();
        }
        #endregion

        #region Validacao
        /// <summary>
        /// Booleans are written with bool.ToString, giving for example "Persist Security
        /// Info=True". The output always uses the keys Data Source, Initial Catalog and User ID,
        /// whatever aliases the input used.
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(Instancia) || string.IsNullOrEmpty(Banco))
                return RegraNegocio.Conexao;

            return $"Data Source={Instancia};Initial Catalog={Banco};Persist Security Info={PersistSecurityInfo};" +
                    $"User ID={Usuario};Password={Senha};MultipleActiveResultSets={MultipleActiveResultSets};" +
                    $"TrustServerCertificate={TrustServerCertificate}";
        }

        /// <summary>
        /// Returns true only for a non-empty string that contains both a server and a database key
        /// with values.
        /// </summary>
        public static bool Valida(string stringConexao)
        {
			return (!string.IsNullOrEmpty(stringConexao) && !string.IsNullOrEmpty(RetornaValorInstancia(stringConexao)) && !string.IsNullOrEmpty(RetornaValorBanco(stringConexao)));
        }

		/// <summary>
		/// Segments without '=' are dropped. Each segment is split at its first '=' only, so
		/// "Password=a=b" yields "a=b". Keys and values are trimmed. ToDictionary throws if the
		/// same key appears twice in any casing, for example "Server=a;server=b". Returns "" when
		/// no alias matches.
		/// </summary>
		private static string RetornaValor(string stringConexao, params string[] keyAliases)
        {
            var parFormatadoValor = stringConexao.Split(';')
                .Where(kvp => kvp.Contains('='))
                .Select(kvp => kvp.Split(new[] { '=' }, 2))
                .ToDictionary(kvp => kvp[0].Trim(), kvp => kvp[1].Trim(), StringComparer.InvariantCultureIgnoreCase);

            foreach (var alias in keyAliases)
                if (parFormatadoValor.TryGetValue(alias, out var value))
                    return value;

            return string.Empty;
        }

        public static string RetornaValorInstancia(string stringConexao)
        {
			return RetornaValor(stringConexao, BancoStringConexao.serverAliases);
        }

        public static string RetornaValorBanco(string stringConexao)
        {
			return RetornaValor(stringConexao, BancoStringConexao.databaseAliases);
		}

        public static string RetornaValorSenha(string stringConexao)
        {
            return RetornaValor(stringConexao, BancoStringConexao.passwordAliases);
        }

        public static string RetornaValorUsuario(string stringConexao)
        {
            return RetornaValor(stringConexao, BancoStringConexao.usernameAliases);
        }

		public static bool RetornaValorMultipleActiveResultSets(string stringConexao)
		{
			var retorno = RetornaValor(stringConexao, BancoStringConexao.multipleActiveResultSetsAliases);
			// A missing value gives true. Any other text goes through Convert.ToBoolean, which
			// accepts "true" or "false" in any case and throws FormatException on text such as
			// "yes".
			return string.IsNullOrEmpty(retorno) || Convert.ToBoolean(retorno);
		}

		public static bool RetornaValorPersistSecurityInfo(string stringConexao)
		{
			var retorno = RetornaValor(stringConexao, BancoStringConexao.persistSecurityInfo);
			return string.IsNullOrEmpty(retorno) || Convert.ToBoolean(retorno);
		}

		public static bool RetornaValorTrustServerCertificate(string stringConexao)
		{
			var retorno = RetornaValor(stringConexao, BancoStringConexao.trustServerCertificate);
			return string.IsNullOrEmpty(retorno) || Convert.ToBoolean(retorno);
		}

		#endregion
	}
}
