/*
 * Three fish states with fixed values: idle 0, move 1, eat 2.
 */
namespace Aquarium
{
    public enum eAquariumFishState
    {
        idle = 0,
        move = 1,
        eat = 2
    }
}
