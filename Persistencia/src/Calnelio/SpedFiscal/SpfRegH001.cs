/*
 * Holds one row of the SpfRegH001 table as plain properties. The parameterless constructor serves
 * SpfRegH001DAL.ParseSpfRegH001. The other constructor copies Reg and IndMov from a RegistroH001
 * as strings and takes the parent ID, hash and line from the caller. It sets ID to 0, since
 * SpfRegH001DAL.Incluir never sends ID and the database assigns it.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.Data.SqlClient;
using Modelo.Configuracao;
using FiscalBr.EFDFiscal.BlocoH;

namespace Persistencia.Calnelio.SpedFiscal
{
    public class SpfRegH001 
    {
        public long ID { get; set; }
        public long ID_PAI { get; set; }
        public long LINHA { get; set; }
        public long HASH { get; set; }
        public string REG { get; set; }
        public string IND_MOV { get; set; }

        public SpfRegH001()
        {
        }

        public SpfRegH001(RegistroH001 spedObj, long idPai, long hash, long linha)
        {
            ID = 0;
            ID_PAI = idPai;
            LINHA = linha;
            HASH = hash;
            REG = System.Convert.ToString(spedObj.Reg);
            IND_MOV = System.Convert.ToString(spedObj.IndMov);
        }

    }
}
