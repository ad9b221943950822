// Stand-in for NGUI's UIInput, written from the game's calls; it replaces NGUI. A text field: it keeps
// its value, takes typed text while selected (UICamera.Type) and calls onChange on each change and
// onSubmit when Return is sent to it.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public enum Validation { None, Integer }

    public enum KeyboardType { Default, NumberPad }

    /// <summary>The input whose delegates are being called.</summary>
    public static UIInput current;

    /// <summary>The input that has the keyboard now.</summary>
    public static UIInput selection;

    /// <summary>The label that shows the text.</summary>
    public UILabel label;

    public Validation validation = Validation.None;

    public KeyboardType keyboardType = KeyboardType.Default;

    /// <summary>The most characters it takes; 0 for no limit.</summary>
    public int characterLimit;

    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mValue = "";
    string mDefaultText = "";

    /// <summary>The text shown while the value is empty.</summary>
    public string defaultText
    {
        get { return mDefaultText; }
        set
        {
            mDefaultText = value ?? "";
            UpdateLabel();
        }
    }

    public string value
    {
        get { return mValue; }
        set
        {
            value = value ?? "";
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (mValue == value) return;
            mValue = value;
            UpdateLabel();
            Notify(onChange);
        }
    }

    public string text
    {
        get { return value; }
        set { this.value = value; }
    }

    public bool isSelected
    {
        get { return selection == this; }
        set
        {
            if (value) UICamera.Select(gameObject);
            else if (isSelected) UICamera.selectedObject = null;
        }
    }

    void Start() { UpdateLabel(); }

    void OnSelect(bool isSelected)
    {
        if (isSelected) selection = this;
        else if (selection == this) selection = null;
    }

    void OnKey(KeyCode key)
    {
        if (selection != this) return;
        if (key == KeyCode.Return || key == KeyCode.KeypadEnter) Submit();
        else if (key == KeyCode.Backspace && mValue.Length > 0) value = mValue.Substring(0, mValue.Length - 1);
    }

    /// <summary>Adds typed text at the end, keeping only the characters its validation allows.</summary>
    public void Insert(string text)
    {
        var sb = new System.Text.StringBuilder(mValue);
        foreach (char ch in text ?? "")
        {
            if (characterLimit > 0 && sb.Length >= characterLimit) break;
            if (validation == Validation.Integer && !(ch >= '0' && ch <= '9' || ch == '-' && sb.Length == 0)) continue;
            sb.Append(ch);
        }
        value = sb.ToString();
    }

    /// <summary>Calls onSubmit, as the Return key does.</summary>
    public void Submit() { Notify(onSubmit); }

    void Notify(List<EventDelegate> list)
    {
        if (current != null) return;
        current = this;
        try
        {
            EventDelegate.Execute(list);
        }
        finally
        {
            current = null;
        }
    }

    void UpdateLabel()
    {
        if (label != null) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
    }
}
