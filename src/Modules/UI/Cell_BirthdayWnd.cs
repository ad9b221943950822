/*
 * Fills one label with a localized month or day number, or with a mood's name, and activates the
 * cell's object.
 */
using UnityEngine;
using ClientData;
using Common.Messenger;

namespace Modules.UI
{
    public class Cell_BirthdayWnd : MonoBehaviour
    {
		[SerializeField]
		private UISprite m_SpriteBg;
		[SerializeField]
		private UILabel m_LabelContent;
		public void Show(int num,bool isMonth)
		{
			m_LabelContent.text = isMonth ? string.Format(Localization.Get("{0}月"), num) : string.Format(Localization.Get("{0}日"), num);
			gameObject.SetActive(true);
		}

		
		public void ShowMood(Item_t_mood mood)
		{
			m_LabelContent.text = mood.f_Name;
			gameObject.SetActive(true);
		}	
    }
}
