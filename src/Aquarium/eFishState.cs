/*
 * Same names and values as eAquariumFishState: idle 0, move 1, eat 2.
 */
namespace Aquarium
{
    public enum eFishState
    {
        idle = 0,
        move = 1,
        eat = 2
    }
}
