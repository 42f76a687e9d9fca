// Stand-in for the global assembly cache's installer, System.EnterpriseServices.Internal.Publish
// (Mono's throws NotImplementedException): the "cache" is a gac folder beside the program that
// holds a copy of each installed assembly.
using System;
using System.IO;

namespace System.EnterpriseServices.Internal
{
    public class Publish
    {
        static string CachePath(string assemblyPath)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gac", Path.GetFileName(assemblyPath));
        }

        public void GacInstall(string assemblyPath)
        {
            string cached = CachePath(assemblyPath);
            Directory.CreateDirectory(Path.GetDirectoryName(cached));
            File.Copy(assemblyPath, cached, true);
            Console.WriteLine("GAC: installed " + cached);
        }

        public void GacRemove(string assemblyPath)
        {
            string cached = CachePath(assemblyPath);
            File.Delete(cached);
            Console.WriteLine("GAC: removed " + cached);
        }
    }
}
