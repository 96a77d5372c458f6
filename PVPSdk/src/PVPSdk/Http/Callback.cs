/*
 * Delegates with no return value that take zero, one, two or three typed arguments, distinguished
 * by generic arity.
 */
namespace PVPSdk.Http
{
    internal delegate void Callback();

    internal delegate void Callback<T>(T arg1);

    internal delegate void Callback<T, U>(T arg1, U arg2);

    internal delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);
}
