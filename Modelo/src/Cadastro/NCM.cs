/*
 * Holds one tax classification record: a code and name, a nature code with its display name, a CCT
 * instance, five decimal rates, an origin string and two dates. Each rate is a property over a
 * private backing field, and the static Origens and Naturezas arrays pair the short codes "M"/"A"
 * and "M"/"S" with their labels.
 */
using System;
using System.Diagnostics;

namespace Modelo.Cadastro
{
    public class NCM
    {
        /// <summary>
        /// DebuggerBrowsable Never hides each backing field in the debugger, so only the matching
        /// public property appears there instead of the value showing twice.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal aliquotaImpostoNac;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal aliquotaImpostoImp;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal aliquotaImpostoFederal;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal aliquotaImpostoEstadual;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private decimal aliquotaImpostoMunicipal;

        public static Tupla[] Origens = new Tupla[] {
            new("M", "Manual"),
            new("A", "Automático")
        };

        /// <summary>
        /// Natureza and NaturezaNome are set independently; nothing here keeps the label in step
        /// with the code listed in this array.
        /// </summary>
        public static Tupla[] Naturezas = new Tupla[] {
            new("M", "Mercadoria"),
            new("S", "Serviço")
        };

        /// <summary>
        /// Only Codigo starts as an empty string; Nome, Natureza, NaturezaNome and
        /// AliquotaImpostoOrigem start null until assigned.
        /// </summary>
        public String Codigo { get; set; } = "";

        public String Nome { get; set; }
       
        public String Natureza { get; set; }

        public String NaturezaNome { get; set; }

        /// <summary>
        /// Initialised to a new CCT, so reading CCT on a fresh NCM does not return null.
        /// </summary>
        public CCT CCT { get; set; } = new CCT();

        public decimal AliquotaImpostoNac
        {
            get => aliquotaImpostoNac;
            set => aliquotaImpostoNac = value;
        }

        public decimal AliquotaImpostoImp
        {
            get => aliquotaImpostoImp;
            set => aliquotaImpostoImp = value;
        }

        public decimal AliquotaImpostoFederal
        {
            get => aliquotaImpostoFederal;
            set => aliquotaImpostoFederal = value;
        }

        public decimal AliquotaImpostoEstadual
        {
            get => aliquotaImpostoEstadual;
            set => aliquotaImpostoEstadual = value;
        }

        public decimal AliquotaImpostoMunicipal
        {
            get => aliquotaImpostoMunicipal;
            set => aliquotaImpostoMunicipal = value;
        }

        /// <summary>
        /// Data and Validade hold DateTime.MinValue until a caller sets them.
        /// </summary>
        public DateTime Data { get; set; }

        public String AliquotaImpostoOrigem { get; set; }

        public DateTime Validade { get; set; }
    }
}
