/*
 * Declares an empty LibRelationManager class with no members or state.
 */
using System.Collections.Concurrent;

namespace Editor.Application.Manager
{
    public class LibRelationManager
    {
    }
}
