/*
 * Exposes a COM class that forwards MIDAS app-server calls and a set of program methods to a
 * sessionful WCF service through the channel held in com. Set_Appserver builds the channel and
 * ProgramLogin logs in on it. Both record their inputs in the g_ fields, so InicializaServer can
 * rebuild the channel and log in again when a call fails on the wire. The forwarding methods turn
 * service faults and other errors into COMException for the COM caller, and some of them reconnect
 * and retry once on CommunicationException or TimeoutException. Dispose closes or aborts the
 * channel.
 */
using System;
using System.ServiceModel;
using System.Runtime.InteropServices;
using KactusDiscovery;
using KNmNeparBD.ServiceReference;

namespace KNmNeparBD
{
    /// <summary>
    /// AutoDual with the ProgId lets COM clients create the object by name and call its members
    /// early or late bound. The Guid keeps the class identity fixed across builds.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual),Guid("683811DC-3C1B-428B-8CD6-A6B81288D76E"), ProgId("KNmNeparBD.KNmNepar")]
	public class KNmNepar: IKNmNepar, Midas.IAppServer, IDisposable
   	{
        #region Definiciones
        /// <summary>
        /// Set_Appserver assigns this and each reconnect replaces it. It is null until
        /// Set_Appserver runs, so a forwarding call made earlier fails inside its try and reaches
        /// the caller as a COMException.
        /// </summary>
        private IKNmNeparWCF com;
        /// <summary>
        /// Fixed text placed after the exception type name in the COMException raised for timeouts
        /// and, in some methods, for communication failures.
        /// </summary>
        private string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        #endregion

        #region Funciones Generales
        /// <summary>
        /// Rebuilds the channel from the stored server and service names and replays the last
        /// ProgramLogin input. ProgramLogin turns wire errors into a return of 1, so a failed
        /// re-login surfaces here as a COMException carrying the error text. Each attempt
        /// overwrites g_data_out and g_Txterror.
        /// </summary>
        private void InicializaServer()
        {
            Set_Appserver(g_servidor, g_servicio);
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw new System.Runtime.InteropServices.COMException(g_Txterror);
            }
        }

        /// <summary>
        /// Both names are stored before the channel is created, so InicializaServer can later
        /// rebuild an identical channel.
        /// </summary>
        public void Set_Appserver(string pStServidor, string pStServicio)
        {
            g_servidor = pStServidor;
            g_servicio = pStServicio;
            com = new ServiceWrapper<IKNmNeparWCF>(pStServidor, pStServicio).Channel;
        }

        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Close throws on a faulted WCF channel, so a faulted channel is aborted and a channel in
        /// any other state is closed normally. Nothing happens if Set_Appserver never ran.
        /// </summary>
        public void Dispose()
        {
            if (com != null)
            {
                if (((IClientChannel)com).State == CommunicationState.Faulted)
                {
                    ((IClientChannel)com).Abort();
                }
                else
                {
                    ((IClientChannel)com).Close();
                }
            }
        }
        #endregion

        #region MIDAS
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            object Result;

            // FaultException derives from CommunicationException, so its catch must come first. A
            // fault reported by the service becomes a COMException with no retry, while a
            // transport failure or timeout reconnects through InicializaServer and repeats the
            // call once. The repeat sits outside the try, so its own exceptions pass through
            // without conversion.
            try
            {
                Result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                // A null result is replaced by DBNull.Value, which COM interop passes as a Null
                // variant rather than an empty one.
                if (Result == null)
                {
                    return System.DBNull.Value;
                }
                else
                {
                    return Result;
                }
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();

                Result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (Result == null)
                {
                    return System.DBNull.Value;
                }
                else
                {
                    return Result;
                }
            }
            catch (TimeoutException)
            {
                InicializaServer();

                Result = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (Result == null)
                {
                    return System.DBNull.Value;
                }
                else
                {
                    return Result;
                }
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            object[] pParams;
            object Result;

            // Inputs are normalized because the contract takes object[]. A null CommandText
            // becomes "", a DBNull Params becomes "", and any non-array Params is wrapped in a
            // one-element array. For example, Params = 7 yields pParams = {7}, and DBNull yields
            // {""}.
            if (CommandText == null) { CommandText = ""; }

            if (Params is DBNull) { Params = ""; }

            if (Params is object[])
            {
                pParams = (object[])Params;
            }
            else
            {
                pParams = new object[1];
                pParams[0] = Params;
            }

            try
            {
                Result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref pParams, ref OwnerData);
                // After each successful call the caller's Params is reset to an empty string, so
                // values the service returns in pParams are not copied back.
                Params = "";
                return Result;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // The retry reuses the already normalized pParams. RecsOut is set by whichever
                // call completes.
                InicializaServer();

                Result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref pParams, ref OwnerData);
                Params = "";
                return Result;
            }
            catch (TimeoutException)
            {
                InicializaServer();

                Result = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref pParams, ref OwnerData);
                Params = "";
                return Result;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] pData;
            // The cast runs before the try, so a Data value that is neither DBNull nor object[]
            // raises InvalidCastException without being turned into a COMException. DBNull is sent
            // as {""}.
            if (!(Data is DBNull)) { pData = (object[])Data; } else { pData = new object[1]; pData[0] = ""; }
            try
            {
                return com.AS_DataRequest(ProviderName, pData);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // Here only a communication failure triggers reconnect and retry. A timeout is
                // reported to the caller with the fixed Message text.
                InicializaServer();

                return com.AS_DataRequest(ProviderName, pData);
            }
            catch (TimeoutException TimeoutError)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutError.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// AS_GetProviderNames, AS_GetParams and AS_RowRequest use the same mapping as
        /// AS_DataRequest: one retry after reconnect on communication failure, and a COMException
        /// with Message on timeout.
        /// </summary>
        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();

                return com.AS_GetProviderNames();
            }
            catch (TimeoutException TimeoutError)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutError.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException TimeoutError)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutError.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                InicializaServer();

                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException TimeoutError)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutError.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                 com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommunicationError)
            {
                throw new System.Runtime.InteropServices.COMException(CommunicationError.Message);
            }
            catch (TimeoutException TimeoutError)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutError.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }
        #endregion

        #region Metodos
        /// <summary>
        /// State for reconnection. g_data_in holds the last ProgramLogin input, g_servidor and
        /// g_servicio hold the last Set_Appserver arguments, and g_data_out and g_Txterror receive
        /// the outputs of the login that InicializaServer replays.
        /// </summary>
        object g_data_in;
        object g_data_out;
        string g_Txterror;
        string g_servidor;
        string g_servicio;

        /// <summary>
        /// Returns the service's result code. g_data_in is recorded before the call, even if that
        /// call then fails, so the next reconnect replays this input. A communication failure or
        /// timeout does not throw: it returns 1, sets p_data_out to boxed 0 and puts the exception
        /// message in p_txtError, which InicializaServer checks. A service fault, or a non-array
        /// p_data_in that fails the cast, becomes a COMException with the bare message.
        /// </summary>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                g_data_in = p_data_in;
                object[] pDataOUT;
                int result = com.ProgramLogin((object[])p_data_in, out pDataOUT, out p_txtError);
                p_data_out = pDataOUT;
                return result;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommunicationError)
            {
                p_data_out = 0;
                p_txtError = CommunicationError.Message;
                return 1;
            }
            catch (TimeoutException TimeoutError)
            {
                p_data_out = 0;
                p_txtError = TimeoutError.Message;
                return 1;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
        }

        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] lpDataIN;
            // A DBNull input is sent as {""}. Any other input must be an object[], and the cast
            // runs before the try, so any other type escapes as InvalidCastException.
            if (pDataIN is DBNull) { lpDataIN = new object[1]; lpDataIN[0] = ""; } else { lpDataIN = (object[])pDataIN; }
            try
            {
                object[] pList;

                int iRetorno = com.Generic(lpDataIN, out pList);

                pDataOUT = pList;
                return iRetorno;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommunicationError)
            {
                // There is no reconnect here. Concatenating the Type yields its full name, and no
                // separator is placed before Message.
                throw new System.Runtime.InteropServices.COMException(CommunicationError.GetType() + Message);
            }
            catch (TimeoutException TimeoutError)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutError.GetType().FullName + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + ex.Message);
            }
        }

        /// <summary>
        /// Returns the DateTime reported by the service. This method and the ones through
        /// AsignaEmpresa share one mapping with no retry: the COMException text is the exception
        /// type name, two spaces, and then Message for wire errors or the exception's own message
        /// otherwise.
        /// </summary>
        public DateTime BuscarFechaServidor()
        {
            try
            {
                return com.BuscarFechaServidor();
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommunicationError)
            {
                throw new System.Runtime.InteropServices.COMException(CommunicationError.GetType() + "  " + Message);
            }
            catch (TimeoutException TimeoutError)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutError.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                com.ActualizarSalidas(pStCodProg);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommunicationError)
            {
                throw new System.Runtime.InteropServices.COMException(CommunicationError.GetType() + "  " + Message);
            }
            catch (TimeoutException TimeoutError)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutError.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                object[] pList;
                // The pArrPrograma cast is inside the try, so a non-array argument becomes a
                // COMException that names InvalidCastException. pDataOUT is assigned only when the
                // call succeeds.
                com.BuscarPathProgramaArreglo((object[])pArrPrograma, pStParams, pStTipUsua, pStCodUsua, out pList);
                pDataOUT = pList;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommunicationError)
            {
                throw new System.Runtime.InteropServices.COMException(CommunicationError.GetType() + "  " + Message);
            }
            catch (TimeoutException TimeoutError)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutError.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public int GenerarRMT(object pDataIN)
        {
            try
            {
                // The service's integer result is returned unchanged. A null pDataIN passes the
                // cast as a null array.
                return com.GenerarRMT((object[])pDataIN);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommunicationError)
            {
                throw new System.Runtime.InteropServices.COMException(CommunicationError.GetType() + "  " + Message);
            }
            catch (TimeoutException TimeoutError)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutError.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                // No result comes back, so success shows only as the absence of an exception.
                com.AsignaEmpresa((object[])pDataIN);
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException CommunicationError)
            {
                throw new System.Runtime.InteropServices.COMException(CommunicationError.GetType() + "  " + Message);
            }
            catch (TimeoutException TimeoutError)
            {
                throw new System.Runtime.InteropServices.COMException(TimeoutError.GetType().FullName + "  " + Message);
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the service's code, with its output list in pDataOUT and its error text in
        /// pStError. Like AS_ApplyUpdates, it reconnects and retries once on communication failure
        /// or timeout, and the retry's own exceptions are not converted. A service fault is never
        /// retried.
        /// </summary>
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            try
            {
                object[] pList;
                int lReturn = com.EjecutarSQL((object[])pDataIN, out pList, out pStError);
                pDataOUT= pList;
                return lReturn;
            }
            catch (FaultException ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
            catch (CommunicationException)
            {
                // The reconnect replays the stored login, so the retry runs on a new channel
                // logged in with the same input.
                InicializaServer();

                object[] pList;
                int lReturn = com.EjecutarSQL((object[])pDataIN, out pList, out pStError);
                pDataOUT = pList;
                return lReturn;
            }
            catch (TimeoutException)
            {
                InicializaServer();

                object[] pList;
                int lReturn = com.EjecutarSQL((object[])pDataIN, out pList, out pStError);
                pDataOUT = pList;
                return lReturn;
            }
            catch (Exception ex)
            {
                throw new System.Runtime.InteropServices.COMException(ex.GetType().FullName + "  " + ex.Message);
            }
        }
        #endregion
    }
}
