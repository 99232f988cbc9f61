using System.ServiceModel;

namespace KactusDiscovery
{
    public class ServiceWrapper<T>
    {
        #region Definiciones
        public T Channel { get; private set; }
        #endregion

        #region Funciones Generales
        // valueA: servidor y puerto (localhost:8523); valueB: nombre del servicio (KNmNeparWCF)
        public ServiceWrapper(string valueA, string valueB)
        {
            ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.Transport), new EndpointAddress("net.tcp://" + valueA + "/" + valueB));
            Channel = factory.CreateChannel();
        }
        #endregion
    }
}
