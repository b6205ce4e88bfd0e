/*
 * Runs the host executable under mono in a fresh temporary directory holding copies of the built
 * host, subassembly DLL and proxy template, then checks the text it prints. xUnit builds a new
 * instance for each test, so each test gets its own directory, which Dispose deletes. The tests
 * cover four behaviours: a first Draw writes a proxy DLL named after the xaml id, queries print in
 * call order, the proxy is rebuilt only when the template is newer, and a template that fails to
 * compile raises an ApplicationException.
 */
namespace Tests
{
    using System;
    using Xunit;

    public class SubassemblyTests : IDisposable
    {
        /// <summary>
        /// Each member the host calls prints its name followed by this suffix on its own line.
        /// </summary>
        private const String Line = " Kabelkanalformstein_dreizuegig_V2021 892e49e2942043ea8195ef4d97790572.xaml 13.0.1361.0";

        private readonly String _directory = System.IO.Directory.CreateTempSubdirectory().FullName;

        private String Template => System.IO.Path.Combine(_directory, "ProxyDllTemplate.tpl");

        public SubassemblyTests()
        {
            // Climbs four levels from the test output folder to reach the host's net48 build
            // output.
            String built = System.IO.Path.Combine(AppContext.BaseDirectory, "../../../../stubs/Host/bin/Debug/net48");
            foreach (String name in new[] { "Host.exe", "Kabelkanalformstein_dreizuegig_V2021.dll", "ProxyDllTemplate.tpl" })
            {
                System.IO.File.Copy(System.IO.Path.Combine(built, name), System.IO.Path.Combine(_directory, name));
            }
        }

        public void Dispose()
        {
            System.IO.Directory.Delete(_directory, true);
        }

        private String Run(params String[] members)
        {
            var start = new System.Diagnostics.ProcessStartInfo("mono", "Host.exe " + String.Join(" ", members))
            {
                WorkingDirectory = _directory,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using var process = System.Diagnostics.Process.Start(start);
            // Standard error is appended so that exception text from a failed compile can be
            // matched too.
            String output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
            process.WaitForExit();
            return output;
        }

        [Fact]
        public void FirstLoadCompilesTheProxyAndForwardsDraw()
        {
            Assert.Equal("Draw" + Line + "\n", Run("Draw"));
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(_directory, "892e49e2942043ea8195ef4d97790572_Proxy.dll")));
        }

        [Fact]
        public void QueriesAreForwardedInOrder()
        {
            Assert.Equal("GetLogicalNames" + Line + "\nGetInputParameters" + Line + "\nGetOutputParameters" + Line + "\n",
                Run("GetLogicalNames", "GetInputParameters", "GetOutputParameters"));
        }

        [Fact]
        public void ProxyIsCompiledAgainOnlyWhenTheTemplateIsNewer()
        {
            Run("Draw");
            System.IO.File.WriteAllText(Template, System.IO.File.ReadAllText(Template).Replace(".xaml", ".changed"));
            // The template is dated an hour back, older than the proxy from the first run, so the
            // old proxy is kept and the output is unchanged.
            System.IO.File.SetLastWriteTime(Template, DateTime.Now.AddHours(-1));
            Assert.Equal("Draw" + Line + "\n", Run("Draw"));
            // Dating the template an hour ahead makes it newer than the proxy, so the edited
            // template is compiled.
            System.IO.File.SetLastWriteTime(Template, DateTime.Now.AddHours(1));
            Assert.Equal("Draw" + Line.Replace(".xaml", ".changed") + "\n", Run("Draw"));
            // With the template gone, the proxy already on disk is still loaded.
            System.IO.File.Delete(Template);
            Assert.Equal("Draw" + Line.Replace(".xaml", ".changed") + "\n", Run("Draw"));
        }

        [Fact]
        public void TemplateThatDoesNotCompileEndsTheLoad()
        {
            System.IO.File.WriteAllText(Template, "not C#");
            Assert.Contains("System.ApplicationException: Failed to compile assembly from source!", Run("Draw"));
        }
    }
}
