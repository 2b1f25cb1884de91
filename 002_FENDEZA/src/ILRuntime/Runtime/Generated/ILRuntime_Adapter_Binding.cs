/*
 * Registers System.Random and float with the ILRuntime AppDomain passed in: one Register maps
 * three Random members to redirect handlers, the other supplies a factory that builds float arrays
 * by length.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace ILRuntime.Runtime.Generated
{
    partial class System_Random_Binding
    {
        static ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate ctorRedirection;
        static ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate nextRedirection;
        static ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate nextDoubleRedirection;

        /// <summary>
        /// Register the CLR redirections
        /// </summary>
        public unsafe static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits lookup to members declared on System.Random itself, and each
            // exact parameter array selects one overload, e.g. Next(int, int) rather than Next()
            // or Next(int).
            BindingFlags flag = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(System.Random);
            args = new Type[]{typeof(int), typeof(int)};
            method = type.GetMethod("Next", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Next_0);
            args = new Type[]{};
            method = type.GetMethod("NextDouble", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, NextDouble_1);
            args = new Type[]{typeof(int)};
            // The constructor goes through the same method-redirection call because
            // ConstructorInfo is a MethodBase.
            method = type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);
        }
    }
}

namespace ILRuntime.Runtime.Generated
{
    unsafe class System_Single_Binding
    {
        static ILRuntime.Runtime.Enviorment.CLRCreateArrayInstanceDelegate createArrayInstance;

        /// <summary>
        /// Register the CLR array creation for float
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            Type type = typeof(float);
            // The factory gets the requested length s and returns a new zeroed array, so s = 3
            // yields three 0f elements.
            app.RegisterCLRCreateArrayInstance(type, s => new float[s]);
        }
    }
}
