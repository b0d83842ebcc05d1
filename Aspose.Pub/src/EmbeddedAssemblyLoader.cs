/*
 * Resolves assembly requests made by this assembly through AppDomain.ResourceResolve. It maps
 * request names to loader entries that are built once from a resource string. That string is split
 * on ':' into entries and each entry on '|': the first part names the assembly to load, and the
 * remaining parts are the request names that map to it. A thread-static flag stops nested requests
 * from recursing, and loading tries AssemblyLocator before Assembly.Load.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Threading;

internal static partial class EmbeddedAssemblyLoader
{
    private static readonly Assembly ThisAssembly = typeof(EmbeddedAssemblyLoader).Assembly;
    private static volatile Dictionary<string, AssemblyEntry> entries;
    [ThreadStatic]
    private static bool resolving;

    internal static void HookResourceResolve()
    {
        AppDomain.CurrentDomain.ResourceResolve += OnResourceResolve;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
    {
        // Requests coming from other assemblies are left to other handlers.
        if ((object)args.RequestingAssembly != (object)ThisAssembly) return null;
        // Loading can raise this event again on the same thread, and returning null there stops
        // the recursion.
        if (resolving) return null;
        return ResolveAssembly(args.Name);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static Assembly ResolveAssembly(string name)
    {
        Assembly result;
        resolving = true;
        try
        {
            EnsureEntries();
            AssemblyEntry loader;
            if (!entries.TryGetValue(name, out loader))
            {
                return null;
            }
            result = loader.Resolve();
        }
        finally
        {
            // Cleared in finally, so a load that throws does not leave this thread unable to
            // resolve later requests.
            resolving = false;
        }
        return result;
    }

    private static void EnsureEntries()
    {
        // Fast path with no lock; the volatile field makes a published dictionary visible to every
        // thread.
        if ((object)entries != null) return;

        Assembly registrationHolder = ThisAssembly;
        Monitor.Enter(registrationHolder);
        try
        {
            // Checked again under the lock, so only one thread builds the map.
            if ((object)entries == null)
            {
                var dictionary = new Dictionary<string, AssemblyEntry>(2, StringComparer.Ordinal);
                string[] entryTexts = ResourceStrings.LookupString(1770633816).Split(':');
                for (var i = 0; i < entryTexts.Length; i++)
                {
                    string[] names = entryTexts[i].Split('|');
                    var loader = new AssemblyEntry(names[0]);
                    for (var j = 1; j < names.Length; j++)
                    {
                        string key = names[j];
                        // Dictionary.Add throws if the same request name appears twice in the
                        // resource string.
                        dictionary.Add(key, loader);
                    }
                }
                // Assigned only once the map is complete, so readers never see a partly filled
                // map.
                entries = dictionary;
            }
        }
        finally
        {
            Monitor.Exit(registrationHolder);
        }
    }

    private sealed partial class AssemblyEntry
    {
        private readonly string assemblyName;
        private volatile Assembly assembly;

        internal AssemblyEntry(string name)
        {
            assemblyName = name;
        }

        private static Assembly LoadAssembly(string name)
        {
            Assembly assembly;
            assembly = AssemblyLocator.Find(name);
            if (assembly != null)
            {
                return assembly;
            }
            return Assembly.Load(name);
        }
    }
}
