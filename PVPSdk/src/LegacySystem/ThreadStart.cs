/*
 * Thread entry-point delegates, one taking an object argument and one taking none.
 */
namespace LegacySystem
{
    internal delegate void ParameterizedThreadStart(object target);

    internal delegate void ThreadStart();
}
