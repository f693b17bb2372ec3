/*
 * Resolves serialized type and assembly names by simple assembly name only, so data written by one
 * build binds to whichever same-named assembly is already loaded, whatever its version, culture or
 * key.
 */
using System;
using System.Runtime.Serialization;

namespace LanraVel
{
    public class Binder : SerializationBinder
    {
        static Binder()
        {
            // Runs once, on first use of Binder, and hooks AssemblyResolve for the whole
            // AppDomain, so failed loads outside deserialization also get this name-only lookup.
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
        }

        static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            System.Reflection.Assembly executingAssembly = null;
            // args.Name = "LanraVel, Version=1.0.1.100, Culture=neutral, PublicKeyToken=null"
            string assemblyName = args.Name.Split(',')[0];           

            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assemblyName == a.FullName.Split(',')[0])
                {
                    executingAssembly = a;
                    break;
                }
            }
            // Null when no loaded assembly has that name, so the load fails as usual; the first
            // match wins.
            return executingAssembly;
        }
        /// <summary>
        /// Bind to type.
        /// </summary>
        /// <param name="assemblyName">Name of the assembly.</param>
        /// <param name="typeName">Name of the type.</param>
        /// <returns></returns>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type executingType = null;
            string assName = assemblyName.Split(',')[0];

            System.Reflection.Assembly[] executingAssemblies = AppDomain.CurrentDomain.GetAssemblies();

            foreach (System.Reflection.Assembly a in executingAssemblies)
            {
                if (assName == a.FullName.Split(',')[0])
                {
                    // Assembly.GetType returns null for an unknown typeName, so a missing assembly
                    // and a missing type both give null.
                    executingType = a.GetType(typeName);

                    break;
                }
            }
            return executingType;
        }
    }
}
