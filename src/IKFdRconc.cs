using System;
using System.Linq;
using System.ServiceModel;
using System.Runtime.InteropServices;


namespace KFdRconcBD
{
    /// <summary>
    /// Early-bound COM interface. Its GUID and member order define the binary layout seen by
    /// compiled clients, so changes need re-registration.
    /// </summary>
    [Guid("DF5BBEC0-0C6E-4C1D-A30A-801C5B08241A")]
    [ComVisible(true)]
    public interface IKFdRconc
    {
        /// <summary>
        /// Must be called first. It creates the service channel that every other member uses, and
        /// it keeps its arguments for automatic reconnection.
        /// </summary>
        void Set_Appserver(string valueA, string valueB);

        #region Metodos de ejecución

        /// <summary>
        ///     Funcion para realizar login
        /// </summary>
        /// <param name="pDataIN">string[4] programa, codUsuario, clave, nomusuario</param>
        /// <param name="pDataOUT"></param>
        /// <param name="pStError">Retorna el error de la seguridad</param>
        /// <returns>1 si es valido, 0 si no </returns>
        [ComVisible(true)]
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);

        /// <summary>
        ///     Ejecutar funciones del validador
        /// </summary>
        /// <param name="pDataIN">3 valores [0]=forma,[1]= nombre de la funcion per se, [2]->. usuario|clave|programake|programaliga|ubicaciCarte|ubicacionHelp|empresake|empresaid|sucursalid|PCName</param>
        /// <param name="pDataOUT"></param>
        /// <returns>1 si se ejecuto correctamente</returns>
        [ComVisible(true)]
        int Generic(object pDataIN, out object pDataOUT);

        /// <summary>
        ///     Busca la fecha del servidor
        /// </summary>
        /// <returns>Retorn un arreglo de objetos con un objeto de Fecha con la fecha o retorna null si
        /// la consulta falla</returns>
        [ComVisible(true)]
        DateTime BuscarFechaServidor();

        /// <summary>
        ///     Actualiza la vista cuando se crea un nuevo maestro externo
        /// </summary>
        [ComVisible(true)]
        void ActualizarSalidas(string pStCodProg);

        /// <summary>
        ///     Busca el path y extn del programa en un arreglo
        /// </summary>
        /// <param name="pArrPrograma">datos del programa</param>
        /// <param name="pStParams">los parametros a pasar al programa</param>
        /// <param name="pStTipUsua">Tipo de usuario</param>
        /// <param name="pStCodUsua">codigo del usuario</param>
        /// <param name="pDataOUT">Retorna el arreglo</param>
        [ComVisible(true)]
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);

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
        int GenerarRMT(object pDataIN);

        /// <summary>
        /// Sets the working company on the server session. The array contents are passed through
        /// unchanged.
        /// </summary>
        [ComVisible(true)]
        void AsignaEmpresa(object pDataIN);

        /// <summary>
        /// Ejecutar consultas SQL
        /// </summary>
        /// <param name="pDataIN">Arreglo para mandar como estaCompuesto</param>
        /// <param name="pDataOUT">Arreglo para salida del estado de la operacion y datos desde en el web service</param>
        /// <param name="pStError">String para pasa lo errores desde el web service</param>
        /// <returns>Si la consulta reporta Exito retorna 1</returns>
        [ComVisible(true)]
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);

        #endregion

    }
}
