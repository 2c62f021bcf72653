using System.ServiceModel;

namespace KactusDiscovery
{
    /// <summary>
    /// Crea el canal WCF de tipo T hacia el servidor de aplicaciones en net.tcp://valueA:valueB/,
    /// sin seguridad de transporte.
    /// </summary>
    public class ServiceWrapper<T>
    {
        public T Channel { get; private set; }

        /// <param name="valueA">Host del servidor de aplicaciones</param>
        /// <param name="valueB">Puerto del servidor de aplicaciones</param>
        public ServiceWrapper(string valueA, string valueB)
        {
            ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), new EndpointAddress("net.tcp://" + valueA + ":" + valueB + "/"));
            this.Channel = factory.CreateChannel();
        }
    }
}
