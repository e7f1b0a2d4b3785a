using System.Collections.Generic;

namespace Modelo.APIExternas.MercadoLivre
{
    //Código de erro, atributo, valor, descrição e referência

    //Exemplo de código de erro:
    //{
    //    "code": "invalid_tags",
    //    "message": "The item contains duplicated tags",
    //    "references": [
    //        "tags:lastest"
    //    ]
    //}

    public class MercadoLivreCausaErro
    {
        /// <summary>
        /// One cause inside an error returned by the marketplace API. Property names follow the
        /// snake_case JSON keys so that deserialization is case-insensitive.
        /// </summary>
        public string Department { get; set; }
        public int Cause_Id { get; set; }
        public string Type { get; set; }
        public string Code { get; set; }
        public List<string> References { get; set; }
        public string Message { get; set; }
    }
}
