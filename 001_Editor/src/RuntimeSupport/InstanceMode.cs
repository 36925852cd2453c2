/*
 * Declares an enum whose only member, Single, has the value zero.
 */
using System;
using System.Security.Permissions;
namespace RuntimeSupport
{
    internal enum InstanceMode
    {
        Single,
    }
}
