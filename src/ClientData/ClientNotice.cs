using System.Collections.Generic;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The notice the login shows: its three title lines, its text and its pictures.
    /// </summary>
    public class ClientNotice : CSingleton<ClientNotice>
    {
        public string titleUp = "";
        public string titleMiddle = "";
        public string titleDown = "";
        public string content = "";
        public List<Texture> textureNotice = new List<Texture>();
    }
}
