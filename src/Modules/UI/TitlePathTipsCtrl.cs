/*
 * Shows a path text at a given position. ShowTips activates the body, sets the label and position,
 * then fades in. Hide only plays the fade backwards.
 */
using UnityEngine;

namespace Modules.UI
{
	public class TitlePathTipsCtrl : MonoBehaviour
	{
        [SerializeField] GameObject body;
        [SerializeField] UILabel pathLbl;
        [SerializeField] TweenAlpha tweenAlpha;

        public void ShowTips(string path, Vector2 pos)
        {
            body.SetActive(true);
            pathLbl.text = path;
            body.transform.position = pos;
            tweenAlpha.PlayForward();
        }

        public void Hide()
        {
            tweenAlpha.PlayReverse();
        }
	}

}
