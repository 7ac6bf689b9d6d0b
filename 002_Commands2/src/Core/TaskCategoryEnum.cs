/*
 * Task categories numbered from 1, so the default value zero matches no member.
 */
namespace Commands2.Core
{
    public enum TaskCategoryEnum
    {
        Inbox =1,
        Actions,
        Waiting,
        Someday,
        Ticklers,
        Reference
    }
}
