/// <summary>
/// The servers and pages of this package of the game: the asset server (ftpUrl), the web server
/// for its text files (TxtFtpServer, with the package's folder assetPath), and its Facebook page
/// and share picture.
/// </summary>
[System.Serializable]
public class PackageInfo
{
    public string ftpUrl;
    public string TxtFtpServer;
    public string assetPath;
    public string facebookPage;
    public string facebookShareImage;
}
