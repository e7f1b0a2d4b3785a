/*
 * A dated decimal value tied to a company code, starting at zero on today's date.
 */
namespace Modelo.Cadastro
{
  public class EmpresaMeta
  {
    public EmpresaMeta()
    {
    }
    public string CodEmpresa { get; set; } = "";
    public DateTime Data { get; set; } = DateTime.Now.Date;
    public decimal Valor { get; set; } = 0m;
  }
}
