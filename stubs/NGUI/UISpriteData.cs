// Stand-in for NGUI's UISpriteData, written from the game's calls; it replaces NGUI. One sprite's
// place in its atlas.
[System.Serializable]
public class UISpriteData
{
    public string name = "Sprite";
    public int x, y, width, height;
    public int paddingLeft, paddingRight, paddingTop, paddingBottom;
}
