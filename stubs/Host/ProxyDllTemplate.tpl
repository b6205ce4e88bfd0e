// Stand-in for the host CAD program's proxy template: the subassembly fills in its placeholders
// and compiles it into the proxy DLL; each member prints what it was given.
namespace Autodesk.SubassemblyComposer.CivilRuntime
{
    using System;

    public class %SubassemblyClassName_Proxy%
    {
        public void Draw()
        {
            Print("Draw");
        }

        public void GetLogicalNames()
        {
            Print("GetLogicalNames");
        }

        public void GetInputParameters()
        {
            Print("GetInputParameters");
        }

        public void GetOutputParameters()
        {
            Print("GetOutputParameters");
        }

        private static void Print(String member)
        {
            Console.WriteLine(member + " %SubassemblyClassName_Proxy% %XamlFileName_Proxy%.xaml %Version_Proxy%");
        }
    }
}
