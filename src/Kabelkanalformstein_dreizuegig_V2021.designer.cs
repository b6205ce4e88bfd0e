namespace Subassembly
{
    using System;

    internal class Kabelkanalformstein_dreizuegig_V2021
    {
        private static System.Object _subassemblyProxy;

        private static System.Reflection.MethodInfo _DrawMethod;

        private static System.Reflection.MethodInfo _GetLogicalNamesMethod;

        private static System.Reflection.MethodInfo _GetInputParametersMethod;

        private static System.Reflection.MethodInfo _GetOutputParametersMethod;

        static Kabelkanalformstein_dreizuegig_V2021()
        {
            _subassemblyProxy = null;
            _DrawMethod = null;
            _GetLogicalNamesMethod = null;
            _GetInputParametersMethod = null;
            _GetOutputParametersMethod = null;

            String directory = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            String dllFile = System.IO.Path.Combine(directory, "892e49e2942043ea8195ef4d97790572_Proxy.dll");

            String executableDirectory = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            String szTemplate = System.IO.Path.Combine(executableDirectory, "ProxyDllTemplate.tpl");

            Boolean bRecompile = false;

            if (!System.IO.File.Exists(dllFile))
            {
                bRecompile = true;
            }
            else if (System.IO.File.Exists(szTemplate))
            {
                System.DateTime dt1 = System.IO.File.GetLastWriteTime(dllFile);
                System.DateTime dt2 = System.IO.File.GetLastWriteTime(szTemplate);
                if (dt1 < dt2)
                    bRecompile = true;
            }

            if (bRecompile)
            {
                String sourceCodes = System.IO.File.ReadAllText(szTemplate);
                sourceCodes = sourceCodes.Replace("%SubassemblyClassName_Proxy%", "Kabelkanalformstein_dreizuegig_V2021");
                sourceCodes = sourceCodes.Replace("%XamlFileName_Proxy%", "892e49e2942043ea8195ef4d97790572");
                sourceCodes = sourceCodes.Replace("%Version_Proxy%", "13.0.1361.0");

                String[] referencedAssemblies = new String[] { "System.Windows.Forms.dll", "Microsoft.CSharp.dll", "System.dll" };

                if (System.IO.File.Exists(dllFile)) 
                    System.IO.File.Delete(dllFile);

                CompileCodes(sourceCodes, referencedAssemblies, dllFile);
            }

            InitializeMethods(dllFile);
        }

        private static void InitializeMethods(String dllFile)
        {
            try
            {
                System.Reflection.Assembly aRuntimeAssembly = System.Reflection.Assembly.LoadFrom(dllFile);
                Type type = aRuntimeAssembly.GetType("Autodesk.SubassemblyComposer.CivilRuntime.Kabelkanalformstein_dreizuegig_V2021", true);
                _DrawMethod = type.GetMethod("Draw");
                _GetLogicalNamesMethod = type.GetMethod("GetLogicalNames");
                _GetInputParametersMethod = type.GetMethod("GetInputParameters");
                _GetOutputParametersMethod = type.GetMethod("GetOutputParameters");

                _subassemblyProxy = Activator.CreateInstance(type);
            }
            catch (Exception e) { throw new ApplicationException("Failed to load the proxy!", e); }
        }

        private static void CompileCodes(String sourceCodes, String[] assembliesReferenced, String outputDLLPath)
        {
            System.CodeDom.Compiler.CompilerParameters cp = new System.CodeDom.Compiler.CompilerParameters(assembliesReferenced, outputDLLPath, true);
            cp.GenerateExecutable = false;

            Microsoft.CSharp.CSharpCodeProvider provider = new Microsoft.CSharp.CSharpCodeProvider();
            try
            {
                System.CodeDom.Compiler.CompilerResults cr = provider.CompileAssemblyFromSource(cp, new String[] { sourceCodes });

                if (cr.Errors.HasErrors)
                {
                    throw new ApplicationException("Failed to compile assembly from source!" + cr.Errors.ToString());
                }
            }
            finally
            {
                if (provider != null)
                    provider.Dispose();
            }
        }

        public void Draw()
        {
            _DrawMethod.Invoke(_subassemblyProxy, null);
        }

        public void GetLogicalNames()
        {
            _GetLogicalNamesMethod.Invoke(_subassemblyProxy, null);
        }

        public void GetOutputParameters()
        {
            _GetOutputParametersMethod.Invoke(_subassemblyProxy, null);
        }

        public void GetInputParameters()
        {
            _GetInputParametersMethod.Invoke(_subassemblyProxy, null);
        }
    }
}
