/*
 * Loads libraries embedded as resources in this assembly when the runtime can't find them. Attach
 * hooks ResolveAssembly onto the current AppDomain's AssemblyResolve event. Each request first
 * checks a cache of names already known to fail. Next it returns a matching assembly that is
 * already loaded. Otherwise it builds a lowercase key, with a culture prefix for satellites, looks
 * up the resource name in assemblyNames, inflates the resource if its name ends in .zip, and loads
 * it, with symbols if symbolNames has the key. Names that yield nothing are cached so later
 * requests return at once.
 */
namespace Costura
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    static class AssemblyLoader
    {
        /// <summary>
        /// Maps the lowercase key built in ReadFromEmbeddedResources to a manifest resource name; a
        /// request whose key is absent is treated as not embedded.
        /// </summary>
        static readonly Dictionary<string, string> assemblyNames;
        static readonly Dictionary<string, string> symbolNames;

        static readonly object nullCacheLock = new object();
        /// <summary>
        /// Full names of requests that failed before, guarded by nullCacheLock so resolve calls on
        /// different threads can use it at once.
        /// </summary>
        static readonly Dictionary<string, bool> nullCache = new Dictionary<string, bool>();

        [SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", MessageId = "System.String.Replace(System.String,System.String)")]
        static AssemblyLoader()
        {
            assemblyNames = new Dictionary<string, string>();
            symbolNames = new Dictionary<string, string>();
            // Keys must stay lowercase to match ToLowerInvariant below, so a request for
            // Lucene.Net becomes lucene.net and finds costura.lucene.net.dll.zip; Add throws on a
            // repeated key.
            assemblyNames.Add("lucene.net.contrib.analyzers", "costura.lucene.net.contrib.analyzers.dll.zip");
            assemblyNames.Add("lucene.net.contrib.core", "costura.lucene.net.contrib.core.dll.zip");
            assemblyNames.Add("lucene.net.contrib.fastvectorhighlighter", "costura.lucene.net.contrib.fastvectorhighlighter.dll.zip");
            assemblyNames.Add("lucene.net.contrib.highlighter", "costura.lucene.net.contrib.highlighter.dll.zip");
            assemblyNames.Add("lucene.net.contrib.snowball", "costura.lucene.net.contrib.snowball.dll.zip");
            assemblyNames.Add("lucene.net.contrib.spellchecker", "costura.lucene.net.contrib.spellchecker.dll.zip");
            assemblyNames.Add("lucene.net", "costura.lucene.net.dll.zip");
        }

        /// <summary>
        /// Turns a null culture into the same value as a neutral one, so the comparison in
        /// ReadExistingAssembly treats both as equal.
        /// </summary>
        static string CultureToString(CultureInfo culture)
        {
            if (culture == null)
            {
                return "";
            }
            return culture.Name;
        }

        /// <summary>
        /// Matches on simple name and culture only, ignoring case, version and public key, and
        /// returns the first loaded assembly that fits, or null.
        /// </summary>
        static Assembly ReadExistingAssembly(AssemblyName name)
        {
            var currentDomain = AppDomain.CurrentDomain;
            var assemblies = currentDomain.GetAssemblies();

            foreach (var assembly in assemblies)
            {
                var assemblyName = assembly.GetName();
                if (String.Equals(assemblyName.Name, name.Name, StringComparison.InvariantCultureIgnoreCase) 
                    && String.Equals(CultureToString(assemblyName.CultureInfo), CultureToString(name.CultureInfo), StringComparison.InvariantCultureIgnoreCase))
                {
                    return assembly;
                }
            }

            return null;
        }

        static void CopyTo(Stream source, Stream destination)
        {
            var buffer = new byte[81920];
            int read;

            // Copies in buffer-sized chunks until Read returns 0 at end of stream.
            while ((read = source.Read(buffer, 0, buffer.Length)) != 0)
            {
                destination.Write(buffer, 0, read);
            }
        }

        static Stream LoadStream(string fullname)
        {
            var executingAssembly = Assembly.GetExecutingAssembly();
            // A .zip resource is deflate-compressed: it is inflated fully into memory and rewound
            // to position 0 so ReadStream reads from the start, while the resource stream and
            // DeflateStream are disposed on return.
            if (fullname.EndsWith(".zip"))
            {
                using (var stream = executingAssembly.GetManifestResourceStream(fullname))
                {
                    using (var compressStream = new DeflateStream(stream, CompressionMode.Decompress))
                    {
                        var memStream = new MemoryStream();
                        CopyTo(compressStream, memStream);
                        memStream.Position = 0;
                        return memStream;
                    }
                }
            }

            return executingAssembly.GetManifestResourceStream(fullname);
        }

        static Stream LoadStream(Dictionary<string, string> resourceNames, string name)
        {
            string resourceName;
            // Null here tells ReadFromEmbeddedResources the name has no resource.
            if (resourceNames.TryGetValue(name, out resourceName))
            {
                return LoadStream(resourceName);
            }

            return null;
        }

        static byte[] ReadStream(Stream stream)
        {
            // Sizes the buffer from stream.Length and reads it in a single call, so it relies on a
            // stream that reports its length.
            var buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            return buffer;
        }

        static Assembly ReadFromEmbeddedResources(Dictionary<string, string> assemblyNames, Dictionary<string, string> symbolNames, AssemblyName requestedAssemblyName)
        {
            // A neutral request stays lucene.net; with culture de it becomes de.lucene.net,
            // matching how satellite keys are formed.
            var assemblyName = requestedAssemblyName.Name.ToLowerInvariant();
            if (requestedAssemblyName.CultureInfo != null && !string.IsNullOrEmpty(requestedAssemblyName.CultureInfo.Name))
            {
                assemblyName = string.Format("{0}.{1}", requestedAssemblyName.CultureInfo.Name, assemblyName);
            }

            byte[] assemblyData;
            using (var stream = LoadStream(assemblyNames, assemblyName))
            {
                if (stream == null)
                {
                    return null;
                }

                assemblyData = ReadStream(stream);
            }

            // Symbols are optional: without an entry the assembly loads from its bytes alone.
            using (var stream = LoadStream(symbolNames, assemblyName))
            {
                if (stream != null)
                {
                    var symbolsData = ReadStream(stream);
                    return Assembly.Load(assemblyData, symbolsData);
                }
            }

            return Assembly.Load(assemblyData);
        }

        public static Assembly ResolveAssembly(object sender, ResolveEventArgs e)
        {
            lock (nullCacheLock)
            {
                // A cached failure returns null at once, skipping the searches below.
                if (nullCache.ContainsKey(e.Name))
                {
                    return null;
                }
            }

            var requestedAssemblyName = new AssemblyName(e.Name);

            // Returning an assembly that is already loaded keeps the same library from being
            // loaded a second time into the domain.
            var assembly = ReadExistingAssembly(requestedAssemblyName);
            if (assembly != null)
            {
                return assembly;
            }

            assembly = ReadFromEmbeddedResources(assemblyNames, symbolNames, requestedAssemblyName);
            if (assembly == null)
            {
                lock (nullCacheLock)
                {
                    // The name is cached before the retargetable fallback, so later requests for
                    // it return null without trying Assembly.Load again.
                    nullCache[e.Name] = true;
                }
                if (requestedAssemblyName.Flags == AssemblyNameFlags.Retargetable)
                {
                    // This is needed to load retargetable assemblies
                    // See http://blogs.msdn.com/b/suzcook/archive/2003/08/15/retargetable-assemblies-and-assemblyname-reference-equality.aspx
                    assembly = Assembly.Load(requestedAssemblyName);
                }
            }
            return assembly;
        }

        public static void Attach()
        {
            // Must run before any listed library is first needed; each call adds the handler once
            // more.
            AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;
        }
    }
}

/// <summary>
/// Holds two version string constants and no behavior.
/// </summary>
class ProcessedByFody
{
	internal const string FodyVersion = "2.0.6";
	internal const string Costura = "1.4.1.0";
}
