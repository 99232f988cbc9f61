// Plays the Kactus Delphi client's part: creates KNmNepar and calls it as that client would.
// Usage: mono Cliente.exe HOST:PORT SERVICE USER PASSWORD STATEMENT
using System;
using KNmNeparBD;

namespace Cliente
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Disposing the KNmNepar at the end of this block matters, because the tests expect
            // every call after Dispose to throw COMException.
            using (KNmNepar nepar = new KNmNepar())
            {
                nepar.Set_Appserver(args[0], args[1]);
                Console.WriteLine("Set_Appserver: " + args[0] + " " + args[1]);

                object datos;
                string error;
                int codigo = nepar.ProgramLogin(new object[] { args[2], args[3] }, out datos, out error);
                Console.WriteLine("ProgramLogin: codigo " + codigo + ", datos " + Texto(datos) + ", error \"" + error + "\"");

                Console.WriteLine("BuscarFechaServidor: " + nepar.BuscarFechaServidor());

                codigo = nepar.EjecutarSQL(new object[] { args[4] }, out datos, out error);
                Console.WriteLine("EjecutarSQL: codigo " + codigo + ", datos " + Texto(datos) + ", error \"" + error + "\"");
            }
        }

        /// <summary>
        /// An array prints as its elements in braces, so { "ana" } gives "{ana}"; any other value
        /// goes through Convert.ToString, which turns null into "".
        /// </summary>
        private static string Texto(object datos)
        {
            return datos is object[] ? "{" + string.Join(", ", (object[])datos) + "}" : Convert.ToString(datos);
        }
    }
}
