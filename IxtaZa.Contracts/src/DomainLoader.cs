/*
 * Loads an assembly from a file path and returns a new instance of the first concrete type
 * implementing one of two interfaces. Deriving from MarshalByRefObject lets callers use it across
 * an application-domain boundary.
 */
using System;
using System.Reflection;
namespace IxtaZa.Contracts
{
    public class DomainLoader : MarshalByRefObject
    {
        public INorraliaApp LoadApi(string dllPath)
        {
            var asm = Assembly.LoadFrom(dllPath);
            // Returns on the first match in GetTypes order. Throws if no type matches, or if the
            // match lacks a public parameterless constructor.
            foreach (var t in asm.GetTypes())
                if (typeof(INorraliaApp).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract)
                    return (INorraliaApp)Activator.CreateInstance(t);
            throw new Exception("Không tìm thấy INorraliaApp trong " + dllPath);
        }

        public INorraliaSNApp LoadApiSN(string dllPath)
        {
            var asm = Assembly.LoadFrom(dllPath);
            foreach (var t in asm.GetTypes())
                if (typeof(INorraliaSNApp).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract)
                    return (INorraliaSNApp)Activator.CreateInstance(t);
            throw new Exception("Không tìm thấy INorraliaSNApp trong " + dllPath);
        }
    }
}
