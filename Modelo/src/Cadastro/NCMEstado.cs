/*
 * Holds the per-state rules for one NCM code between an origin and a destination state: internal
 * rate, MVA, reduction percentage and a convention flag. A new instance defaults to "MG" for both
 * states, zero for every rate and "S" for Convenio.
 */
using System.Diagnostics;

namespace Modelo.Cadastro
{
    public class NCMEstado
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal aliquotaInterna = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal mva = 0;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal percReducao = 0;

        /// <summary>
        /// Per-instance list of anonymous Valor/Texto pairs typed as object; ConveniosValidos
        /// repeats the same codes as plain strings, and the Convenio setter does not check its
        /// value against either.
        /// </summary>
        public object Convenios = new[]{
                new { Valor = "S", Texto = "Sim" },
                new { Valor = "N", Texto = "Não" }
        };

        public static string[] ConveniosValidos = new string[] { "S", "N" };

        public string CodNCM { get; set; } = "";

        public string CodEstadoOrigem { get; set; } = "MG";

        public string CodEstadoDestino { get; set; } = "MG";

        public decimal AliquotaInterna
        {
            get => aliquotaInterna;
            set => aliquotaInterna = value;
        }

        public decimal MVA
        {
            get => mva;
            set => mva = value;
        }

        public decimal PercReducao
        {
            get => percReducao;
            set => percReducao = value;
        }

        public string Convenio { get; set; } = "S";

    }
}
