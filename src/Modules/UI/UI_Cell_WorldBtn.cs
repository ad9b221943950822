/*
 * Holds serialized references to an icon sprite and a name label, with no behaviour of its own.
 */
using UnityEngine;


namespace Modules.UI
{
	/// <summary>
	/// World 按钮
	/// </summary>
	public class UI_Cell_WorldBtn : MonoBehaviour
	{
		#region window component
		[SerializeField]
		private UISprite m_Sprite_Icon;

		[SerializeField]
		private UILabel m_Label_Name;
		#endregion
	}
}
