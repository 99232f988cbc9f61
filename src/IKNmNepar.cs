/*
 * Declares the COM contract, with a fixed interface GUID, that KNmNepar implements by forwarding
 * each call to a WCF channel. Set_Appserver creates that channel, so it has to run before the
 * other members.
 */
using System;
using System.Runtime.InteropServices;

namespace KNmNeparBD
{
    [ComVisibleAttribute(true)]
    [GuidAttribute("A086099F-116B-431A-896F-DB7077A3E551")]
    public interface IKNmNepar
    {
        void Set_Appserver(string pStServidor, string pStServicio);

        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);

        int Generic(object pDataIN, out object pDataOUT);

        DateTime BuscarFechaServidor();

        void ActualizarSalidas(string pStCodProg);

        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);

        int GenerarRMT(object pDataIN);

        void AsignaEmpresa(object pDataIN);

        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
    }
}
