/*
 * Single-method contract that returns a system level as an int.
 */
namespace Device
{
    public interface ISystemLevel
    {
        int Level();
    }
}
