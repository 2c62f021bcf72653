namespace KFdRconcBD.ServiceReference {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://kactus", ConfigurationName="ServiceReference.IKFdRconcWCF", SessionMode=System.ServiceModel.SessionMode.Required)]
    public interface IKFdRconcWCF {
        #region IAppServer
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdRconcWCF/AS_ApplyUpdates", ReplyAction="http://kactus/IKFdRconcWCF/AS_ApplyUpdatesResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdRconcWCF/AS_GetRecords", ReplyAction="http://kactus/IKFdRconcWCF/AS_GetRecordsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdRconcWCF/AS_DataRequest", ReplyAction="http://kactus/IKFdRconcWCF/AS_DataRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_DataRequest(string ProviderName, object[] Data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdRconcWCF/AS_GetProviderNames", ReplyAction="http://kactus/IKFdRconcWCF/AS_GetProviderNamesResponse")]
        object AS_GetProviderNames();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdRconcWCF/AS_GetParams", ReplyAction="http://kactus/IKFdRconcWCF/AS_GetParamsResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_GetParams(string ProviderName, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdRconcWCF/AS_RowRequest", ReplyAction="http://kactus/IKFdRconcWCF/AS_RowRequestResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdRconcWCF/AS_Execute", ReplyAction="http://kactus/IKFdRconcWCF/AS_ExecuteResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);

        #endregion

        #region Login a GP
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdRconcWCF/ProgramLogin", ReplyAction="http://kactus/IKFdRconcWCF/ProgramLoginResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError);
        #endregion

        #region NAF

        /// <summary>
        ///     Busqueda del nit por empresa y sucursal
        /// </summary>
        /// <param name="pData">empresa y sucursal</param>
        /// <param name="pSalida">nitEmpresa</param>
        /// <returns>Si la consulta reporta Exito retorna 1</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdRconcWCF/Generic", ReplyAction="http://kactus/IKFdRconcWCF/GenericResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int Generic(object[] pDataIN, out object[] pDataOUT);

        #endregion 

        #region GP
        /// <summary>
        ///     Busca la fecha del servidor
        /// </summary>
        /// <returns>Retorn un arreglo de objetos con un objeto de Fecha con la fecha o retorna null si
        /// la consulta falla</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdRconcWCF/BuscarFechaServidor", ReplyAction="http://kactus/IKFdRconcWCF/BuscarFechaServidorResponse")]
        System.DateTime BuscarFechaServidor();

        /// <summary>
        ///     Actualiza la vista cuando se crea un nuevo maestro externo
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdRconcWCF/ActualizarSalidas", ReplyAction="http://kactus/IKFdRconcWCF/ActualizarSalidasResponse")]
        void ActualizarSalidas(string pStCodProg);

        /// <summary>
        ///     Busca el path y extn del programa en un arreglo
        /// </summary>
        /// <param name="pArrPrograma">datos del programa</param>
        /// <param name="pStParams">los parametros a pasar al programa</param>
        /// <param name="pStTipUsua">Tipo de usuario</param>
        /// <param name="pStCodUsua">codigo del usuario</param>
        /// <param name="pDataOUT">Retorna el arreglo</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdRconcWCF/BuscarPathProgramaArreglo", ReplyAction="http://kactus/IKFdRconcWCF/BuscarPathProgramaArregloResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT);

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
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdRconcWCF/GenerarRMT", ReplyAction="http://kactus/IKFdRconcWCF/GenerarRMTResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int GenerarRMT(object[] pDataIN);
        #endregion

        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdRconcWCF/AsignaEmpresa", ReplyAction="http://kactus/IKFdRconcWCF/AsignaEmpresaResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        void AsignaEmpresa(object[] pDataIN);

        /// <summary>
        /// Ejecutar consultas SQL
        /// </summary>
        /// <param name="pDataIN">Arreglo para mandar como estaCompuesto</param>
        /// <param name="pDataOUT">Arreglo para salida del estado de la operacion y datos desde en el web service</param>
        /// <param name="pStError">String para pasa lo errores desde el web service</param>
        /// <returns>Si la consulta reporta Exito retorna 1</returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://kactus/IKFdRconcWCF/EjecutarSQL", ReplyAction="http://kactus/IKFdRconcWCF/EjecutarSQLResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError);
    }
}
