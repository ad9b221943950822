/*
 * Shows a boss camera's render texture on the attached UITexture. Setting TargetBoss reads the
 * camera from bossCamera and uses its targetTexture, and setting null clears the texture.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class UISacrificeBossTextureCtrl : MonoBehaviour
{
    public UITexture ui_Tx;


    private NewPlayer.UISacrificeBoss targetBoss;
    public NewPlayer.UISacrificeBoss TargetBoss
    {
        get
        {
            return targetBoss;
        }

        set
        {
            targetBoss = value;
            Init();
        }
    }

    private Camera m_Cm;
    private void Init()
    {
        if (targetBoss != null)
        {
            m_Cm = targetBoss.bossCamera.GetComponent<Camera>();
            ui_Tx.mainTexture = m_Cm.targetTexture;
        }
        else
        {
            m_Cm = null;
            ui_Tx.mainTexture = null;
        }
    }
}
