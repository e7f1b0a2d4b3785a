namespace Modelo.Cadastro
{
    /// <summary>
    /// Display name and stored code of one option of a screen list (DisplayMember "nome",
    /// ValueMember "codigo").
    /// </summary>
    public class Tupla<TNome, TCodigo>
    {
        public TNome nome { get; set; }
        public TCodigo codigo { get; set; }

        public Tupla(TNome nome, TCodigo codigo)
        {
            this.nome = nome;
            this.codigo = codigo;
        }
    }
}
