/*
 * Help popup for the wheel outcome: it fills its text with a price from sundry config entry 12 and
 * places a currency icon inside the text where a "####" placeholder stood. Each of its three
 * buttons closes the popup, then calls back into the UI_SpiritWhellFortune window passed as
 * ExData.
 */
using ClientData;
using Common;
using UnityEngine;

namespace Modules.UI
{
    public sealed class UI_WhellFortuneHelpWnd : UI_PopupWnd
    {
        public UILabel lblContent;
        public UISprite spCurrency;
        /// <summary>
        /// Added to the computed character position to fine-tune where the currency icon sits.
        /// </summary>
        public Vector2 offsetPos = new Vector2(23, 4);
        /// <summary>
        /// Scratch buffers shared by all instances and cleared after each use.
        /// </summary>
        private static BetterList<Vector3> mTempVerts = new BetterList<Vector3>();
        private static BetterList<int> mTempIndices = new BetterList<int>();

        private UI_SpiritWhellFortune whellWnd;

        private uint needPrices;
        private MallCurrencyType currencyType;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_spirit_whell_fortune_help;
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            whellWnd = (UI_SpiritWhellFortune)wndData.ExData;

            var keyWord = Localization.Get("[565656]命运之轮指向魔女，您需要与魔女进行斗舞，[ff517a]斗舞胜利方可获得魔女的宝箱[-]。您也可以支付[ff517a]{0}####[-]进行[ff517a]改运[-]，改运之后命运之轮再度旋转，您将有机会直接获取[ff517a]天使的宝箱。[-]");
            var sundryCof = Config_t_sundry.Singleton.GetConfig(12);
            // uint.Parse throws if the config value is not a plain unsigned number.
            needPrices = uint.Parse(sundryCof.f_Value);
            keyWord = string.Format(keyWord, needPrices);

            currencyType = (MallCurrencyType)sundryCof.f_CurrencyType;
            spCurrency.spriteName = CommonClass.GetCurrencySpriteName(currencyType);

            var empty = "    ";
            // The placeholder index is taken after formatting, so it already includes the inserted
            // price; four spaces replace the four-character "####", so later characters keep their
            // indices.
            var index = keyWord.LastIndexOf("####");
            keyWord = keyWord.Replace("####", empty);

            lblContent.text = keyWord;

            var before = lblContent.processedText;
            lblContent.UpdateNGUIText();

            NGUIText.PrintExactCharacterPositions(before, mTempVerts, mTempIndices);
            lblContent.ApplyOffset(mTempVerts, 0);

            // Converts the string index into a position in the printed-character list, because
            // markup such as colour tags takes up string indices but is never printed.
            for (int i = 0; i < mTempIndices.size; ++i)
            {
                if (mTempIndices.buffer[i] == index)
                {
                    index = i;
                    break;
                }
            }

            Vector2 resultPos;
            // The code reads two vertices per printed character, so index*2-2 and index*2-1 belong
            // to the character just before the placeholder. The icon takes x from the second
            // vertex and y midway between the two. Example: printed position 10 reads vertices 18
            // and 19. The placeholder must not be the first printed character.
            resultPos.x = mTempVerts[index * 2 - 1].x;
            resultPos.y = (mTempVerts[index * 2 - 2].y + mTempVerts[index * 2 - 1].y) * 0.5f;

            spCurrency.cachedTransform.localPosition = resultPos + offsetPos;

            mTempVerts.Clear();
            mTempIndices.Clear();
        }

        protected override void OnClickBtnTopClose(GameObject go)
        {

            CloseWnd();
            // Closing from the top button also triggers the wheel window's close handler.
            whellWnd.OnClickBtnClose(null);

        }

        protected override void OnClickCannel(GameObject go)
        {
            CloseWnd();
            // Cancel hands off to BeginChallenge on the wheel window, while OK below calls
            // GoChallenge.
            whellWnd.BeginChallenge();
        }

        protected override void OnClickBtnOk(GameObject go)
        {
            CloseWnd();
            whellWnd.GoChallenge();
        }

        private void OnClickMsgBoxOK()
        {
            this.OnClickBtnOk(null);
        }
    }
}
