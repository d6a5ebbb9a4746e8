// Stand-in for EZ GUI's UIManager: LockInput makes every button and list ignore input from then on.
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public static bool IsInputLocked { get; private set; }

	static UIManager()
	{
		Engine.Resetting += () => IsInputLocked = false;
	}

	public void LockInput()
	{
		IsInputLocked = true;
	}

	// What a control does when used: sends its method to its script's object, unless the control is hidden,
	// input is locked or no script is set.
	internal static bool Use(MonoBehaviour control, MonoBehaviour script, string method)
	{
		if (!control.gameObject.activeInHierarchy || IsInputLocked || script == null)
			return false;
		script.gameObject.SendMessage(method);
		return true;
	}
}
