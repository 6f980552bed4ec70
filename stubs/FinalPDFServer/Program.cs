// Stands in for the final-PDF server, which can't be had here: publishes RemFinalPDFObject over .NET Remoting
// (tcp://127.0.0.1:PORT/remFinalPDF) and answers each request with the project and final ID it names.
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using IFinalPDF;

namespace FinalPDFServer
{
    public class FinalPDFObject : RemFinalPDFObject
    {
        public override FinalPDFResult SetFinalPDF(string ProjectNo, string FinalID)
        {
            Console.WriteLine("SetFinalPDF {0} {1}", ProjectNo, FinalID);
            return new FinalPDFResult { ProjectNo = ProjectNo, FinalID = FinalID, Status = FinalStatus.Normal };
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            var properties = new Hashtable { ["port"] = args.Length > 0 ? int.Parse(args[0]) : 9092, ["bindTo"] = "127.0.0.1" };
            ChannelServices.RegisterChannel(new TcpChannel(properties, null, null), false);
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(FinalPDFObject), "remFinalPDF", WellKnownObjectMode.SingleCall);
            Console.WriteLine("listening");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
