// Stand-in for ILRuntime's coroutine adaptor, which lets interpreted code yield IEnumerator
// objects to Unity. Here hot-fix code runs natively, so there is nothing to adapt.
using ILRuntime.Runtime.Enviorment;

public class CoroutineAdapter : CrossBindingAdaptor
{
}
