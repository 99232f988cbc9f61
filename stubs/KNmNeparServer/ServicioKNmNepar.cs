// Stand-in for the Kactus application server's service behind IKNmNeparWCF. It has no
// database: each answer is computed from what it is sent, and MIDAS packets are kept in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using KNmNeparBD.ServiceReference;

namespace KNmNeparServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession)]
    public class ServicioKNmNepar : IKNmNeparWCF
    {
        #region Definiciones
        private static readonly Dictionary<string, object> paquetes = new Dictionary<string, object>();
        private string usuario;
        private object empresa;
        #endregion

        #region Funciones Generales
        private static void Registrar(string operacion, object argumento)
        {
            Console.WriteLine(operacion + " " + argumento);
        }

        private static object Paquete(string ProviderName)
        {
            lock (paquetes)
            {
                if (!paquetes.ContainsKey(ProviderName))
                {
                    throw new FaultException("Proveedor no encontrado: " + ProviderName);
                }
                return paquetes[ProviderName];
            }
        }
        #endregion

        #region MIDAS
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            Registrar("AS_ApplyUpdates", ProviderName);
            lock (paquetes)
            {
                paquetes[ProviderName] = Delta;
            }
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            Registrar("AS_GetRecords", ProviderName);
            object paquete = Paquete(ProviderName);
            RecsOut = 1;
            return paquete;
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            Registrar("AS_DataRequest", ProviderName);
            return Data[0];
        }

        public object AS_GetProviderNames()
        {
            Registrar("AS_GetProviderNames", "");
            lock (paquetes)
            {
                return string.Join(",", paquetes.Keys);
            }
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            Registrar("AS_GetParams", ProviderName);
            return Paquete(ProviderName);
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            Registrar("AS_RowRequest", ProviderName);
            return Row;
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Registrar("AS_Execute", ProviderName + " " + CommandText);
        }
        #endregion

        #region Metodos
        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            string lUsuario = Convert.ToString(pDataIN[0]);
            Registrar("ProgramLogin", lUsuario);
            pDataOUT = null;
            if (lUsuario == "" || Convert.ToString(pDataIN[1]) == "")
            {
                pStError = "Usuario o clave inválidos";
                return 1;
            }
            usuario = lUsuario;
            pDataOUT = new object[] { usuario };
            pStError = "";
            return 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            Registrar("Generic", string.Join(",", pDataIN));
            pDataOUT = pDataIN;
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            Registrar("BuscarFechaServidor", "");
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Registrar("ActualizarSalidas", pStCodProg);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            Registrar("BuscarPathProgramaArreglo", string.Join(",", pArrPrograma));
            pDataOUT = pArrPrograma.Select(codigo => (object)(codigo + ".exe")).ToArray();
        }

        public int GenerarRMT(object[] pDataIN)
        {
            Registrar("GenerarRMT", pDataIN.Length);
            return pDataIN.Length;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            Registrar("AsignaEmpresa", pDataIN[0]);
            empresa = pDataIN[0];
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            string sentencia = Convert.ToString(pDataIN[0]);
            Registrar("EjecutarSQL", sentencia);
            pDataOUT = null;
            pStError = usuario == null ? "Sesión no iniciada" : sentencia == "" ? "Sentencia vacía" : "";
            if (pStError != "")
            {
                return 1;
            }
            pDataOUT = new object[] { sentencia, empresa };
            return 0;
        }
        #endregion
    }
}
