/*
 * Holds the permission flags of one security rule for one function as "S"/"N" strings. The bool
 * constructor sets all five flags at once, and the query methods compare against exact strings.
 */
namespace Modelo.Cadastro;

public class Permissao
{
    /// <summary>
    /// Leaves every flag at its initializer value of "N", so this is the same as passing false.
    /// </summary>
    public Permissao()
    {
    }

    public Permissao(bool liberarFuncionalidades)
    {
        CodRegraSeguranca = "";
        CodFuncionalidade = "";
        if (liberarFuncionalidades)
        {
            Incluir = "S";
            Alterar = "S";
            Excluir = "S";
            Acessar = "S";
            Editar = "S";
        }
        else
        {
            string cUsuarioLiberacao = Comum.UsuarioLiberacao;

            cUsuarioLiberacao.Equals("B");
            Incluir = "N";
            Alterar = "N";
            Excluir = "N";
            Acessar = "N";
            Editar = "N";
        }
    }

    public string CodRegraSeguranca { get; set; } = "";

    public string CodFuncionalidade { get; set; } = "";

    public string Editar { get; set; } = "N";

    public string Incluir { get; set; } = "N";

    public string Alterar { get; set; } = "N";

    public string Excluir { get; set; } = "N";

    public string Acessar { get; set; } = "N";

    /// <summary>
    /// Editar is not checked, and the test is exact: a flag of "s" or "" makes this false while
    /// PodeIncluir etc. also return false; a null flag throws.
    /// </summary>
    public bool SemPermissao()
    {
        return (
            Incluir.Equals("N") &&
            Alterar.Equals("N") &&
            Excluir.Equals("N") &&
            Acessar.Equals("N")
        );
    }

    /// <summary>
    /// Only the exact string "S" grants; Editar has no matching query method.
    /// </summary>
    public bool PodeIncluir()
    {
        return (Incluir.Equals("S"));
    }

    public bool PodeAlterar()
    {
        return (Alterar.Equals("S"));
    }

    public bool PodeExcluir()
    {
        return (Excluir.Equals("S"));
    }

    public bool PodeAcessar()
    {
        return (Acessar.Equals("S"));
    }

}
