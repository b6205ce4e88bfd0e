// Stand-in for the host CAD program, which is not rebuilt: it loads the subassembly class
// as the host does and calls, in order, each member named on its command line.
namespace Host
{
    using System;

    internal static class Program
    {
        private static void Main(String[] args)
        {
            Type type = Type.GetType("Subassembly.Kabelkanalformstein_dreizuegig_V2021, Kabelkanalformstein_dreizuegig_V2021", true);
            Object subassembly = Activator.CreateInstance(type, true);
            foreach (String member in args)
            {
                type.GetMethod(member).Invoke(subassembly, null);
            }
        }
    }
}
