/*
 * Selects how a request's form fields are encoded; Automatic is 0, the default.
 */
namespace BestHTTP.Forms
{
    internal enum HTTPFormUsage
    {
        Automatic = 0,
        UrlEncoded = 1,
        Multipart = 2,
        Unity = 3,
    }
}
