// Stand-in for EZ GUI's UIButton: a click sends methodToInvoke to the object of scriptWithMethodToInvoke.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke;

	// Stand-in-only: the host's click. Nothing happens while the button is hidden, input is locked
	// or no script is set; returns whether the method was sent.
	public bool Click()
	{
		return UIManager.Use(this, scriptWithMethodToInvoke, methodToInvoke);
	}
}
