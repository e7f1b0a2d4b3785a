/*
 * Holds one access rule with a Permissao list; the constructor sets every string empty except
 * Liberacao, which starts as "F", and creates the empty list.
 */
using Modelo.Cadastro;
using System.Collections.Generic;

namespace Modelo.Configuracao;

public class RegraSeguranca
{
    public string Codigo { get; set; }
    public string Nome { get; set; }
    public string Liberacao { get; set; }
    public string Conexao { get; set; }
    public List<Permissao> Permissoes;
    public string CodMenu { get; set; }

    /// <summary>
    /// Typed as object, so callers see no element type; LiberacoesValidas repeats its Valor codes
    /// in the same order.
    /// </summary>
    public static object Liberacoes = new[]
    {
            new { Descricao = "Por Função", Valor = "F" },
            new { Descricao = "Bloqueado", Valor = "B" },
            new { Descricao = "Superusuário", Valor = "T" }
    };

    public static string[] LiberacoesValidas = new string[] { "F", "B", "T" };

    public RegraSeguranca()
    {
        Codigo = "";
        Nome = "";
        Liberacao = "F";
        Conexao = "";
        CodMenu = "";
        Permissoes = new List<Permissao>();
    }
}
