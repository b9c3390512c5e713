using UnityEngine;

public class GameStartScore : StateBaseClass {
	
	private const float SCORE_SHOW_TIME = 0.5f;

	// Use this for initialization
	void OnEnable () {
		// Restarts on every enable and hides itself after SCORE_SHOW_TIME, which is 0.5 s.
		// Activating it again shows it again.
		SetState (StateShowScoreInit, StateShowScore , false);
	}

	/// <summary>
	/// Stats the show score init.
	/// </summary>
	void StateShowScoreInit(){
	
	}

	/// <summary>
	/// Stats the show score.
	/// </summary>
	void StateShowScore(){
		if(mStateTime >= SCORE_SHOW_TIME){
			gameObject.SetActive( false);
		}
	}
}
