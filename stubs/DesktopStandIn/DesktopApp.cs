// Stand-in for the desktop application, which is not part of this repository. It hosts the service
// contract that the service calls (DataUpdated at net.tcp://localhost:8523/PipeReverse) and prints
// each call.
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Threading;

namespace DesktopStandIn
{
    [ServiceContract]
    public interface IServiceCommunication
    {
        [OperationContract]
        void DataUpdated(string value, bool conn);
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class DesktopApp : IServiceCommunication
    {
        public event Action<string, bool> Updated;

        public void DataUpdated(string value, bool conn)
        {
            Console.WriteLine("DataUpdated(" + value + ", " + conn + ")");
            if (Updated != null)
                Updated(value, conn);
        }

        public ServiceHost Open()
        {
            ServiceHost host = new ServiceHost(this);
            // The service opens a session for each project it loads and keeps it, so a long run
            // needs more sessions than the default ten.
            host.Description.Behaviors.Add(new ServiceThrottlingBehavior { MaxConcurrentSessions = 10000, MaxConcurrentCalls = 10000 });
            host.AddServiceEndpoint(typeof(IServiceCommunication), new NetTcpBinding(), "net.tcp://localhost:8523/PipeReverse");
            host.Open();
            return host;
        }

        static void Main()
        {
            using (new DesktopApp().Open())
            {
                Console.WriteLine("Listening at net.tcp://localhost:8523/PipeReverse");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
