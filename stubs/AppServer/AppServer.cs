// Stand-in for the application server that implements IKFdRconcWCF, which can't be had here.
// It hosts the contract over net.tcp with no security, one instance per session, and answers from
// its inputs: a login against the user and password it was started with, and a per-session store
// of MIDAS data packets by provider name. Usage: AppServer.exe PORT USER PASSWORD
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using KFdRconcBD.ServiceReference;

namespace AppServer
{
    /// <summary>
    /// Servidor de aplicaciones de prueba: una instancia por sesión, con su empresa y sus paquetes.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class ServidorAplicacion : IKFdRconcWCF
    {
        private static string g_usuario;
        private static string g_clave;

        private readonly Dictionary<string, byte[]> paquetes = new Dictionary<string, byte[]>();
        private object empresa;

        /// <summary>
        /// Abre el servicio en net.tcp://localhost:puerto/ y acepta solo ese usuario y esa clave.
        /// </summary>
        public static ServiceHost Abrir(int puerto, string usuario, string clave)
        {
            g_usuario = usuario;
            g_clave = clave;
            ServiceHost host = new ServiceHost(typeof(ServidorAplicacion));
            host.AddServiceEndpoint(typeof(IKFdRconcWCF), new NetTcpBinding(SecurityMode.None), "net.tcp://localhost:" + puerto + "/");
            host.Open();
            return host;
        }

        static void Main(string[] args)
        {
            ServiceHost host = Abrir(int.Parse(args[0]), args[1], args[2]);
            Console.WriteLine("Escuchando en " + host.Description.Endpoints[0].Address);
            Thread.Sleep(Timeout.Infinite);
        }

        private static bool EnBlanco(object valor)
        {
            return string.IsNullOrWhiteSpace(Convert.ToString(valor));
        }

        private byte[] Paquete(string ProviderName)
        {
            byte[] paquete;
            return paquetes.TryGetValue(ProviderName, out paquete) ? paquete : null;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            paquetes[ProviderName] = (byte[])Delta;
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            byte[] paquete = Paquete(ProviderName);
            RecsOut = paquete == null ? 0 : 1;
            return paquete ?? new byte[0];
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            return Data.Length;
        }

        public object AS_GetProviderNames()
        {
            return string.Join(",", paquetes.Keys);
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            return Paquete(ProviderName);
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            return Paquete(ProviderName);
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            if (!paquetes.Remove(ProviderName))
            {
                throw new FaultException("Proveedor desconocido: " + ProviderName);
            }
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            if (Equals(pDataIN[1], g_usuario) && Equals(pDataIN[2], g_clave))
            {
                pDataOUT = new object[] { pDataIN[1], pDataIN[3] };
                pStError = "";
                return 1;
            }
            pDataOUT = new object[0];
            pStError = "Usuario o clave incorrectos";
            return 0;
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            if (pDataIN.Length < 2 || EnBlanco(pDataIN[1]))
            {
                pDataOUT = new object[0];
                return 0;
            }
            pDataOUT = new object[] { pDataIN[0], pDataIN[1], empresa };
            return 1;
        }

        public DateTime BuscarFechaServidor()
        {
            return DateTime.Now;
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            if (EnBlanco(pStCodProg))
            {
                throw new FaultException("Código de programa en blanco");
            }
            Console.WriteLine("ActualizarSalidas: " + pStCodProg);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            pDataOUT = new object[] { pArrPrograma[0] + ".exe", pStParams };
        }

        public int GenerarRMT(object[] pDataIN)
        {
            return pDataIN.Skip(1).Take(3).Count(valor => !EnBlanco(valor)) == 3 ? 1 : 0;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            empresa = pDataIN[0];
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            if (EnBlanco(pDataIN[0]))
            {
                pDataOUT = new object[0];
                pStError = "Sentencia en blanco";
                return 0;
            }
            pDataOUT = new object[] { pDataIN[0] };
            pStError = "";
            return 1;
        }
    }
}
