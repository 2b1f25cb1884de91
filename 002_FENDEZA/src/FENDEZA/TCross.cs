/*
 * Calls static methods and reads public fields of game-logic classes by name, choosing the lookup
 * from GameController.Mode. Editor mode uses Type.GetType, which without an assembly-qualified
 * name searches only the calling assembly and mscorlib, so those classes must be compiled
 * alongside TCross. Android mode looks in the Assembly GameController loaded and IOS mode in the
 * ILRuntime Appdomain's loaded types, so loading must have finished before any call.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Chooses how GameController loads game logic and how TCross reaches it.
/// </summary>
public enum AppMode
{
    Editor,
    Android,
    IOS
}

namespace FENDEZA
{
    public class TCross
    {
        //热更dll静态方法
        public static void RunStaticMethod(string className, string methodName)
        {
            // The method must be public, static and parameterless, since Invoke passes no
            // arguments; an unknown class or method ends in an exception.
            if (GameController.Mode == AppMode.Editor)
            {
                Type type = Type.GetType(className);
                type.GetMethod(methodName).Invoke(null, null);
            }
            else if (GameController.Mode == AppMode.Android)
            {
                Type type = GameController.I.Assembly.GetType(className);
                type.GetMethod(methodName).Invoke(null, null);
            }
            else if (GameController.Mode == AppMode.IOS)
            {
                ILRuntime.CLR.TypeSystem.IType type = GameController.I.Appdomain.LoadedTypes[className];
                // The 0 asks for the overload with no parameters.
                GameController.I.Appdomain.Invoke(type.GetMethod(methodName, 0), null, null);
            }
        }
        /// <summary>
        /// 获取热更dll静态字段
        /// </summary>
        public static object GetStaticField(string className, string fieldName)
        {

            if (GameController.Mode == AppMode.Editor)
            {
                Type type = Type.GetType(className);
                FieldInfo fieldInfo = type.GetField(fieldName, BindingFlags.Static | BindingFlags.Public);
                return fieldInfo.GetValue(null);
            }
            else if (GameController.Mode == AppMode.Android)
            {
                Type type = GameController.I.Assembly.GetType(className);
                FieldInfo fieldInfo = type.GetField(fieldName, BindingFlags.Static | BindingFlags.Public);
                return fieldInfo.GetValue(null);
            }
            else if (GameController.Mode == AppMode.IOS)
            {
                ILRuntime.CLR.TypeSystem.IType type = GameController.I.Appdomain.LoadedTypes[className];
                // ReflectionType wraps the interpreted type so ordinary FieldInfo access works on
                // it.
                Type monoType = type.ReflectionType;
                FieldInfo fieldInfo = monoType.GetField(fieldName, BindingFlags.Static | BindingFlags.Public);
                return fieldInfo.GetValue(null);
            }
            // Reached only if Mode holds a value outside the three named ones.
            return null;
        }
        /// <summary>
        /// 获取热更dll动态字段
        /// </summary>
        public static object GetField(string className, string fieldName, object obj)
        {

            // Same lookup as GetStaticField, but for a public instance field read from obj.
            if (GameController.Mode == AppMode.Editor)
            {
                Type type = Type.GetType(className);
                FieldInfo fieldInfo = type.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public);
                return fieldInfo.GetValue(obj);
            }
            else if (GameController.Mode == AppMode.Android)
            {
                Type type = GameController.I.Assembly.GetType(className);
                FieldInfo fieldInfo = type.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public);
                return fieldInfo.GetValue(obj);
            }
            else if (GameController.Mode == AppMode.IOS)
            {
                ILRuntime.CLR.TypeSystem.IType type = GameController.I.Appdomain.LoadedTypes[className];
                Type monoType = type.ReflectionType;
                FieldInfo fieldInfo = monoType.GetField(fieldName, BindingFlags.Instance | BindingFlags.Public);
                return fieldInfo.GetValue(obj);
            }
            return null;
        }


    }
}
