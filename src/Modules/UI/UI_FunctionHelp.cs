/*
 * Popup that shows a text help entry. OnShowWnd sets the background texture, reads a function id
 * from the window data, looks up its description config and puts the content into the label inside
 * a color tag. For the idol combination entry, the content is first used as a format string that
 * receives the player's group id. Literal backslash-n sequences in the config text become real
 * line breaks.
 */
using UnityEngine;

namespace Modules.UI
{
    public class UI_FunctionHelp : UI_PopupWnd
    {
        /// <summary>
        /// Each value, cast to ushort, is used as the config id. Values are numbered by position,
        /// so inserting a member in the middle shifts every later id.
        /// </summary>
        public enum eFunctionHelpType : int
        {
            FunBag,
            FunWaitRoom,
            FunStarlight,
            FunConstellation,
            FunHonor,
            FunSpiritCultivate,
            FunSpiritHatch,
            FunSpiritMagicArray,
            FunIdolMember,
            FunIdolNotice,
            FunIdolCombination,
            FunIdolThrone,
            FunIdolCompete,
            FunIdolGroupApply,
            FunGuardianAngle,
            FunGuardianFeta,
            FunMeet,
            FunRing,
            FunBabyBagMall,
            FunBabyGame,
            FunBabyStudy,
            FunBabyTravel,
            FunBabyHandbook,
            FunBabyHouse,
            FunJapanFashionPuzzle,
            FunDGVoteMasterTip,
            FunBlindBoxMall,
            FunBlindBoxBuy,
            FunHawaiTips,
            IdolRoadTip,
            FunFamily,
            FunTransformation,
            FunMagicMark,
            FunSevenDayBattle,
            FunCheckIn,
            FunBusinessShop,
            FunCourtyardNpcShop,
            FunCourtyardPet,
            FunActivityShop,
            FunTrainerGrowth,   //训练家成长界面
            FunTrainerProperty, //训练家属性界面
            FunQuickResolve,//一键分解
            FunDanceBallWaitRoom,
            FunDanceBallGift,
            FunDanceBallRank,
        };

        /// <summary>
        /// An NGUI color tag; {0} receives the content text.
        /// </summary>
        const string m_FontColor = "[505050]{0}[-]";

        [SerializeField]
        UILabel lblConent;

        [SerializeField]
        UITextureEx m_Tex_Bg;

        ushort funId;
#region override function

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_function_help;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            m_Tex_Bg.SetMainTexture("CommonTex/", "panel_bg_new_big", true, false, false);
            // With no extra data, the label keeps the text from the previous show.
            if (null != wndData.ExData)
            {
                // ExData must hold a boxed ushort; unboxing any other type throws
                // InvalidCastException.
                funId = (ushort)wndData.ExData;
                Item_t_functional_description itemDes = Config_t_functional_description.Singleton.GetConfig(funId);
                if (null != itemDes)
                {
                    if (funId == (ushort)eFunctionHelpType.FunIdolCombination)
                    {
						// The group id is formatted in before newline replacement, so only the
						// config text supplies the escaped sequences.
						string team = string.Format (itemDes.f_Content, UnityGMClient.Network.Utility.CSingleton<ClientData.ClientIdol>.Singleton.mineGroupId);
						lblConent.text = string.Format (m_FontColor, team.Replace ("\\n", "\n"));
                    }
                    else
                    {
                        lblConent.text = string.Format(m_FontColor, itemDes.f_Content.Replace("\\n", "\n"));
                    }

                }
            }
        }
#endregion
    }

}
