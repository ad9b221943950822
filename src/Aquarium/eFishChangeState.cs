/*
 * Three members, numbered implicitly 0, 1 and 2 in declaration order.
 */
namespace Aquarium
{
    public enum eFishChangeState
    {
        AutoMove,
        FindFood,
        KeepHold
    }
}
