/*
 * Turns metadata tokens into runtime type and field handles, resolved against this assembly's
 * first module. The static constructor caches that module's handle once, and both lookup methods
 * read the shared field, so callers need no setup step. Bootstrap has only empty non-inlined
 * constructors and an empty Touch method.
 */
using System;
using System.Runtime.CompilerServices;

namespace Startup
{
    internal class Bootstrap
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Bootstrap()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Bootstrap()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Touch()
        {
        }
        private static bool initialized;
    }
}
namespace Metadata.Handles
{
    internal class HandleResolver
    {
        static HandleResolver()
        {
            // Index 0 is the first module returned; every later token lookup resolves against this
            // single cached handle.
            moduleHandle = typeof(HandleResolver).Assembly.GetModules()[0].ModuleHandle;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HandleResolver()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle GetTypeHandle(Int32 token)
        {
            // The token must belong to the cached module, or resolution fails.
            return moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeFieldHandle GetFieldHandle(Int32 token)
        {
            return moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
        }
        internal static ModuleHandle moduleHandle;
    }
}
