using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using Mono.Cecil;

namespace Garbenix.Tests
{
    /// <summary>
    /// The test host runs without the WPF runtime, and the JIT cannot compile a method of the program that also holds a
    /// MessageBox or Window call, even on a branch that never shows it. WPF's assemblies (copied to wpf/ by the test
    /// project) are built for Windows only (ReadyToRun): they are loaded as plain IL, so such methods compile. No WPF
    /// code runs in the tests.
    /// </summary>
    internal static class WpfAssemblies
    {
        [ModuleInitializer]
        internal static void Init()
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "wpf");
            DefaultAssemblyResolver resolver = new DefaultAssemblyResolver();
            resolver.AddSearchDirectory(dir);
            resolver.AddSearchDirectory(Path.GetDirectoryName(typeof(object).Assembly.Location));
            AssemblyLoadContext.Default.Resolving += (context, name) =>
            {
                string path = Path.Combine(dir, name.Name + ".dll");
                if (File.Exists(path) == false)
                    return null;
                using (AssemblyDefinition assembly = AssemblyDefinition.ReadAssembly(path, new ReaderParameters { AssemblyResolver = resolver }))
                using (MemoryStream image = new MemoryStream())
                {
                    assembly.MainModule.Architecture = TargetArchitecture.I386;
                    assembly.MainModule.Attributes = ModuleAttributes.ILOnly;
                    assembly.Write(image);
                    image.Position = 0;
                    return context.LoadFromStream(image);
                }
            };
        }
    }
}
