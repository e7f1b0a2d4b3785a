namespace Modelo.Cadastro
{
  public class FormatoSubFuncao
  {
    public FormatoSubFuncao()
    {
      Formato = "";
      Ordem = 0;
      SubFuncao = "";
    }

    public string Formato { get; set; }
    public int Ordem { get; set; }
    public string SubFuncao { get; set; }
    /// <summary>
    /// Static, so this list is shared by all instances.
    /// </summary>
    static public Tupla[] SubFuncoes = [];
  }
}
