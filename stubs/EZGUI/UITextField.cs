// Stand-in for EZ GUI's UITextField: an editable text, shown by the SpriteText of its child "control_text".
using UnityEngine;

public class UITextField : MonoBehaviour
{
	string m_szText = string.Empty;

	public string Text
	{
		get { return m_szText; }
		set
		{
			m_szText = value;
			Transform shown = transform.Find("control_text");
			if (shown)
				shown.GetComponent<SpriteText>().Text = value;
		}
	}
}
