/*
 * Entry point that hands the process to the Windows service runtime, running one MyNewService
 * instance.
 */
using System.ServiceProcess;

namespace SolmeRio
{
    static class Program
    {
        static void Main()
        {
            ServiceBase.Run(new MyNewService());
        }
    }
}
