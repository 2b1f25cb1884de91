/*
 * One queued firing of a handler; Run calls that handler with this GEvent as its argument.
 */
namespace FENDEZA
{
    public class GEvent
    {
        public GEventRun _event;
        public void Run()
        {
            _event.Run(this);
        }
    }
}
