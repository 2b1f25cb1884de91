/*
 * Adapters that unbox the boxed arguments, call System.Random's seeded constructor, Next(min, max)
 * or NextDouble, and hand the result back boxed as object.
 */
using System;

namespace ILRuntime.Runtime.Generated
{
    partial class System_Random_Binding
    {
        static object Next_0(object instance, object[] args)
        {
            return ((System.Random)instance).Next((int)args[0], (int)args[1]);
        }

        static object NextDouble_1(object instance, object[] args)
        {
            return ((System.Random)instance).NextDouble();
        }

        static object Ctor_0(object instance, object[] args)
        {
            return new System.Random((int)args[0]);
        }
    }
}
