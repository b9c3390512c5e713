/*
 * Shows a point total that counts up from an old value to a new one, then briefly pops in scale.
 * SetBeforePoint sets the start and SetAfterPoint the target; 0.8 seconds later, FixedUpdate
 * starts stepping toward the target.
 */
using UnityEngine;
using System.Collections;

public class MiniGame_Point : MonoBehaviour {
	public TextMesh pointText;
	private float beforePoint = 0f;
	private float afterPoint = 0f;
	private bool plusFlg = false;
	private float plusPoint = 0f;

	// Use this for initialization
	void Start () {
		
	}

	void FixedUpdate()
	{
		if (plusFlg)
		{
			if (beforePoint < afterPoint)
			{
				// Steps by a three-hundredth of the gap, so a rise takes about 300 fixed steps;
				// for example, going from 1000 to 1300 moves 1 per step.
				beforePoint += plusPoint;
			}
			else
			{
				// Snaps to the target to drop any overshoot, then scales to 1.8 and back over 0.6
				// seconds.
				beforePoint = afterPoint;
				plusFlg = false;
				iTween.ScaleTo(gameObject, iTween.Hash("x", 1.8f, "y", 1.8f,"time", 0.3f,"islocal",true,"easetype",iTween.EaseType.easeOutQuad));
				iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f,"time", 0.3f,"islocal",true,"delay",0.3f,"easetype",iTween.EaseType.easeInQuad));
			}
		}
		pointText.text = "" + (int)beforePoint;
	}
	
	public void SetBeforePoint(int point)
	{
		beforePoint = afterPoint = point;
		pointText.text = "" + beforePoint;
	}

	public void SetAfterPoint(int point)
	{
		afterPoint = point;
		// The step size is taken from the current start value, so SetBeforePoint must run first.
		plusPoint = afterPoint - beforePoint;
		plusPoint /= 300.0f;
		StartCoroutine("PlusFlg");
	}

	private IEnumerator PlusFlg()
	{
		yield return new WaitForSeconds(0.8f);
		plusFlg = true;
	}
}
