/*
 * Each test starts the test application server on a port the operating system reports as free,
 * points a fresh KFdRconc at it with Set_Appserver, and checks what the KFdRconc methods return.
 * The expected values come from that server: it accepts only the user and password passed to
 * Abrir, and it keeps the company and the data packets for each session. Faults raised by the
 * server are expected to reach the caller as COMException carrying the fault text.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Text;
using AppServer;
using KFdRconcBD;
using Xunit;

namespace KFdRconcBD.Tests
{
    /// <summary>
    /// Cada prueba abre el servidor de prueba en un puerto libre y usa un KFdRconc conectado a él.
    /// </summary>
    public class KFdRconcTests : IDisposable
    {
        private readonly ServiceHost host;
        private readonly KFdRconc kfd = new KFdRconc();

        public KFdRconcTests()
        {
            // Port 0 makes the listener take any free loopback port; it is stopped right away so
            // that the host can bind the same port.
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            int puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            // These credentials are the only ones ProgramLogin accepts in the login test.
            host = ServidorAplicacion.Abrir(puerto, "usuario", "clave");
            kfd.Set_Appserver("localhost", puerto.ToString());
        }

        public void Dispose()
        {
            // The client channel is closed before the host it talks to.
            kfd.Dispose();
            host.Close();
        }

        [Fact]
        public void ProgramLogin_AceptaSoloElUsuarioYLaClaveDelServidor()
        {
            object salida;
            string error;
            // The server checks elements 1 and 2 as user and password and returns element 1 with
            // element 3, so the output is {"usuario", "Nombre"}.
            Assert.Equal(1, kfd.ProgramLogin(new object[] { "PRUEBA", "usuario", "clave", "Nombre" }, out salida, out error));
            Assert.Equal(new object[] { "usuario", "Nombre" }, (object[])salida);

            Assert.Equal(0, kfd.ProgramLogin(new object[] { "PRUEBA", "usuario", "otra", "Nombre" }, out salida, out error));
            Assert.Equal("Usuario o clave incorrectos", error);
        }

        [Fact]
        public void Generic_DevuelveLaEmpresaAsignada()
        {
            // The company is kept by the server session, so it must be assigned through this same
            // kfd before Generic. Generic echoes elements 0 and 1 and puts the stored "01" third,
            // ignoring the input's third element.
            kfd.AsignaEmpresa(new object[] { "01" });
            object salida;
            Assert.Equal(1, kfd.Generic(new object[] { "FORMA", "VALIDAR", "" }, out salida));
            Assert.Equal(new object[] { "FORMA", "VALIDAR", "01" }, (object[])salida);
        }

        [Fact]
        public void GenericYDataRequest_EnvianDBNullComoCadenaVacia()
        {
            object salida;
            // Blank or missing data gives 0 and an empty output array.
            Assert.Equal(0, kfd.Generic(DBNull.Value, out salida));
            Assert.Empty((object[])salida);
            // The server answers with the length of the data array, so 1 shows that the DBNull
            // arrived as a single element.
            Assert.Equal(1, kfd.AS_DataRequest("Clientes", DBNull.Value));
        }

        [Fact]
        public void BuscarFechaServidor_DevuelveLaFechaDelServidor()
        {
            Assert.InRange(kfd.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void ActualizarSalidas_AceptaUnCodigo()
        {
            kfd.ActualizarSalidas("PROG01");
        }

        [Fact]
        public void FallaDelServicio_LlegaComoCOMExceptionConSuTexto()
        {
            object parametros = null, owner = null;
            // The server raises these faults for an unknown provider and for a code that is blank
            // after trimming whitespace.
            Assert.Contains("Proveedor desconocido: Nadie", Assert.Throws<COMException>(() => kfd.AS_Execute("Nadie", "", ref parametros, ref owner)).Message);
            Assert.Contains("Código de programa en blanco", Assert.Throws<COMException>(() => kfd.ActualizarSalidas(" ")).Message);
        }

        [Fact]
        public void BuscarPathProgramaArreglo_DevuelveElEjecutableYSusParametros()
        {
            object salida;
            // The server returns the first array element with ".exe" appended, followed by the
            // parameters; the user type and code do not affect the result.
            kfd.BuscarPathProgramaArreglo(new object[] { "NOMINA" }, "-p 1", "A", "usuario", out salida);
            Assert.Equal(new object[] { "NOMINA.exe", "-p 1" }, (object[])salida);
        }

        [Fact]
        public void GenerarRMT_ExigeTodosLosDatos()
        {
            Assert.Equal(1, kfd.GenerarRMT(new object[] { "manual", "PAL", "01", "DOC" }));
            // Elements 1 to 3 must all be non-blank. Here the "" at index 2 leaves 2 of 3, giving
            // 0. Element 0 is never checked.
            Assert.Equal(0, kfd.GenerarRMT(new object[] { "manual", "PAL", "", "DOC" }));
        }

        [Fact]
        public void EjecutarSQL_DevuelveLaSentencia()
        {
            object salida;
            string error;
            Assert.Equal(1, kfd.EjecutarSQL(new object[] { "SELECT 1" }, out salida, out error));
            Assert.Equal(new object[] { "SELECT 1" }, (object[])salida);
            Assert.Equal("", error);
        }

        [Fact]
        public void PaqueteAplicado_SeLeeDeVuelta()
        {
            byte[] paquete = Encoding.UTF8.GetBytes("datos");
            object owner = null, parametros = DBNull.Value;
            int errores, registros;
            // The server stores the delta under its provider name and returns null, which is
            // expected to come back as DBNull.Value.
            Assert.Equal(DBNull.Value, kfd.AS_ApplyUpdates("Clientes", paquete, -1, out errores, ref owner));
            Assert.Equal(0, errores);

            Assert.Equal(paquete, kfd.AS_GetRecords("Clientes", -1, out registros, 0, null, ref parametros, ref owner));
            Assert.Equal(1, registros);
            // The provider names are the session's stored keys joined with commas, and this
            // session holds only "Clientes".
            Assert.Equal("Clientes", kfd.AS_GetProviderNames());
            Assert.Equal(paquete, kfd.AS_RowRequest("Clientes", null, 0, ref owner));
        }

        [Fact]
        public void Dispose_CierraElCanal()
        {
            kfd.Dispose();
            // Any call made after Dispose is expected to fail with a COMException.
            Assert.Throws<COMException>(() => kfd.BuscarFechaServidor());
        }
    }
}
