/*
 * Renders a boy or girl UI character model into this widget's texture, dressed in a given list of
 * item IDs. One model per sex is kept and reused. Show picks the model for the current sex and, if
 * it already exists, attaches it to UICharacterTextureCtrl and puts on the costumes. Otherwise a
 * coroutine asks the GUI module to create it. OnDestroy destroys both models and detaches the
 * controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ClientData;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Modules.UI
{

    [RequireComponent(typeof(UITexture))]
    [RequireComponent(typeof(UICharacterTextureCtrl))]
    public class UI_CharacterRenderer : UI_BaseWidget
    {


		private UITexture m_texture;
		private UICharacterTextureCtrl m_CharacterCtrl;

        private Sex_Type m_sex;
        private List<UInt32> m_clothes;

		private NewPlayer.UIPlayer m_uiBoy;
		private NewPlayer.UIPlayer m_uiGirl;

		private bool IsBoy
		{
			get { return m_sex == Sex_Type.Boy; }
		}

		private NewPlayer.UIPlayer TargetUIPLayer
		{
			get
			{
				if (IsBoy == false)
				{
					return m_uiGirl;
				}
				return m_uiBoy;
			}
			set
			{
				if (IsBoy)
				{
					m_uiBoy = value;
				}
				else
				{
					m_uiGirl = value;
				}
			}
		}

		/// <summary>
		/// Returns the index ID of the first default-fashion entry whose gender byte equals the sex
		/// value, and throws when no entry matches.
		/// </summary>
		private static UInt32 GetModelID(Sex_Type sex)
		{
			foreach (var m in Config_t_default_fashion.Singleton.configDic)
			{
				if ((byte)m.Value.f_Gender == (byte)sex)
				{
					return m.Value.f_IndexesId;
				}
			}
			throw new InvalidOperationException("Cann't find model id to sex: " + sex);
		}

		void Start()
		{
			m_texture = GetComponent<UITexture>();
			m_CharacterCtrl = GetComponent<UICharacterTextureCtrl>();
		}

       

        public void Show(Sex_Type sex, List<UInt32> clothes)
        {
			m_sex = sex;
        	m_clothes = clothes;

			ShowModel();
        }


        private void ShowModel()
        {
            var player = TargetUIPLayer;
            if (player != null)
            {
                if (m_CharacterCtrl.TargetPlayer != player)
                {
					// The role camera is created lazily, the first time a model is attached.
					if (player.playerCamer == null)
					{
						player.CreateRoleCamera();
					}
					m_CharacterCtrl.TargetPlayer = player;
                }



                List<ClientItemData> equip = GetEquipList();
				player.PutOnAllCostumes(equip);
            }
            else
            {
                // The coroutine runs on GameDefine.Mono rather than on this component. The new
                // model gets the equip list when it is created, so costumes are not reapplied
                // here.
                GameDefine.Mono.StartCoroutine(LoadUIPlayer());
            }
        }


        private List<ClientItemData> GetEquipList()
        {
            List<ClientItemData> equipList = new List<ClientItemData>();
            // A null clothes list yields an empty list, and IDs for which CreateItem returns null
            // are dropped.
            if (m_clothes != null)
            {
                for (int i = 0; i < m_clothes.Count; i++)
                {
                    ClientItemData item = ClientItemData.CreateItem(m_clothes[i]);
                    if (item != null)
                    {
                        equipList.Add(item);
                    }
                }
            }
            
            return equipList;
        }

        IEnumerator LoadUIPlayer()
        {
            // The sex is captured at the start. The callback then stores the model under the sex
            // it was loaded for, and attaches it only if Show has not switched m_sex in the
            // meantime.
            Sex_Type sex = m_sex;
            UInt32 modelID = GetModelID(sex);
			List<ClientItemData> equip = GetEquipList();

			UIMessageMgr.ShowMsgWait(true);

			bool isLoad = false;
			Common.AppInterface.GUIModule.ShowUIPlayer(modelID, equip, (NewPlayer.UIPlayer obj) =>
            {
            	isLoad = true;
				// OnDestroy nulls m_CharacterCtrl. If the renderer was destroyed before loading
				// finished, the new model is destroyed instead of being kept.
				if (m_CharacterCtrl == null)
				{
					obj.Destroy();
					return;
				}
				if (sex == Sex_Type.Boy)
				{
					m_uiBoy = obj;
				}
				else
				{
					m_uiGirl = obj;
				}
				if (sex != m_sex)
				{
					return;
				}
				if (obj.playerCamer == null)
				{
					obj.CreateRoleCamera();
				}
            	m_CharacterCtrl.TargetPlayer = obj;
            });

			// Waits for the callback, so the wait indicator is cleared only after the model has
			// arrived.
			while (isLoad == false)
			{
				yield return null;
			}

			UIMessageMgr.ShowMsgWait(false);
        }

		void OnDestroy()
		{
			if (m_uiBoy != null)
			{
				m_uiBoy.Destroy();
				m_uiBoy = null;
			}
			if (m_uiGirl != null)
			{
				m_uiGirl.Destroy();
				m_uiGirl = null;
			}
			m_CharacterCtrl.TargetPlayer = null;
			m_CharacterCtrl = null;
		}
    }
}
