using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceModel;
using KactusDiscovery;

namespace KFdRconcBD
{
    /// <summary>
    /// COM class exposed under this ProgId with an AutoDual interface, so late-bound and
    /// early-bound callers see the same members. Every call goes to the WCF channel in com, which
    /// stays null until Set_Appserver runs.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Guid("1DEF7B84-87D4-4B94-9776-CCD1F022E7E7")]
    [ComVisible(true)]
    [ProgId("KFdRconcBD.KFdRconc")]
    public class KFdRconc : IKFdRconc, Midas.IAppServer, IDisposable
    {

        /// <summary>
        /// Appended after the exception type name when a call times out or the connection drops, so
        /// the caller sees a prompt to log in again.
        /// </summary>
        string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        private ServiceReference.IKFdRconcWCF com;

        /// <summary>
        /// Login input kept by ProgramLogin so that InicializaServer can repeat the login on a new
        /// channel.
        /// </summary>
        private object g_data_in;
        private object g_data_out;
        private string g_Txterror;

        /// <summary>
        /// Arguments of the last Set_Appserver call, kept so that InicializaServer can rebuild the
        /// channel.
        /// </summary>
        private string g_servidor;
        private string g_puerto;


        /// <summary>
        /// Sends a delta to a named provider. A null result becomes DBNull because COM callers
        /// expect a variant, not a missing reference.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            object output;
    try
    {
        // FaultException derives from CommunicationException, so its catch must stay first or
        // service faults would start a reconnect.
        output = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);

        if (output == null)
        {
            return System.DBNull.Value;
        } else
        {
            return output;
        }


    }
    catch (FaultException df)
    {
        throw new COMException(df.Message);
    }
    catch (CommunicationException)
    {
        // Rebuilds the channel, logs in again and retries once. An exception thrown inside this
        // catch is not caught by the sibling catches below, so a second failure reaches the caller
        // unwrapped.
        InicializaServer();

        output = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);

        if (output == null)
        {
            return System.DBNull.Value;
        }
        else
        {
            return output;
        }

    }
    catch (TimeoutException tex)
    {
        throw new COMException(tex.GetType().FullName + "  " + this.Message);
    }
    catch (Exception ex)
    {
        throw new COMException(ex.GetType().FullName + ex.Message);
    }
}

public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
{
// The service call always receives a string and an object array. DBNull Params becomes an empty
// string and is then wrapped. For example, DBNull gives {""} and 5 gives {5}.
if (CommandText == null)
{
    CommandText = string.Empty;
}
if (Params is System.DBNull)
{
    Params = string.Empty;
}
object[] arrParams;
// Any non-array value ends up wrapped in a one-element array.
if (Params is object[])
{
    arrParams = (object[])Params;
}
else
{
    arrParams = new object[1];
    arrParams[0] = Params;
}
object Output;

try
{
    Output = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arrParams, ref OwnerData);

    // The values the service wrote back into arrParams reach the caller through Params.
    Params = arrParams;

    return Output;
}
catch (FaultException df)
{
    throw new COMException(df.Message);
}
catch (CommunicationException)
{
    InicializaServer();

    Output = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref arrParams, ref OwnerData);

    Params = arrParams;

    return Output;
}
catch (TimeoutException tex)
{
    throw new COMException(tex.GetType().FullName + this.Message);
}
catch (Exception ex)
{
    throw new COMException(ex.GetType().FullName + ex.Message);
}
}

public object AS_DataRequest(string ProviderName, object Data)
{
object[] arrDatos;
// The cast runs outside the try, so a non-array Data raises InvalidCastException without
// COMException wrapping. DBNull becomes {""}.
if (!(Data is System.DBNull))
{

    arrDatos = (object[])Data;
}
else
{
    arrDatos = new object[1];
    arrDatos[0] = "";
}

try
{
    return com.AS_DataRequest(ProviderName, arrDatos);
}
catch (FaultException df)
{
    throw new COMException(df.Message);
}
catch (CommunicationException)
{
    InicializaServer();

    return com.AS_DataRequest(ProviderName, arrDatos);
}
catch (TimeoutException tex)
{
    throw new COMException(tex.GetType().FullName + this.Message);
}
catch (Exception ex)
{
    throw new COMException(ex.GetType().FullName + ex.Message);
}
}

/// <summary>
/// Same pattern as the other AS_ members: a fault is rethrown as COMException, a dropped connection
/// triggers one reconnect and retry, a timeout gets the re-login message.
/// </summary>
public object AS_GetProviderNames()
{
try
{
    return com.AS_GetProviderNames();
}
catch (FaultException df)
{
    throw new COMException(df.Message);
}
catch (CommunicationException)
{
    InicializaServer();

    return com.AS_GetProviderNames();
}
catch (TimeoutException tex)
{
    throw new COMException(tex.GetType().FullName + this.Message);
}
catch (Exception ex)
{
    throw new COMException(ex.GetType().FullName + ex.Message);
}
}

public object AS_GetParams(string ProviderName, ref object OwnerData)
{
try
{
    return com.AS_GetParams(ProviderName, ref OwnerData);
}
catch (FaultException df)
{
    throw new COMException(df.Message);
}
catch (CommunicationException)
{
    InicializaServer();

    return com.AS_GetParams(ProviderName, ref OwnerData);
}
catch (TimeoutException tex)
{
    throw new COMException(tex.GetType().FullName + this.Message);
}
catch (Exception ex)
{
    throw new COMException(ex.GetType().FullName + ex.Message);
}
}

public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
{
try
{

    return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
}
catch (FaultException df)
{
    throw new COMException(df.Message);
}
catch (CommunicationException)
{
    InicializaServer();

    return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
}
catch (TimeoutException tex)
{
    throw new COMException(tex.GetType().FullName + this.Message);
}
catch (Exception ex)
{
    throw new COMException(ex.GetType().FullName + ex.Message);
}
}

/// <summary>
/// Unlike the other AS_ members, a CommunicationException here is only rethrown, with no reconnect
/// or retry.
/// </summary>
public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
{
try
{
    com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);

}
catch (FaultException df)
{
    throw new COMException(df.Message);
}
catch (CommunicationException cm)
{
    throw new COMException(cm.Message);
}
catch (TimeoutException tex)
{
    throw new COMException(tex.GetType().FullName + this.Message);
}
catch (Exception ex)
{
    throw new COMException(ex.GetType().FullName + ex.Message);
}
}



#region Methods

/// <summary>
///     Funcion para realizar el login.
/// </summary>
/// <param name="pDataIN">string[4] programa, codUsuario, clave, nomusuario</param>
/// <param name="pDataOUT"></param>
/// <param name="pStError">Retorna el error de la seguridad</param>
/// <returns>1 si es valido, 0 si no </returns>
[ComVisible(true)]
public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
{
    // Stores the raw input before the cast, so later re-logins reuse exactly what the caller
    // passed.
    try
    {

        this.g_data_in = p_data_in;


        object[] pDataIN = (object[])p_data_in;

        object[] pDataOUT;
        int result = com.ProgramLogin(pDataIN, out pDataOUT, out p_txtError);

        p_data_out = pDataOUT;

        return result;
    }

    catch (FaultException df)
    {
        throw new COMException(df.Message);
    }
    catch (CommunicationException e)
    {
        throw new COMException(e.Message);
    }
    catch (TimeoutException toex)
    {
        // A timeout is the only failure reported through the return value: 0, with the message in
        // p_txtError, instead of an exception.
        p_data_out = 0;
        p_txtError = toex.Message;
        return 0;
    }
    catch (Exception ex)
    {
        throw new COMException(ex.Message);
    }
}


#region NAF
/// <summary>
///     Busqueda del nit por empresa y sucursal
/// </summary>
/// <param name="pData">empresa y sucursal</param>
/// <param name="pSalida">nitEmpresa</param>
/// <returns>Si la consulta reporta Exito retorna 1</returns>
[ComVisible(true)]
public int Generic(object pDataIN, out object pDataOUT)
{
    object[] pData;
    // DBNull input is sent as {""}. Any other non-array value fails the cast and surfaces as
    // COMException through the general catch.
    if (pDataIN is DBNull)
    {
        pData = new object[1];
        pData[0] = "";
    }
    else { pData = (object[])pDataIN; }

    try
    {
        object[] pSalida;
        int result = com.Generic(pData, out pSalida);
        pDataOUT = pSalida;
        return result;
    }

    catch (FaultException df)
    {
        // This method and the ones below do not reconnect. A dropped connection is reported with
        // the re-login message.
        throw new COMException(df.Message);
    }
    catch (CommunicationException cme)
    {
        throw new COMException(cme.GetType().FullName + this.Message);
    }
    catch (TimeoutException tex)
    {
        throw new COMException(tex.GetType().FullName + this.Message);
    }
    catch (Exception ex)
    {
        throw new COMException(ex.GetType().FullName + ex.Message);
    }


}
#endregion
#region GP
/// <summary>
///     Busca la fecha del servidor
/// </summary>
/// <returns>Retorn un arreglo de objetos con un objeto de Fecha con la fecha o retorna null si
/// la consulta falla</returns>
[ComVisible(true)]
public DateTime BuscarFechaServidor()
{
    try
    {
        // Returns the server's date rather than the local clock, so callers share one time source.
        return com.BuscarFechaServidor();
    }
    catch (FaultException df)
    {
        throw new COMException(df.Message);
    }
    catch (CommunicationException cm)
    {
        throw new COMException(cm.GetType().FullName + "  " + this.Message);
    }
    catch (TimeoutException TOEx)
    {
        throw new COMException(TOEx.GetType().FullName + "  " + this.Message);
    }
    catch (Exception ex)
    {
        throw new COMException(ex.GetType().FullName + "  " + ex.Message);
    }
}

/// <summary>
///     Actualiza la vista cuando se crea un nuevo maestro externo
/// </summary>
[ComVisible(true)]
public void ActualizarSalidas(string pStCodProg)
{
    try
    {
        com.ActualizarSalidas(pStCodProg);
    }
    catch (FaultException df)
    {
        throw new COMException(df.Message);
    }
    catch (CommunicationException cm)
    {
        throw new COMException(cm.GetType().FullName + "  " + this.Message);
    }
    catch (TimeoutException TOEx)
    {
        throw new COMException(TOEx.GetType().FullName + "  " + this.Message);
    }
    catch (Exception ex)
    {
        throw new COMException(ex.GetType().FullName + "  " + ex.Message);
    }
}

/// <summary>
///     Busca el path y extn del programa en un arreglo
/// </summary>
/// <param name="pArrPrograma">datos del programa</param>
/// <param name="pStParams">los parametros a pasar al programa</param>
/// <param name="pStTipUsua">Tipo de usuario</param>
/// <param name="pStCodUsua">codigo del usuario</param>
/// <param name="pDataOUT">Retorna el arreglo</param>
[ComVisible(true)]
public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
{
    try
    {
        // The caller must pass an array. Other values end in the general catch as a COMException
        // carrying InvalidCastException.
        object[] arrPrograma = (object[])pArrPrograma;
        object[] salida;
        com.BuscarPathProgramaArreglo(arrPrograma, pStParams, pStTipUsua, pStCodUsua, out salida);
        pDataOUT = salida;
    }
    catch (FaultException df)
    {
        throw new COMException(df.Message);
    }
    catch (CommunicationException cm)
    {
        throw new COMException(cm.GetType().FullName + "  " + this.Message);
    }
    catch (TimeoutException TOEx)
    {
        throw new COMException(TOEx.GetType().FullName + "  " + this.Message);
    }
    catch (Exception ex)
    {
        throw new COMException(ex.GetType().FullName + "  " + ex.Message);
    }
}

/// <summary>
///     Generar rmt's automaticamente
///     Paso 1 comprobar que generar
///         [0]
///             "manual" genera desde el programa, muestra mensaje erroroso o de confirmacion de creacion correcta
///             "automatico" genera en el servidor, no muestra mensaje de error o confirmacion.
///         [1] pal
///         [2] empresa
///         [3] documento
///     1) comprobar que busque_rmt = N
///     2) in traries el pal -> comprobar que no sea GENERARRMT
///     3) comprobar que GP_programas.buscar_lcto = s
///     4) comprobar que envíen todos los datos necesarios ["auto_generar"] = "s" ["pal"] -> no puede estar en blanco ["empresa"] -> no puede estar en blanco ["documento"] -> no puede estar en blanco
///     6) Comprobar que exista un maestro_externo para ese documento "codigo = documento y Nit_invent=empresa"
///     7) Verificar que GP_Transaccion_SYS no esté lleno, es decir, que ya se haya generado un RMT, si ya está lleno, paramos
///     8) Si llega hasta acá sería porque cumple todos los datos, fachada.ExecuteScalar("Select isnull(max("")"),0) from programa donde pal=""")
///     9) Se comprueba si modo = "manual", si sí, se retornan datos, SI NO SE HACE; if auto_generar = "auto", no se retornan datos
///     10) exportardatos
///     11) actualizarsegundaria
///     12) generarsys
/// </summary>
/// <param name="pDataIN">Los datos para generar el RMT</param>
[ComVisible(true)]
public int GenerarRMT(object pDataIN)
{
    try
    {
        // The element layout is the one in the summary above. This bridge only forwards it.
        object[] arrDatos = (object[])pDataIN;
        int result = com.GenerarRMT(arrDatos);
        return result;

    }
    catch (FaultException df)
    {
        throw new COMException(df.Message);
    }
    catch (CommunicationException cm)
    {
        throw new COMException(cm.GetType().FullName + "  " + this.Message);
    }
    catch (TimeoutException TOEx)
    {
        throw new COMException(TOEx.GetType().FullName + "  " + this.Message);
    }
    catch (Exception ex)
    {
        throw new COMException(ex.GetType().FullName + "  " + ex.Message);
    }
}
#endregion

[ComVisible(true)]
public void AsignaEmpresa(object pDataIN)
{
    try
    {
        // Selects the company on the server session. The contract is session-bound, so this
        // applies only to the current channel and is not carried over to a channel rebuilt by
        // InicializaServer.
        object[] arrDatos = (object[])pDataIN;
        com.AsignaEmpresa(arrDatos);

    }
    catch (FaultException df)
    {
        throw new COMException(df.Message);
    }
    catch (CommunicationException cm)
    {
        throw new COMException(cm.GetType().FullName + "  " + this.Message);
    }
    catch (TimeoutException TOEx)
    {
        throw new COMException(TOEx.GetType().FullName + "  " + this.Message);
    }
    catch (Exception ex)
    {
        throw new COMException(ex.GetType().FullName + "  " + ex.Message);
    }
}

/// <summary>
/// Ejecutar consultas SQL
/// </summary>
/// <param name="pDataIN">Arreglo para mandar como estaCompuesto</param>
/// <param name="pDataOUT">Arreglo para salida del estado de la operacion y datos desde en el web service</param>
/// <param name="pStError">String para pasa lo errores desde el web service</param>
/// <returns>Si la consulta reporta Exito retorna 1</returns>
[ComVisible(true)]
public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
{
    try
    {
        // pStError is filled only on success. When an exception is thrown, the caller gets no out
        // values.
        object[] arrDatos = (object[])pDataIN;

        object[] arrOut;
        int resultado = com.EjecutarSQL( arrDatos, out arrOut, out pStError);
        pDataOUT = arrOut;
        return resultado;
    }
    catch (FaultException df)
    {
        throw new COMException(df.Message);
    }
    catch (CommunicationException cm)
    {
        throw new COMException(cm.GetType().FullName + "  " + this.Message);
    }
    catch (TimeoutException TOEx)
    {
        throw new COMException(TOEx.GetType().FullName + "  " + this.Message);
    }
    catch (Exception ex)
    {
        throw new COMException(ex.GetType().FullName + "  " + ex.Message);
    }
}
#endregion

/// <summary>
/// Needs Set_Appserver and ProgramLogin to have run before, because it replays their stored
/// arguments. Set_Appserver aborts the old channel before the new one replaces com.
/// </summary>
private void InicializaServer()
{
    this.Set_Appserver(this.g_servidor, this.g_puerto);

    // A refused login (0) throws, with g_Txterror as the COMException message.
    if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 0)
        throw new COMException(g_Txterror);
}


/// <summary>
/// Stores the arguments first so that a reconnect can repeat this call with the same values.
/// </summary>
public void Set_Appserver(string valueA, string valueB)
{
    this.g_servidor = valueA;
    this.g_puerto = valueB;
    if (this.com != null)
        ((IClientChannel)this.com).Abort();
    this.com = new ServiceWrapper<ServiceReference.IKFdRconcWCF>(valueA, valueB).Channel;

}


/// <summary>
/// Not attached to any channel event in this class.
/// </summary>
private void OnChannelFaulted(object sender, EventArgs e)
{
}

/// <summary>
/// A faulted channel must be aborted, because Close on a faulted channel throws. Other states close
/// normally.
/// </summary>
public void Dispose()
{
    if (this.com != null)
    {
        if (((IClientChannel)this.com).State == CommunicationState.Faulted)
            ((IClientChannel)this.com).Abort();
        else
            ((IClientChannel)this.com).Close();
    }
}
}
}
