using System.ServiceModel;

namespace KactusDiscovery
{
    public class ServiceWrapper<T>
    {
        #region Definiciones
        public T Channel { get; private set; }
        #endregion

        #region Funciones Generales
        // servidor: host y puerto (localhost:8523); servicio: nombre del servicio (KNmNeparWCF)
        public ServiceWrapper(string servidor, string servicio)
        {
            // Transport security must match the server's NetTcpBinding, or the connection fails.
            ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.Transport), new EndpointAddress("net.tcp://" + servidor + "/" + servicio));
            Channel = factory.CreateChannel();
        }
        #endregion
    }
}
