using System;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;

namespace KCOM_API.Host
{
    /// <summary>
    /// Hosts ServiceDeepView outside IIS. Mono's WCF loops while describing a contract placed on a class that
    /// implements interfaces (WebService brings three), so the description is built from the service type alone.
    /// </summary>
    public class ServiceDeepViewHost : ServiceHost
    {
        private readonly Type serviceType;

        public ServiceDeepViewHost(Type serviceType, params Uri[] baseAddresses)
        {
            this.serviceType = serviceType;
            InitializeDescription(serviceType, new UriSchemeKeyedCollection(baseAddresses));
        }

        protected override ServiceDescription CreateDescription(out IDictionary<string, ContractDescription> implementedContracts)
        {
            var contract = ContractDescription.GetContract(serviceType);
            var service = ServiceDescription.GetService(serviceType);
            if (service.Behaviors.Find<ServiceBehaviorAttribute>() == null)
                service.Behaviors.Add(new ServiceBehaviorAttribute());
            implementedContracts = new Dictionary<string, ContractDescription> { { contract.ConfigurationName, contract } };
            return service;
        }
    }

    public static class Program
    {
        /// <summary>
        /// Opens ServiceDeepView at baseAddress/ServiceDeepView.svc over BasicHttpBinding.
        /// </summary>
        public static ServiceHost Start(Uri baseAddress)
        {
            var host = new ServiceDeepViewHost(typeof(ServiceDeepView), baseAddress);
            host.AddServiceEndpoint(typeof(ServiceDeepView), new BasicHttpBinding(BasicHttpSecurityMode.None), "ServiceDeepView.svc");
            host.Open();
            // Mono's Open leaves an ambient transaction on the calling thread: clear it, or the caller's later
            // database work enlists in it and is never committed.
            System.Transactions.Transaction.Current = null;
            return host;
        }

        public static void Main()
        {
            var host = Start(new Uri(ConfigurationManager.AppSettings["BaseAddress"]));
            Console.WriteLine("ServiceDeepView: {0}", host.Description.Endpoints[0].Address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
