/*
 * Describes a note series with S/N text flags, whose accepted values are listed in SimNaoValidos,
 * plus a comma-separated list of restricted branches.
 */
using System;

namespace Modelo.Cadastro
{
    public class SerieNota
    {
        public string Codigo { get; set; } = "";
        public string Especie { get; set; } = "NFE";
        public string Federal { get; set; } = "N";
        public string Estadual { get; set; } = "N";
        public string Municipal { get; set; } = "N";
        public string Propria { get; set; } = "N";
        public string Terceiro { get; set; } = "N";
        public string FiliaisRestritasLista { get; set; } = "N";
        public string[] FiliaisRestritas;
        public bool Existe { get; set; } = false;
        public static string[] SimNaoValidos = { "S", "N" };

        public SerieNota()
        {
            // Split once from the default "N", giving {"N"}; setting FiliaisRestritasLista later
            // does not update this array.
            FiliaisRestritas = FiliaisRestritasLista.Split(',');
        }
    }
}
