namespace Modelo
{
    /// <summary>
    /// Group row of tblGrupo: its id, name and note.
    /// </summary>
    public class Grupo
    {
        public int IdGrupo { get; set; }
        public string Nome { get; set; } = "";
        public string Observacao { get; set; } = "";
    }
}
