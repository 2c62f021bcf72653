/*
 * Main runs a KFdRconc client through a fixed sequence: it points it at the server, logs in and
 * stops if ProgramLogin returns 0, then prints the server date, sets the company, calls Generic,
 * writes a UTF-8 byte package with AS_ApplyUpdates, reads records back and disposes.
 */
using System;
using System.Text;
using KFdRconcBD;

namespace Example
{
    /// <summary>
    /// Ejemplo: Example HOST PORT USER PASSWORD. Inicia sesión, pide la fecha del servidor, asigna la
    /// empresa, llama a Generic y guarda y lee un paquete MIDAS.
    /// </summary>
    class Example
    {
        static void Main(string[] args)
        {
            KFdRconc kfd = new KFdRconc();
            // At least four arguments are needed; fewer throws IndexOutOfRangeException here or at
            // args[2].
            kfd.Set_Appserver(args[0], args[1]);

            object salida;
            string error;
            int login = kfd.ProgramLogin(new object[] { "EJEMPLO", args[2], args[3], args[2] }, out salida, out error);
            Console.WriteLine("ProgramLogin: " + login + " " + error);
            if (login == 0)
            {
                return;
            }

            Console.WriteLine("BuscarFechaServidor: " + kfd.BuscarFechaServidor());

            kfd.AsignaEmpresa(new object[] { "01" });
            int generic = kfd.Generic(new object[] { "FORMA", "VALIDAR", "" }, out salida);
            // The cast assumes Generic sets salida to an object array.
            Console.WriteLine("Generic: " + generic + " " + string.Join(", ", (object[])salida));

            object owner = null, parametros = DBNull.Value;
            int errores, registros;
            kfd.AS_ApplyUpdates("Ejemplo", Encoding.UTF8.GetBytes("Hola desde el ejemplo"), -1, out errores, ref owner);
            // The cast assumes the returned package is a byte array.
            byte[] paquete = (byte[])kfd.AS_GetRecords("Ejemplo", -1, out registros, 0, null, ref parametros, ref owner);
            Console.WriteLine("AS_GetRecords: " + Encoding.UTF8.GetString(paquete));

            kfd.Dispose();
        }
    }
}
