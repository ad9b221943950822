/// <summary>
/// An action card's f_type as the invite prompts read it: Drive (1) is asked as an action, any
/// other type as a ride on a vehicle, as UI_DanceBall_RoomWnd does.
/// </summary>
public enum RideMountType : byte
{
    Drive = 1,
}
