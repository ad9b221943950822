using System.Security.Cryptography;
using System.Text;

namespace Common
{
    /// <summary>
    /// Takes a photo with the device's camera, or picks one from its photo library, for an album
    /// slot or a badge, at a size. This player has neither camera nor library, so nothing is taken
    /// and no photo comes back ("OnPhotoEditOver" is not sent).
    /// </summary>
    public class PhotoCreatHelp
    {
        public static readonly PhotoCreatHelp instance = new PhotoCreatHelp();

        public uint Index { get; private set; }
        public int Size { get; private set; }
        public PhotoType Type { get; private set; }

        public PhotoCreatHelp SetIndex(uint index)
        {
            Index = index;
            return this;
        }

        public PhotoCreatHelp SetSize(int size)
        {
            Size = size;
            return this;
        }

        public PhotoCreatHelp SetPhotoType(PhotoType type)
        {
            Type = type;
            return this;
        }

        public void SetAvartarFromPhotoLibrary(string folder, string name)
        {
        }

        public void SetAvartarFromCamera(string folder, string name)
        {
        }

        /// <summary>The name a player's photo is kept under: server, role and album slot.</summary>
        public static string GetTextureName(uint serverID, uint roleID, uint index, bool isHeadIcon = false)
        {
            return string.Format(isHeadIcon ? "{0}_{1}_head" : "{0}_{1}_{2}", serverID, roleID, index);
        }

        public static string GetMD5HashFromFile(byte[] bytes)
        {
            StringBuilder hash = new StringBuilder();
            using (MD5 md5 = MD5.Create())
            {
                foreach (byte b in md5.ComputeHash(bytes))
                    hash.Append(b.ToString("x2"));
            }
            return hash.ToString();
        }
    }
}
