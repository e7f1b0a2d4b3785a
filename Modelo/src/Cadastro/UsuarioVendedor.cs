namespace Modelo.Cadastro
{
	// tabela que associa um usuario a um vendedor
	public class UsuarioVendedor
	{
			#region "Atributos"

			// string para referenciar o id do usuario
			public string CodUsuario {get;set;}

			// string para referenciar o id do vendedor
			public string CodVendedor {get;set;}

			#endregion



			#region "Construtores"

			/// <summary>
			/// Both codes start as "", so the link is not valid until a salesperson code is set.
			/// </summary>
			public UsuarioVendedor()
			{
				CodUsuario = "";
				CodVendedor = "";
			}
		
			// construtor que ja armazena o id do usuario
			public UsuarioVendedor(string codigoUsuario)
			{
				CodUsuario = codigoUsuario;
				CodVendedor = "";
			}
		
			#endregion
	}
}
