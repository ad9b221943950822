using System.Collections.Generic;
using System.Text;
using Modules.UI;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// What the chat screens share: the name colours by sex, the channel names and backgrounds, the
    /// horn items, and the layout of a chat line whose symbols (#idnum#) and stickers (&amp;groupnum&amp;,
    /// ^groupnum^ for animated ones) are drawn as cells over blanks left in the text.
    /// </summary>
    public static class ChatCommonDef
    {
        public const string BBColorEndStr = "[-]";
        public const string BBColorRed = "[ff0000]";
        public const string BBColorBlack = "[000000]";

        public static readonly Color NameColor_Boy = new Color(0x3c / 255f, 0x8b / 255f, 0xff / 255f);
        public static readonly Color NameColor_Girl = new Color(0xff / 255f, 0x5a / 255f, 0x9c / 255f);

        /// <summary>Opening colour codes for a name, by Sex_Type (boy, girl).</summary>
        public static readonly string[] NameColor_Chat = { "[3c8bff]", "[ff5a9c]" };
        public static readonly string[] NameColor_World = { "[7fc4ff]", "[ff9cc6]" };

        /// <summary>The blank a symbol is drawn over.</summary>
        const string SymbolSpace = "    ";
        /// <summary>The blank a sticker is drawn over.</summary>
        const string StickerSpace = "        ";
        /// <summary>The blank the play button of a voice message is drawn over.</summary>
        const string VoiceSpace = "            ";

        static BetterList<Vector3> s_Verts = new BetterList<Vector3>();
        static BetterList<int> s_Indices = new BetterList<int>();

        public static string GetChannelName(eChatChannel channel, HornType hornType, uint roleID)
        {
            switch (channel)
            {
                case eChatChannel.World:
                    if (roleID == 0)
                        return Localization.Get("Chat_System");
                    switch (hornType)
                    {
                        case HornType.BigHorn: return Localization.Get("Chat_BigHorn");
                        case HornType.GroupHorn: return Localization.Get("Chat_GroupHorn");
                        case HornType.Master: return Localization.Get("师门招募喇叭");
                    }
                    return Localization.Get("Chat_World");
                case eChatChannel.Private: return Localization.Get("Chat_Private");
                case eChatChannel.DanceGroup: return Localization.Get("Chat_DanceGroup");
                case eChatChannel.Admin: return Localization.Get("Chat_Admin");
                case eChatChannel.Idol: return Localization.Get("Chat_Idol");
            }
            return Localization.Get("Chat_System");
        }

        public static string GetChannelBGSpriteName(eChatChannel channel, uint roleID)
        {
            return "chat_channel_" + (roleID == 0 && channel == eChatChannel.World ? eChatChannel.System : channel).ToString().ToLower();
        }

        /// <summary>The bubble behind a line: the player's own, another player's, or the system's.</summary>
        public static string GetContentBGSpriteName(eChatChannel channel, uint roleID)
        {
            if (roleID == 0 || channel == eChatChannel.System || channel == eChatChannel.Admin)
                return "chat_bubble_system";
            return roleID == CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleID ? "chat_bubble_self" : "chat_bubble_other";
        }

        /// <summary>The item a horn of this type uses up.</summary>
        public static uint GetHornID(HornType hornType)
        {
            Config_t_consume.eConsumeItemType type;
            switch (hornType)
            {
                case HornType.BigHorn: type = Config_t_consume.eConsumeItemType.BigHorn; break;
                case HornType.GroupHorn: type = Config_t_consume.eConsumeItemType.GroupHorn; break;
                case HornType.Master: type = Config_t_consume.eConsumeItemType.MasterHorn; break;
                default: type = Config_t_consume.eConsumeItemType.SmallHorn; break;
            }
            uint itemID;
            return Config_t_consume.Singleton.ItemIdDic.TryGetValue(type, out itemID) ? itemID : 0;
        }

        /// <summary>
        /// Lays out a chat line on the label: each symbol and sticker token becomes a blank in
        /// result, and its SymbolInfo or StickerInfo gets the blank's place on the label. The world
        /// chat (isWorld) runs the lines of a message together. result is the text as the label
        /// prints it, broken into lines.
        /// </summary>
        public static void CalculateSymbolSize(UILabel label, string content, ref List<SymbolInfo> symbols, ref List<StickerInfo> stickers, ref StringBuilder result, bool isWorld = false)
        {
            if (isWorld)
                content = content.Replace('\n', ' ');
            StringBuilder text = new StringBuilder();
            List<int> starts = new List<int>();
            List<object> infos = new List<object>();
            for (int i = 0; i < content.Length; i++)
            {
                char mark = content[i];
                int end = mark == '#' || mark == '&' || mark == '^' ? content.IndexOf(mark, i + 1) : -1;
                object info = end > i + 1 ? ParseToken(mark, content.Substring(i + 1, end - i - 1)) : null;
                if (info == null)
                {
                    text.Append(mark);
                    continue;
                }
                starts.Add(text.Length);
                infos.Add(info);
                text.Append(info is SymbolInfo ? SymbolSpace : StickerSpace);
                i = end;
            }
            string laidOut = Layout(label, text.ToString(), starts);
            for (int i = 0; i < infos.Count; i++)
            {
                SymbolInfo symbol = infos[i] as SymbolInfo;
                if (symbol != null)
                {
                    symbol.pos = s_Verts.size > 0 ? PlaceOf(starts[i]) : Vector3.zero;
                    symbols.Add(symbol);
                }
                else
                {
                    StickerInfo sticker = (StickerInfo)infos[i];
                    sticker.pos = s_Verts.size > 0 ? PlaceOf(starts[i]) : Vector3.zero;
                    stickers.Add(sticker);
                }
            }
            s_Verts.Clear();
            s_Indices.Clear();
            result.Append(laidOut);
        }

        /// <summary>A voice message prints a blank the width of its play button.</summary>
        public static void CalculateVoiceMgsSize(UILabel label, bool isSelf, string content, ref StringBuilder result)
        {
            result.Append(isSelf ? content + VoiceSpace : VoiceSpace + content);
            label.text = result.ToString();
        }

        /// <summary>
        /// A laid-out line that starts on an empty line loses it. True when a line was taken out.
        /// The chat bar calls this twice on one text and colours the name by its place before the
        /// layout, so a line that holds text (the sender's name) stays.
        /// </summary>
        public static bool RemoveFirstLine(ref StringBuilder text)
        {
            if (text.Length == 0 || text[0] != '\n')
                return false;
            text.Remove(0, 1);
            return true;
        }

        /// <summary>A symbol is its id then its number; a sticker its group then its number.</summary>
        static object ParseToken(char mark, string digits)
        {
            for (int n = digits.Length - 1; n > 0; n--)
            {
                uint key, num;
                if (!uint.TryParse(digits.Substring(0, n), out key) || !uint.TryParse(digits.Substring(n), out num) || num == 0)
                    continue;
                if (mark == '#')
                {
                    Item_t_symbol config = Config_t_symbol.Singleton.GetConfig(key);
                    if (config != null && num <= config.f_MaxNum)
                        return new SymbolInfo { id = key, num = num };
                }
                else if (num <= Config_t_sticker_details.Singleton.GetMaxNum(key))
                {
                    return new StickerInfo { groupId = key, id = num };
                }
            }
            return null;
        }

        /// <summary>Prints the text on the label and keeps where each character lands.</summary>
        static string Layout(UILabel label, string text, List<int> starts)
        {
            label.text = text;
            string printed = label.processedText;
            s_Verts.Clear();
            s_Indices.Clear();
            if (starts.Count == 0)
                return printed;
            label.UpdateNGUIText();
            NGUIText.PrintExactCharacterPositions(printed, s_Verts, s_Indices);
            label.ApplyOffset(s_Verts, 0);
            // Wrapping adds line breaks, so the blanks' indices move to the printed text's.
            for (int i = 0, src = 0, dst = 0; i < starts.Count; i++)
            {
                while (src < starts[i])
                {
                    if (printed[dst] == text[src])
                        src++;
                    dst++;
                }
                while (dst < printed.Length && printed[dst] == '\n')
                    dst++;
                starts[i] = dst;
            }
            return printed;
        }

        /// <summary>The left middle of the character at index of the printed text.</summary>
        static Vector3 PlaceOf(int index)
        {
            for (int i = 0; i < s_Indices.size; i++)
            {
                if (s_Indices[i] == index)
                    return new Vector3(s_Verts[i * 2].x, (s_Verts[i * 2].y + s_Verts[i * 2 + 1].y) * 0.5f, 0);
            }
            return Vector3.zero;
        }
    }
}
