/*
 * Drives a four-channel color editor cell. Each of four sliders has a step-up button, a step-down
 * button and a number label, and together the sliders hold the r, g, b and a channels of one
 * Color. Show activates the cell, attaches the handlers to the sliders' change events and the
 * buttons' click events, and makes the sliders continuous. After that, every slider change
 * rewrites its own label and hands the packed Color to changleColorBack. SetValue and SetData push
 * a color in, PackColor reads it back, and SetInteractive enables or dims all the controls
 * together.
 */
using System;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_DisColorItem : MonoBehaviour
    {
        /// <summary>
        /// The H slider carries the red channel. The S, U and V sliders below carry green, blue and
        /// alpha, in that order, in SetValue, SetData and PackColor.
        /// </summary>
        [SerializeField]
        private UISlider m_SliderH;

        [SerializeField]
        private UIButton m_AddBtnH;

        [SerializeField]
        private UIButton m_ReduceBtnH;

        /// <summary>
        /// Shows the H slider's value as a whole number, set by SliderHChange.
        /// </summary>
        [SerializeField]
        private UILabel m_lbalelH;

        [SerializeField]
        private UISlider m_SliderS;

        [SerializeField]
        private UIButton m_AddBtnS;

        [SerializeField]
        private UIButton m_ReduceBtnS;

        [SerializeField]
        private UILabel m_lbalelS;

        [SerializeField]
        private UISlider m_SliderU;

        [SerializeField]
        private UIButton m_AddBtnU;

        [SerializeField]
        private UIButton m_ReduceBtnU;

        [SerializeField]
        private UILabel m_lbalelU;

        [SerializeField]
        private UISlider m_SliderV;

        [SerializeField]
        private UIButton m_AddBtnV;

        [SerializeField]
        private UIButton m_ReduceBtnV;

        [SerializeField]
        private UILabel m_lbalelV;

        /// <summary>
        /// Receives the packed Color after each slider change once Show has attached the handlers.
        /// It may be left null, in which case ChangeColor does nothing.
        /// </summary>
        public Action<Color> changleColorBack;

        /// <summary>
        /// Cache behind cachedGameObject, filled on first use.
        /// </summary>
        private GameObject m_Obj;

        public GameObject cachedGameObject
        {
            get
            {
                // Refills on first access, and also when Unity's overloaded null check reports the
                // cached object as destroyed.
                if (m_Obj == null)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }

        /// <summary>
        /// Enables or disables every slider and button together. A white tint marks the controls as
        /// usable and a black tint marks them as locked. Only the components' enabled flags change,
        /// so the cell stays visible either way.
        /// </summary>
        public void SetInteractive(bool interactive)
        {
            Color color = Color.black;
            if (interactive)
            {
                color = Color.white;
            }
            m_SliderH.enabled = interactive;
            // Tints the slider's own sprite, so the locked state is visible as well as inert.
            m_SliderH.GetComponent<UISprite>().color = color;
            m_AddBtnH.enabled = interactive;
            // Buttons get the tint through defaultColor, the color they show when idle.
            m_AddBtnH.GetComponent<UIButton>().defaultColor = color;
            m_ReduceBtnH.enabled = interactive;
            m_ReduceBtnH.GetComponent<UIButton>().defaultColor = color;

            m_SliderS.enabled = interactive;
            m_SliderS.GetComponent<UISprite>().color = color;
            m_AddBtnS.enabled = interactive;
            m_AddBtnS.GetComponent<UIButton>().defaultColor = color;
            m_ReduceBtnS.enabled = interactive;
            m_ReduceBtnS.GetComponent<UIButton>().defaultColor = color;

            m_SliderU.enabled = interactive;
            m_SliderU.GetComponent<UISprite>().color = color;
            m_AddBtnU.enabled = interactive;
            m_AddBtnU.GetComponent<UIButton>().defaultColor = color;
            m_ReduceBtnU.enabled = interactive;
            m_ReduceBtnU.GetComponent<UIButton>().defaultColor = color;

            m_SliderV.enabled = interactive;
            m_SliderV.GetComponent<UISprite>().color = color;
            m_AddBtnV.enabled = interactive;
            m_AddBtnV.GetComponent<UIButton>().defaultColor = color;
            m_ReduceBtnV.enabled = interactive;
            m_ReduceBtnV.GetComponent<UIButton>().defaultColor = color;
        }

        /// <summary>
        /// Must run before the cell reacts to input. Until the handlers are attached, moving a
        /// slider or pressing a button neither updates the labels nor calls changleColorBack.
        /// </summary>
        public void Show()
        {
            cachedGameObject.SetActive(true);
            EventDelegate.Add(m_SliderH.onChange, new EventDelegate.Callback(SliderHChange));
            EventDelegate.Add(m_AddBtnH.onClick, new EventDelegate.Callback(BtnAddH));
            EventDelegate.Add(m_ReduceBtnH.onClick, new EventDelegate.Callback(BtnReduceH));
            EventDelegate.Add(m_SliderS.onChange, new EventDelegate.Callback(SliderSChange));
            EventDelegate.Add(m_AddBtnS.onClick, new EventDelegate.Callback(BtnAddS));
            EventDelegate.Add(m_ReduceBtnS.onClick, new EventDelegate.Callback(BtnReduceS));
            EventDelegate.Add(m_SliderU.onChange, new EventDelegate.Callback(SliderUChange));
            EventDelegate.Add(m_AddBtnU.onClick, new EventDelegate.Callback(BtnAddU));
            EventDelegate.Add(m_ReduceBtnU.onClick, new EventDelegate.Callback(BtnReduceU));
            EventDelegate.Add(m_SliderV.onChange, new EventDelegate.Callback(SliderVChange));
            EventDelegate.Add(m_AddBtnV.onClick, new EventDelegate.Callback(BtnAddV));
            EventDelegate.Add(m_ReduceBtnV.onClick, new EventDelegate.Callback(BtnReduceV));

            // Zero steps leaves the sliders continuous, so the 0.01 nudges from the buttons are
            // not snapped to a coarser grid.
            m_SliderH.numberOfSteps = 0;
            m_SliderS.numberOfSteps = 0;
            m_SliderU.numberOfSteps = 0;
            m_SliderV.numberOfSteps = 0;
        }

        private void Destroy()
        {
            EventDelegate.Remove(m_SliderH.onChange, new EventDelegate.Callback(SliderHChange));
            EventDelegate.Remove(m_AddBtnH.onClick, new EventDelegate.Callback(BtnAddH));
            EventDelegate.Add(m_ReduceBtnH.onClick, new EventDelegate.Callback(BtnReduceH));
            EventDelegate.Remove(m_SliderS.onChange, new EventDelegate.Callback(SliderSChange));
            EventDelegate.Remove(m_AddBtnS.onClick, new EventDelegate.Callback(BtnAddS));
            EventDelegate.Remove(m_ReduceBtnS.onClick, new EventDelegate.Callback(BtnReduceS));
            EventDelegate.Remove(m_SliderU.onChange, new EventDelegate.Callback(SliderUChange));
            EventDelegate.Remove(m_AddBtnU.onClick, new EventDelegate.Callback(BtnAddU));
            EventDelegate.Remove(m_ReduceBtnU.onClick, new EventDelegate.Callback(BtnReduceU));
            EventDelegate.Remove(m_SliderV.onChange, new EventDelegate.Callback(SliderVChange));
            EventDelegate.Remove(m_AddBtnV.onClick, new EventDelegate.Callback(BtnAddV));
            EventDelegate.Remove(m_ReduceBtnV.onClick, new EventDelegate.Callback(BtnReduceV));
        }

        public void Hide()
        {
            cachedGameObject.SetActive(false);
        }

        /// <summary>
        /// Writes the four channels straight into the H, S, U and V sliders, the same as SetData
        /// does with a Color. Each changed value goes through the slider's change event, so
        /// attached handlers relabel the slider and report the color.
        /// </summary>
        public void SetValue(float r, float g, float b, float a)
        {
            m_SliderH.value = r;
            m_SliderS.value = g;
            m_SliderU.value = b;
            m_SliderV.value = a;
        }

        /// <summary>
        /// The label shows the value times 359, truncated to an int: 0.5 reads 179 and 1 reads 359.
        /// All four channels use the same scale.
        /// </summary>
        private void SliderHChange()
        {
            m_lbalelH.text = ((int)(m_SliderH.value * 359)).ToString();
            ChangeColor();
        }

        /// <summary>
        /// Steps the slider up by 0.01. The resulting change event, not this method, updates the
        /// label and calls ChangeColor.
        /// </summary>
        private void BtnAddH()
        {
            m_SliderH.value += 0.01f;
        }

        private void BtnReduceH()
        {
            // Steps the slider down by 0.01, with the same change-event path as BtnAddH.
            m_SliderH.value -= 0.01f;
        }

        private void SliderSChange()
        {
            m_lbalelS.text = ((int)(m_SliderS.value * 359)).ToString();
            ChangeColor();
        }

        private void BtnAddS()
        {
            m_SliderS.value += 0.01f;
        }

        private void BtnReduceS()
        {
            m_SliderS.value -= 0.01f;
        }

        private void SliderUChange()
        {
            m_lbalelU.text = ((int)(m_SliderU.value * 359)).ToString();
            ChangeColor();
        }

        private void BtnAddU()
        {
            m_SliderU.value += 0.01f;
        }

        private void BtnReduceU()
        {
            m_SliderU.value -= 0.01f;
        }

        private void SliderVChange()
        {
            m_lbalelV.text = ((int)(m_SliderV.value * 359)).ToString();
            ChangeColor();
        }

        private void BtnAddV()
        {
            m_SliderV.value += 0.01f;
        }

        private void BtnReduceV()
        {
            m_SliderV.value -= 0.01f;
        }

        /// <summary>
        /// Notifies the listener, if one is set, with the color rebuilt from the current slider
        /// values.
        /// </summary>
        private void ChangeColor()
        {
            if (changleColorBack != null)
            {
                changleColorBack(PackColor());
            }
        }

        /// <summary>
        /// Reads the channels back in the same order that SetValue and SetData write them: H, S, U,
        /// V to r, g, b, a.
        /// </summary>
        public Color PackColor()
        {
            return new Color(m_SliderH.value, m_SliderS.value, m_SliderU.value, m_SliderV.value);
        }
        public void SetData(Color color)
        {
            this.m_SliderH.value = color.r;
            this.m_SliderS.value = color.g;
            this.m_SliderU.value = color.b;
            this.m_SliderV.value = color.a;
        }
    }
}
