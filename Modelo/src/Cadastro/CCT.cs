/*
 * Holds one CCT record with its text fields and validity window; only Id and CSTRT get defaults,
 * so the other strings start null and both dates start at DateTime.MinValue.
 */
using System;

namespace Modelo.Cadastro
{
    public class CCT
    {
        public String Id { get; set; } = "";
        public CSTRT CSTRT { get; set; } = new CSTRT();
        public String Descricao { get; set; }
        public String Nome { get; set; }
        public String Emenda { get; set; }
        public String LCRedacao { get; set; }
        public String LCTexto { get; set; }
        public DateTime VigenciaInicio { get; set; }
        public DateTime VigenciaFim { get; set; }
    }
}
