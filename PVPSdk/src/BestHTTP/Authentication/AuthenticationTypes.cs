/*
 * Authentication schemes a request can use; Unknown is 0, so an uninitialized value reads as
 * Unknown.
 */
namespace BestHTTP.Authentication
{
    internal enum AuthenticationTypes
    {
        Unknown = 0,
        Basic = 1,
        Digest = 2,
    }
}
