using UnityEngine;

/// <summary>A dance group's badge.</summary>
public class BadgeItem
{
    public uint serverID;
    public uint groupID;
    public Texture2D texture;
}
