// The two members of the LitJson copy that ships with ILRuntime that the NuGet package LitJson
// 0.19.0 lacks. The package does not read the attribute; the redirection has nothing to redirect
// when the hot-fix dll runs natively, so it does nothing.
using System;
using LitJson;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace LitJson
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class JsonIgnoreAttribute : Attribute
    {
    }
}

// In the global namespace, so that JsonMapper has the method wherever LitJson is named.
public static class JsonMapperILRuntime
{
    extension(JsonMapper)
    {
        public static void RegisterILRuntimeCLRRedirection(AppDomain appdomain)
        {
        }
    }
}
