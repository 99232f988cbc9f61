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
            TcpListener libre = new TcpListener(IPAddress.Loopback, 0);
            libre.Start();
            Puerto = ((IPEndPoint)libre.LocalEndpoint).Port;
            libre.Stop();
            host = KNmNeparServer.Program.Abrir(Puerto);
        }

        public void Reiniciar()
        {
            host.Abort();
            host = KNmNeparServer.Program.Abrir(Puerto);
        }

        // As the Delphi client does: create the class, connect, log in.
        public KNmNepar Conectar(string usuario, string clave, out int codigo, out object datos, out string error)
        {
            KNmNepar nepar = new KNmNepar();
            nepar.Set_Appserver("localhost:" + Puerto, "KNmNeparWCF");
            codigo = nepar.ProgramLogin(new object[] { usuario, clave }, out datos, out error);
            return nepar;
        }

        public void Dispose()
        {
            host.Abort();
        }
    }
}
