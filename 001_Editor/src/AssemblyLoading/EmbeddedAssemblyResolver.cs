/*
 * Loads assemblies the runtime cannot find from manifest resources and caches them by short name.
 * Initialize creates one instance, and its constructor hooks the handler to the current
 * AppDomain's AssemblyResolve event. For each request not yet cached, the handler builds a
 * resource name from a prefix plus the Base64 MD5 hash of the name's UTF-16 bytes. It then reads
 * that resource whole, loads it and caches it. It returns the cached assembly or null, and
 * swallows every exception.
 */
using System;
using System.Collections;
using System.Security.Permissions;
namespace AssemblyLoading
{
    internal class EmbeddedAssemblyResolver
    {
        /// <summary>
        /// Short name to Assembly cache, created on the first resolve call.
        /// </summary>
        private Hashtable loadedAssemblies;
        /// <summary>
        /// Set by Initialize so that repeated Initialize calls add no second handler.
        /// </summary>
        private static bool initialized;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EmbeddedAssemblyResolver()
        {
            AppDomain domain = AppDomain.CurrentDomain;
            // The event delegate holds this instance, so its cache lives as long as the
            // subscription.
            domain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
            if (!initialized)
            {
                initialized = true;
                new EmbeddedAssemblyResolver();
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private System.Reflection.Assembly OnAssemblyResolve(object sender , ResolveEventArgs args)
        {
            if(loadedAssemblies == null)
            {
                loadedAssemblies = new Hashtable();
            }
            System.Security.Cryptography.MD5 md5;
            byte[] nameBytes;
            string resourceName;
            System.IO.Stream stream;
            System.IO.BinaryReader reader;
            byte[] data;
            System.Reflection.Assembly assembly;
            // Only a cache miss reaches the resource lookup; a hit goes straight to the return
            // below.
            if(loadedAssemblies[GetShortName(args.Name.Trim())] == null)
            {
                try
                {
                    // This is a process-wide static RSA setting, set again on each cache miss.
                    System.Security.Cryptography.RSACryptoServiceProvider.UseMachineKeyStore = true;
                    md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
                    nameBytes = System.Text.Encoding.Unicode.GetBytes(GetShortName(args.Name.Trim()));
                    resourceName = Obfuscator.Hidden.Text(156386) + Convert.ToBase64String(md5.ComputeHash(nameBytes));
                    // Resources are read from the assembly that declares the type behind this
                    // handle.
                    stream = Type.GetTypeFromHandle(Metadata.Handles.HandleResolver.GetTypeHandle(33555355)).Assembly.GetManifestResourceStream(resourceName);
                    if(stream != null)
                    {
                        try
                        {
                            reader = new System.IO.BinaryReader(stream);
                            reader.BaseStream.Position = (long)0;
                            // The buffer is sized from the stream length, so the stream must
                            // report its length.
                            data = new byte[stream.Length];
                            reader.Read(data , 0 , data.Length);
                            reader.Close();
                            assembly = System.Reflection.Assembly.Load(data);
                            
                            // The key comes from the loaded assembly's own name, so a later hit
                            // needs it to match the requested short name. A duplicate key makes
                            // Add throw, which the empty catch absorbs.
                            loadedAssemblies.Add(GetShortName(assembly.FullName.Trim()) , assembly);
                        } catch
                        {

                        }
                    }
                } catch (Exception)
                {
                    
                }
            }
            string requestedName = "";
            string shortName = "";
            System.Reflection.Assembly result = null;
            try
            {
                requestedName = args.Name.Trim();
                shortName = GetShortName(requestedName);
                // If the name is still missing, result stays null and the runtime's resolution
                // fails as usual.
                if(loadedAssemblies[shortName] != null)
                {
                    result = (System.Reflection.Assembly) loadedAssemblies[shortName];
                }
            } catch
            {
                
            }
            return result;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetShortName(string name)
        {
            string shortName = name.Trim();
            // Only text before the first comma is kept: "Foo.Bar, Culture=neutral" becomes
            // "Foo.Bar". A name with no comma is returned trimmed but otherwise whole.
            int commaIndex = shortName.IndexOf(',');
            if(commaIndex >= 0)
            {
                shortName = shortName.Substring(0 , commaIndex);
            }
            return shortName;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static EmbeddedAssemblyResolver()
        {
        }
    }
}
