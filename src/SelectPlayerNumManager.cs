using UnityEngine;

/// <summary>
/// Player count popup of the multiplayer eraser select. Its buttons send their message to this
/// object, which passes it on to the target.
/// </summary>
public class SelectPlayerNumManager : MonoBehaviour
{
	private GameObject mButtonTarget;	//送る対象

	public void SetButtonTarget( GameObject _target )
	{
		mButtonTarget = _target;
	}

	public void Click2PlayerButton()
	{
		mButtonTarget.SendMessage( "Click2PlayerButton" );
	}

	public void Click3PlayerButton()
	{
		mButtonTarget.SendMessage( "Click3PlayerButton" );
	}

	public void Click4PlayerButton()
	{
		mButtonTarget.SendMessage( "Click4PlayerButton" );
	}
}
