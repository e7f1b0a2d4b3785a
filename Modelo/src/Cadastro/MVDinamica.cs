/*
 * Tracks the sending state of one note. It holds Status 'A' or 'F' with its StatusNome, a Motivo
 * from a five-entry list and a free-text Mensagem. Edicao keeps the full current time, unlike
 * date-only defaults elsewhere.
 */
using System;

namespace Modelo.Cadastro
{
    public class MVDinamica
    {
        public int Seq { get; set; } = 0;
        public int SeqNota { get; set; } = 0;
        public DateTime Edicao { get; set; } = DateTime.Now;
        public string Status { get; set; } = "A";
        public string StatusNome { get; set; } = "Aberto";
        public string Motivo { get; set; } = "A Enviar";
        public string Mensagem { get; set; } = "";

        public static object Statuss =
             new Tupla[]
              {
            new Tupla("Aberto", "A"),
            new Tupla("Fechado", "F"),
              };

        public static string[] StatussValidos = { "A", "F" };

        /// <summary>
        /// In Motivos each code equals its label, so Motivo stores the readable text itself.
        /// </summary>
        public static object Motivos =
             new Tupla[]
              {
                    new Tupla("A Enviar", "A Enviar"),
                    new Tupla("Enviada", "Enviada"),
                    new Tupla("Autorizada", "Autorizada"),
                    new Tupla("Denegada", "Denegada"),
                    new Tupla("Pendente", "Pendente"),
              };

        public static string[] MotivosValidos = 
        { "A Enviar", "Enviada", "Autorizada", "Denegada", "Pendente" };





    }
}
