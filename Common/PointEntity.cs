/*
 * Declares PointEntity, a class with no fields or members.
 */
namespace Common
{
    public class PointEntity
    {
    }
}
