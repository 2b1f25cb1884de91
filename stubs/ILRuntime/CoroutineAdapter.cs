// Stand-in for ILRuntime's coroutine adaptor, which lets interpreted code yield IEnumerator
// objects to Unity. Here hot-fix code runs natively, so it only names the type it adapts.
using System;
using System.Collections;
using ILRuntime.Runtime.Enviorment;

public class CoroutineAdapter : CrossBindingAdaptor
{
    public override Type BaseCLRType => typeof(IEnumerator);
}
