// Stand-in for the Kactus application server, which can't be had here: it hosts contract
// IKNmNeparWCF on net.tcp so that KNmNepar can run. Usage: mono KNmNeparServer.exe [port]
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;
using KNmNeparBD.ServiceReference;

namespace KNmNeparServer
{
    public static class Program
    {
        #region Funciones Generales
        public static ServiceHost Abrir(int puerto)
        {
            ServiceHost host = new ServiceHost(typeof(ServicioKNmNepar));
            host.AddServiceEndpoint(typeof(IKNmNeparWCF), new NetTcpBinding(SecurityMode.Transport), "net.tcp://localhost:" + puerto + "/KNmNeparWCF");
            host.Description.Behaviors.Find<ServiceDebugBehavior>().IncludeExceptionDetailInFaults = true;
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            int puerto = args.Length > 0 ? int.Parse(args[0]) : 8523;
            Abrir(puerto);
            Console.WriteLine("KNmNeparServer escuchando en net.tcp://localhost:" + puerto + "/KNmNeparWCF");
            Thread.Sleep(Timeout.Infinite);
        }
        #endregion
    }
}
