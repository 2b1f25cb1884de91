// Stand-in for ILRuntime's AppDomain: no interpreter. It loads the hot-fix dll's bytes with the
// runtime's own loader and finds and calls types and methods by reflection. The Register… calls
// have nothing to set up without an interpreter, and do nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;

namespace ILRuntime.Runtime.Enviorment
{
    public delegate object CLRRedirectionDelegate(object instance, object[] args);
    public delegate Array CLRCreateArrayInstanceDelegate(int size);

    public class AppDomain
    {
        public Dictionary<string, IType> LoadedTypes = new Dictionary<string, IType>();
        public DelegateManager DelegateManager = new DelegateManager();

        public void LoadAssembly(Stream stream)
        {
            MemoryStream ms = new MemoryStream();
            stream.CopyTo(ms);
            Assembly assembly = Assembly.Load(ms.ToArray());
            foreach (Type type in assembly.GetTypes())
                LoadedTypes[type.FullName] = new ClrType(type);
        }

        /// <summary>
        /// ILRuntime gives back an ILTypeInstance that wraps an interpreted object; this stub
        /// returns the native object made by Activator.CreateInstance.
        /// </summary>
        public object Instantiate(string type, object[] args = null)
        {
            return Activator.CreateInstance(LoadedTypes[type].ReflectionType, args);
        }

        public object Invoke(IMethod m, object instance, params object[] p)
        {
            return ((ReflectionMethod)m).Method.Invoke(instance, p);
        }

        public void RegisterCrossBindingAdaptor(CrossBindingAdaptor adaptor)
        {
        }

        public void RegisterCLRMethodRedirection(MethodBase method, CLRRedirectionDelegate func)
        {
        }

        public void RegisterCLRCreateArrayInstance(Type type, CLRCreateArrayInstanceDelegate func)
        {
        }
    }

    public class DelegateManager
    {
        /// <summary>
        /// These are empty here. In ILRuntime they let interpreted code hand its delegates of these
        /// signatures to CLR code, which native delegates don't need.
        /// </summary>
        public void RegisterMethodDelegate<T1>() { }
        public void RegisterMethodDelegate<T1, T2, T3, T4>() { }
        public void RegisterFunctionDelegate<TResult>() { }

        public void RegisterDelegateConvertor<T>(Func<Delegate, Delegate> action)
        {
        }
    }

    public abstract class CrossBindingAdaptor
    {
    }

    class ClrType : IType
    {
        Type type;
        public ClrType(Type type) { this.type = type; }
        public Type ReflectionType => type;

        public IMethod GetMethod(string name, int paramCount, bool declaredOnly = false)
        {
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
            if (declaredOnly)
                flags |= BindingFlags.DeclaredOnly;
            MethodInfo m = type.GetMethods(flags).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == paramCount);
            return m == null ? null : new ReflectionMethod(m);
        }
    }

    class ReflectionMethod : IMethod
    {
        public MethodInfo Method;
        public ReflectionMethod(MethodInfo method) { Method = method; }
    }
}

namespace ILRuntime.CLR.TypeSystem
{
    public interface IType
    {
        Type ReflectionType { get; }
        ILRuntime.CLR.Method.IMethod GetMethod(string name, int paramCount, bool declaredOnly = false);
    }
}

namespace ILRuntime.CLR.Method
{
    public interface IMethod
    {
    }
}

namespace ILRuntime.CLR.Utils
{
    internal static class Marker { } // the namespace is only named by a using directive
}
