/// <summary>
/// The player's actions at a courtyard field: sowing (jiayuan_bozhong) and fertilizing
/// (jiayuan_shifei).
/// </summary>
public enum eCourtyardPlantAction
{
    jiayuan_bozhong,
    jiayuan_shifei,
}
