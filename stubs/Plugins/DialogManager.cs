// Stands in for the native dialog plug-in (DialogManager): a yes/no dialog prints its message and
// button labels, then waits until the host answers it with Answer(bool).
using System;
using UnityEngine;

public class DialogManager : MonoBehaviour
{
	static DialogManager instance;
	string decideLabel = "OK", cancelLabel = "Cancel";
	Action<bool> pending;
	int lastId;

	public static DialogManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("DialogManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<DialogManager>();
			}
			return instance;
		}
	}

	public void SetLabel(string decide, string cancel, string close)
	{
		decideLabel = decide;
		cancelLabel = cancel;
	}

	public int ShowSelectDialog(string msg, Action<bool> del)
	{
		pending = del;
		lastId++;
		Debug.Log("[Dialog] " + msg + " [yes: " + decideLabel + " / no: " + cancelLabel + "]");
		return lastId;
	}

	// Host side: answers the open dialog (yes = the decide button); nothing happens when none is open.
	public void Answer(bool yes)
	{
		Action<bool> del = pending;
		pending = null;
		if (del == null)
		{
			Debug.Log("[Dialog] no dialog is open");
			return;
		}
		Debug.Log("[Dialog] " + (yes ? decideLabel : cancelLabel));
		del(yes);
	}
}
