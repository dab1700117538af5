/*
 * Access levels of the user: read only, or read and write.
 */
namespace IxvoLia.Shared
{
    public enum UserGroup
    {
        ReadOnly,
        ReadWrite
    }
}
