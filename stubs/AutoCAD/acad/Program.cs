// AutoCAD stand-in: the host program. It starts the host of acmgd (AcadStandIn.Host) on the console.
namespace AcadStandIn
{
    static class Program
    {
        [System.STAThread]
        static int Main(string[] args) => Host.Main(args);
    }
}
