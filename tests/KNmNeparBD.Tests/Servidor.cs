using System;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using KNmNeparBD;

namespace KNmNeparBD.Tests
{
    // Hosts the stand-in server on a free loopback port, in the test process.
    public class Servidor : IDisposable
    {
        public int Puerto { get; }
        private ServiceHost host;

        public Servidor()
        {
            // Port 0 makes the OS pick a free port; the listener is stopped so the service host
            // can bind it.
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            Puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            host = KNmNeparServer.Program.Abrir(Puerto);
        }

        public void Reiniciar()
        {
            // Abort drops open connections at once, and reopening on the same port keeps the
            // clients' address valid.
            host.Abort();
            host = KNmNeparServer.Program.Abrir(Puerto);
        }

        // As the Delphi client does: create the class and connect.
        public KNmNepar Nuevo()
        {
            KNmNepar nepar = new KNmNepar();
            nepar.Set_Appserver("localhost:" + Puerto, "KNmNeparWCF");
            return nepar;
        }

        // Connects and logs in as "ana" with the given password.
        public KNmNepar Conectar(string clave)
        {
            KNmNepar nepar = Nuevo();
            object datos;
            string error;
            nepar.ProgramLogin(new object[] { "ana", clave }, out datos, out error);
            return nepar;
        }

        public void Dispose()
        {
            host.Abort();
        }
    }
}
