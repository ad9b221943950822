// Stand-in for the Unity engine's UI InputField: a text box; it keeps its text and settings.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public enum InputType
        {
            Standard = 0,
            AutoCorrect = 1,
            Password = 2
        }

        [SerializeField] string m_Text = string.Empty;
        [SerializeField] int m_CharacterLimit;
        [SerializeField] InputType m_InputType;

        /// <summary>The text; a character limit above 0 cuts it.</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                var v = value ?? string.Empty;
                m_Text = m_CharacterLimit > 0 && v.Length > m_CharacterLimit ? v.Substring(0, m_CharacterLimit) : v;
            }
        }

        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set { m_CharacterLimit = value; }
        }

        public InputType inputType
        {
            get { return m_InputType; }
            set { m_InputType = value; }
        }
    }
}
