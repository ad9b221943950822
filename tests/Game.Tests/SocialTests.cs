using Common.Messenger;
using Modules.UI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The social screens: the name board over an NPC's head and the sign its NPC is given.</summary>
    public class SocialTests
    {
        static GameObject Placeholder(string name)
        {
            var go = Object.Instantiate((GameObject)EngineLoop.Placeholder(name, typeof(GameObject)));
            go.name = name;
            return go;
        }

        [Fact]
        public void AnNpcNameShowsTheSignThatItsNpcIsGivenAndNoOtherNpcs()
        {
            var go = Placeholder("NpcName");
            var npcName = go.AddComponent<UI_Billboard_ModelName>();
            var sign = go.transform.Find("m_TopSprite").GetComponent<UISprite>();
            npcName.Show("Lily", null, false, 7);
            sign.gameObject.SetActive(false);

            Messenger<uint, eNPCTopIconState, bool>.Broadcast("OnShowJapanNPCTopSprite", 8, eNPCTopIconState.Exclamationmark, true);
            Assert.False(sign.gameObject.activeSelf);

            Messenger<uint, eNPCTopIconState, bool>.Broadcast("OnShowJapanNPCTopSprite", 7, eNPCTopIconState.Exclamationmark, true);
            Assert.True(sign.gameObject.activeSelf);
            Assert.Equal("sign_Exclamationmark", sign.spriteName);

            Messenger<uint, eNPCTopIconState, bool>.Broadcast("OnShowJapanNPCTopSprite", 7, eNPCTopIconState.none, true);
            Assert.False(sign.gameObject.activeSelf);
            Assert.Equal("Lily", go.transform.Find("lbl_Name").GetComponent<UILabel>().text);
            Object.DestroyImmediate(go);
        }
    }
}
