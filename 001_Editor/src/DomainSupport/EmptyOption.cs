/*
 * Declares an enum whose only member, None, has the value zero.
 */
using System.Security.Permissions;
namespace DomainSupport
{
    internal enum EmptyOption
    {
        None,
    }
}
