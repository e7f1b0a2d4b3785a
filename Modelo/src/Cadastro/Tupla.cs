/*
 * Holds up to three string columns. Each constructor fills the columns it is given and sets the
 * rest to empty strings, so no column starts null. Option lists read C1 and C2 through nome and
 * codigo.
 */
namespace Modelo.Cadastro
{
	//TABELA/CLASSE: tupla
	public class Tupla
	{
		#region "Atributos"

		#region "PK"

		private string _C1;
		private string _C2;
		private string _C3;

		public string C1
		{
			get { return _C1; }
			set { this._C1 = value; }
		}

		public string C2
		{
			get { return _C2; }
			set { this._C2 = value; }
		}

		public string C3
		{
			get { return _C3; }
			set { this._C3 = value; }
		}

		#endregion

		// The screens bind option lists of (name, code) pairs by DisplayMember "nome" and ValueMember "codigo".
		public string nome => C1; public string codigo => C2;

		#endregion

		#region "Construtores"

		public Tupla()
		{
			this._C1 = "";
			this._C2 = "";
			this._C3 = "";
		}

		public Tupla(string c1)
		{
			this._C1 = c1;
			this._C2 = "";
			this._C3 = "";
		}

		/// <summary>
		/// Used for two-column option entries such as Vendedor.Tipos; C3 stays empty.
		/// </summary>
		public Tupla(string c1, string c2)
		{
			this._C1 = c1;
			this._C2 = c2;
			this._C3 = "";
		}

		public Tupla(string c1, string c2, string c3)
		{
			this._C1 = c1;
			this._C2 = c2;
			this._C3 = c3;
		}

		#endregion
	}
}
