using System;
using System.Collections;
using System.Collections.Generic;
using ClientData;
using Common;
using Dance;
using NewPlayer;
using UnityEngine;
using UnityGMClient;

/// <summary>
/// The couple shown together in a window: both partners' models (and their babies), which play
/// the couple's actions in use one after the other as couple cards. While a mount or the couple's
/// clothes are shown instead (_AnimType), the cards wait. Added to the window's object; the
/// window destroys the models with DestroyUICharacter.
/// </summary>
public class AnimationCouple : MonoBehaviour
{
    public enum AnimationType
    {
        AnimCard = 0,
        AnimMount = 1,
        AnimCoupleCloths = 2,
    }

    public AnimationType _AnimType = AnimationType.AnimCard;

    public UIPlayer Character { get; private set; }
    public UIPlayer CoupleCharacter { get; private set; }

    /// <summary>True once the card playing has ended (or there was none).</summary>
    public bool PlayOver { get; private set; }

    private List<CoupleAction> m_Actions = new List<CoupleAction>();
    private int m_CardIndex;
    private List<Baby.Baby> m_Babies = new List<Baby.Baby>();

    public void Reset(uint modelID, List<ClientItemData> equips, uint coupleModelID, List<ClientItemData> coupleEquips, List<CoupleAction> actions, Action onLoaded, bool isShowMount = false)
    {
        DestroyUICharacter();
        _AnimType = isShowMount ? AnimationType.AnimMount : AnimationType.AnimCard;
        StartCoroutine(AppInterface.GUIModule.ShowCoupleModels(modelID, equips, coupleModelID, coupleEquips, (self, couple) =>
        {
            OnLoaded(self, couple, actions, onLoaded);
        }));
    }

    public void Reset(uint modelID, List<ClientItemData> equips, uint coupleModelID, List<ClientItemData> coupleEquips, uint babyModelID, List<uint> babyEquips, List<CoupleAction> actions, Action onLoaded)
    {
        DestroyUICharacter();
        _AnimType = AnimationType.AnimCard;
        StartCoroutine(LoadWithBaby(modelID, equips, coupleModelID, coupleEquips, babyModelID, babyEquips, actions, onLoaded));
    }

    public void Reset(uint modelID, List<ClientItemData> equips, uint coupleModelID, List<ClientItemData> coupleEquips, uint baby1ModelID, List<uint> baby1Equips, uint baby2ModelID, List<uint> baby2Equips, List<CoupleAction> actions, Action onLoaded)
    {
        DestroyUICharacter();
        _AnimType = AnimationType.AnimCard;
        StartCoroutine(AppInterface.GUIModule.ShowCoupleAndBabyModels(modelID, equips, coupleModelID, coupleEquips, baby1ModelID, baby1Equips, baby2ModelID, baby2Equips, (self, couple, baby1, baby2) =>
        {
            m_Babies.Add(baby1);
            m_Babies.Add(baby2);
            OnLoaded(self, couple, actions, onLoaded);
        }));
    }

    /// <summary>One baby stands before the first partner.</summary>
    private IEnumerator LoadWithBaby(uint modelID, List<ClientItemData> equips, uint coupleModelID, List<ClientItemData> coupleEquips, uint babyModelID, List<uint> babyEquips, List<CoupleAction> actions, Action onLoaded)
    {
        UIPlayer self = null;
        UIPlayer couple = null;
        yield return AppInterface.GUIModule.ShowCoupleModels(modelID, equips, coupleModelID, coupleEquips, (a, b) =>
        {
            self = a;
            couple = b;
        });
        Baby.Baby baby = new Baby.Baby(babyModelID);
        bool loaded = false;
        baby.BeginLoad(babyEquips, id => loaded = true);
        while (!loaded)
        {
            yield return null;
        }
        baby.transform.parent = self.PlayerModelTrans.parent;
        baby.transform.localPosition = new Vector3(0f, 0f, 0.5f);
        m_Babies.Add(baby);
        OnLoaded(self, couple, actions, onLoaded);
    }

    private void OnLoaded(UIPlayer self, UIPlayer couple, List<CoupleAction> actions, Action onLoaded)
    {
        Character = self;
        CoupleCharacter = couple;
        if (onLoaded != null)
        {
            onLoaded();
        }
        ResetCards(actions);
    }

    /// <summary>
    /// Plays these actions from the first, when cards are what is shown.
    /// </summary>
    public void ResetCards(List<CoupleAction> actions)
    {
        m_Actions = actions != null ? new List<CoupleAction>(actions) : new List<CoupleAction>();
        m_CardIndex = 0;
        if (_AnimType == AnimationType.AnimCard)
        {
            PlayNextCard();
        }
    }

    private void PlayNextCard()
    {
        if (Character == null || CoupleCharacter == null || _AnimType != AnimationType.AnimCard)
        {
            return;
        }
        Item_t_animation_card config = null;
        while (config == null && m_CardIndex < m_Actions.Count)
        {
            uint itemID = m_Actions[m_CardIndex++].m_nItemID;
            config = Array.Find(Config_t_animation_card.Singleton.Array, c => c.f_item == itemID);
        }
        if (config == null)
        {
            PlayOver = true;
            return;
        }
        PlayOver = false;
        Character.model.PlayCoupleCardAnim(new AnimationCard(config.f_id), CoupleCharacter.model, PlayNextCard);
    }

    /// <summary>
    /// Both partners stand idle, and the cards play again from the first.
    /// </summary>
    public void PlayIdle()
    {
        if (Character == null || CoupleCharacter == null)
        {
            return;
        }
        Character.model.StopCardAnimation();
        CoupleCharacter.model.StopCardAnimation();
        Character.model.PlayIdleAnim();
        CoupleCharacter.model.PlayIdleAnim();
        m_CardIndex = 0;
        PlayNextCard();
    }

    /// <summary>
    /// Back from the couple's clothes to the cards, once their showing is over.
    /// </summary>
    public void PlayOverResetCamera()
    {
        _AnimType = AnimationType.AnimCard;
        PlayIdle();
    }

    public void DestroyUICharacter()
    {
        StopAllCoroutines();
        for (int i = 0; i < m_Babies.Count; i++)
        {
            m_Babies[i].Destroy();
        }
        m_Babies.Clear();
        if (Character != null)
        {
            AppInterface.GUIModule.PlayerManager.DestroyUICharacter(Character.number);
            Character = null;
        }
        if (CoupleCharacter != null)
        {
            AppInterface.GUIModule.PlayerManager.DestroyUICharacter(CoupleCharacter.number);
            CoupleCharacter = null;
        }
        PlayOver = false;
    }
}
