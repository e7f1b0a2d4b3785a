/*
 * Holds the quantity for one grade code on one item sequence.
 */
namespace Modelo.Cadastro

{
    public class MVGrade
    {
        public string CodGrade { get; set; } = "";
        public int SeqItem { get; set; } = 0;
        public decimal Quantidade { get; set; } = 0;


    }
}
