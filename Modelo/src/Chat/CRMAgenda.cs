/*
 * Holds one agenda entry that links a CliFor, a CRMProspect and a consultant Usuario, each started
 * as a new empty object. Data defaults to the current date and time, not midnight.
 */
using System;

namespace Modelo.Chat
{
    public class CRMAgenda
    {
        public int Id { get; set; } = 0;
        public DateTime Data { get; set; } = DateTime.Now;
        public int DuracaoPrevista { get; set; } = 30;
        public Cadastro.CliFor Clifor { get; set; } = new Cadastro.CliFor();
        public CRMProspect Prospect { get; set; } = new CRMProspect();
        public Cadastro.Usuario Consultor { get; set; } = new Cadastro.Usuario();
        public string Detalhamento { get; set; } = "";
        public string Status { get; set; } = "A";
        public string Motivo { get; set; } = "";
        public string Origem { get; set; } = "";
        public string ConvidadosLista { get; set; } = "";

        /// <summary>
        /// Code-to-label pairs for Status. The default "A" matches the first pair.
        /// </summary>
        public static Cadastro.Tupla[] Statuss = new Cadastro.Tupla[] { new Cadastro.Tupla("A", "Aberta"),
                                                                new Cadastro.Tupla("F", "Fechada")};
    }
}
