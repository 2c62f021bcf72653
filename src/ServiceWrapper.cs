using System.ServiceModel;

namespace KactusDiscovery
{
    /// <summary>
    /// Crea el canal WCF de tipo T hacia el servidor de aplicaciones en net.tcp://servidor:puerto/,
    /// sin seguridad de transporte.
    /// </summary>
    public class ServiceWrapper<T>
    {
        public T Channel { get; private set; }

        /// <param name="servidor">Host del servidor de aplicaciones</param>
        /// <param name="puerto">Puerto del servidor de aplicaciones</param>
        public ServiceWrapper(string servidor, string puerto)
        {
            ChannelFactory<T> factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None), new EndpointAddress("net.tcp://" + servidor + ":" + puerto + "/"));
            this.Channel = factory.CreateChannel();
        }
    }
}
