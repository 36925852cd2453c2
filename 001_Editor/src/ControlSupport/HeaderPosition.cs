/*
 * Holds one member, Header, with the value -1.
 */
using System.Security.Permissions;
namespace ControlSupport
{
    internal enum HeaderPosition
    {
        Header = -1
    }
}
