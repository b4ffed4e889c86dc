/*
 * Enemy categories, passed to the kill event as int values.
 */
namespace Pawn.Enemies
{
    public enum EnemyTag
    {
        Regular,
        Elite,
        Boss,
    }
}
