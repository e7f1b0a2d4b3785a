/*
 * Holds a unit of measure's code and name, both empty on construction, plus a shared static table
 * of standard units.
 */
using System.Collections.Generic;

namespace Modelo.Cadastro
{
	//TABELA/CLASSE: unidade
	//PK: Codigo
	public class Unidade
	{
		#region "Atributos"

		#region "PK"

		private string _Codigo;

		public string Codigo
		{
			get { return _Codigo; }
			set { this._Codigo = value; }
		}

		#endregion

		#endregion

		#region "Construtores"

		/// <summary>
		/// Both backing fields are set to empty strings, so Codigo and Nome never start null.
		/// </summary>
		public Unidade()
		{
			this._Codigo = "";
			this._Nome = "";
		}

		#endregion

		#region "Propriedades"

		private string _Nome;

		public string Nome
		{
			get { return _Nome; }
			set { this._Nome = value; }
		}

		#endregion

		#region "Coleção Tipada"
		/// <summary>
		/// Maps unit codes to display names using the default string comparer, which is
		/// case-sensitive, so "kg" does not find "KG". The indexer throws KeyNotFoundException for
		/// a missing code, while TryGetValue returns false; Padroes["CX12"] gives "Caixa com 12
		/// Unidades". The initializer calls Add for each pair, so a repeated key would throw when
		/// the class is first used. The field is static and writable, so every caller shares one
		/// table.
		/// </summary>
		public static Dictionary<string, string> Padroes = new Dictionary<string, string>
		{
		   {"AMPOLA", "Ampola"},
		   {"BALDE", "Balde"},
		   {"BANDEJ", "Bandeja"},
		   {"BARRA", "Barra"},
		   {"BISNAG", "Bisnaga"},
		   {"BLOCO", "Bloco"},
		   {"BOBINA", "Bobina"},
		   {"BOMB", "Bombona"},
		   {"CAPS", "Cápsula"},
		   {"CART", "Cartela"},
		   {"CENTO", "Cento"},
		   {"CJ", "Conjunto"},
		   {"CM", "Centímetro"},
		   {"CM2", "Centímetro Quadrado"},
		   {"CX", "Caixa"},
		   {"CX2", "Caixa com 2 Unidades"},
		   {"CX3", "Caixa com 3 Unidades"},
		   {"CX5", "Caixa com 5 Unidades"},
		   {"CX10", "Caixa com 10 Unidades"},
		   {"CX12", "Caixa com 12 Unidades"},
		   {"CX15", "Caixa com 15 Unidades"},
		   {"CX20", "Caixa com 20 Unidades"},
		   {"CX25", "Caixa com 25 Unidades"},
		   {"CX50", "Caixa com 50 Unidades"},
		   {"CX100", "Caixa com 100 Unidades"},
		   {"DISP", "Display"},
		   {"DUZIA", "Dúzia"},
		   {"EMBAL", "Embalagem"},
		   {"FARDO", "Fardo"},
		   {"FOLHA", "Folha"},
		   {"FRASCO", "Frasco"},
		   {"GALAO", "Galão"},
		   {"GF", "Garrafa"},
		   {"GRAMAS", "Gramas"},
		   {"JOGO", "Jogo"},
		   {"KG", "Quilograma"},
		   {"KIT", "Kit"},
		   {"LATA", "Lata"},
		   {"LITRO", "Litro"},
		   {"M", "Metro"},
		   {"M2", "Metro Quadrado"},
		   {"M3", "Metro Cúbico"},
		   {"MILHEI", "Milheiro"},
		   {"ML", "Mililitro"},
		   {"MWH", "Megawatt Hora"},
		   {"PACOTE", "Pacote"},
		   {"PALETE", "Palete"},
		   {"PARES", "Pares"},
		   {"PC", "Peças"},
		   {"POTE", "Pote"},
		   {"K", "Quilate"},
		   {"RESMA", "Resma"},
		   {"ROLO", "Rolo"},
		   {"SACO", "Saco"},
		   {"SACOLA", "Sacola"},
		   {"TAMBOR", "Tambor"},
		   {"TANQUE", "Tanque"},
		   {"TON", "Tonelada"},
		   {"TUBO", "Tubo"},
		   {"UNID", "Unidade"},
		   {"VASIL", "Vasilhame"},
		   {"VIDRO", "Vidro"},
		};


		#endregion

	}
}
