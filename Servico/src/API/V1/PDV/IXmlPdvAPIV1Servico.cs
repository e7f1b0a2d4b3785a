/*
 * Declares how an XmlPdvAPI becomes MV and MVXML records and how they are saved, with import,
 * cancel and ImportaInut entry points.
 */
using Modelo.API.V1.Pdv;
using Modelo.Cadastro;
using Servico.Base;

namespace Servico.API.V1.PDV
{
    public interface IXmlPdvAPIV1Servico : IServicoAPIBase<XmlPdvAPI, MVXML>
    {
        bool CarregaDefaults();
        MV ConverteParaMV(XmlPdvAPI xmlPdvAPI);
        MVXML ConverteParaMVXML(XmlPdvAPI xmlPdvAPI);
        bool GravaMV(MV mV);
        bool GravaMVMXL(MVXML mvxml);
        /// <summary>
        /// These three entry points return bool and hand back an int id through out.
        /// </summary>
        bool Importa(XmlPdvAPI xmlPdvAPI, out int idMV);
        bool Cancela(XmlPdvAPI xmlPdvAPI, out int idMV);
        bool ImportaInut(XmlPdvAPI xmlPdvAPI, out int idMV);
        bool Valida(XmlPdvAPI entidade);

    }
}
