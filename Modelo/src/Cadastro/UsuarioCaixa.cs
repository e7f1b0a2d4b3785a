namespace Modelo.Cadastro
{
	/// <summary>
	/// Links a user to a cash register; each flag holds "S" or "N" as listed in FlagsValidos.
	/// </summary>
	public class UsuarioCaixa
	{
			#region "Atributos"

			// string para referenciar o id do usuario
			public string IdUsuario { get; set; } = "";
		
			// string para referenciar o id da conta
			public string IdCaixa { get; set; } = "";
		
			public string FlagSaque { get; set; } = "S";

			public string FlagDeposito { get; set; } = "S";
			#endregion


			public static string[] FlagsValidos = {"S","N"};

			#region "Construtores"

			public UsuarioCaixa()
			{
				this.IdUsuario = "";
				this.IdCaixa = "";
				this.FlagSaque = "S";
				this.FlagDeposito = "S";
			}


            // construtor usado para adicionar rapidamente
            public UsuarioCaixa(string idUsuario)
			{
				this.IdUsuario = idUsuario;
				this.IdCaixa = "";
				this.FlagSaque = "S";
				this.FlagDeposito = "S";
			}
		
			#endregion
	}
}
