/*
 * Damps the linear and angular velocity of bodies that hit or stay on this object, through both
 * collision and trigger callbacks. Each enabled event multiplies velocity by the inverted decay
 * factor and angular velocity by half that factor, on the player-tagged parent's body when there
 * is one, else on the collider's own body. ROT_ONLY leaves linear velocity untouched. Every
 * callback reads the other object's parent tag first, so that object needs a parent transform.
 */
using UnityEngine;

public class Challenge_Cushion : MonoBehaviour {

	//	衝突時エフェクト削除判定
	[SerializeField] bool HIT_EFFECT;
	//	接触中エフェクト削除判定
	[SerializeField] bool STAY_EFFECT;

	//	衝突時エフェクトの減衰率
	[SerializeField] float DECAY_POWER_HIT;
	//	接触中エフェクトの減衰率
	[SerializeField] float DECAY_POWER_STAY;

	//	回転のみの減衰ならtrue
	[SerializeField]
	bool ROT_ONLY = false;

	// Use this for initialization
	void Start ()
	{
		//	係数を反転しておく
		DECAY_POWER_HIT = 1 / DECAY_POWER_HIT;
		// Start turns each decay power into its reciprocal, so a setting of 2 halves velocity per
		// event and 4 quarters it; a setting of 0 gives an infinite factor. Every callback below
		// depends on this having run.
		DECAY_POWER_STAY = 1 / DECAY_POWER_STAY;
	}//	Start

	//	エフェクト無効設定があったら接触時と接触中を無視
	void OnCollisionEnter(Collision col) {
		//	エフェクトがオフなら終了
		if(!HIT_EFFECT)return;

		//	親がプレイヤーだった場合
		if(col.transform.parent.tag == Scene_Challenge.TAG_PLAYER)
		{
			if(!ROT_ONLY){
				col.transform.parent.rigidbody.velocity *= DECAY_POWER_HIT;}
			// Angular damping uses half the factor: with DECAY_POWER_HIT 2 the factor is 0.5 and
			// spin is scaled by 0.25.
			col.transform.parent.rigidbody.angularVelocity *= DECAY_POWER_HIT / 2;
		}
		//	プレイヤーだった場合
		else if(col.rigidbody)
		{
			if(!ROT_ONLY){
				col.rigidbody.velocity *= DECAY_POWER_HIT;}
			col.rigidbody.angularVelocity *= DECAY_POWER_HIT / 2;
		}
	}

	//	物理演算中の所持オブジェクト情報
	void OnCollisionStay(Collision col) {
		//	エフェクトがオフなら終了
		if(!STAY_EFFECT)return;

		//	親がプレイヤーだった場合
		if(col.transform.parent.tag == Scene_Challenge.TAG_PLAYER)
		{
			// The parent's rigidbody is the collider's own body too, so only this branch damps it.
			if(!ROT_ONLY){
				// OnCollisionStay runs every physics step of contact, so the factor compounds: a
				// setting of 1.25 (factor 0.8) leaves about 0.33 of the speed after five steps.
				col.transform.parent.rigidbody.velocity *= DECAY_POWER_STAY;}
			col.transform.parent.rigidbody.angularVelocity *= DECAY_POWER_STAY / 2;
		}
		//	プレイヤーだった場合
		else if(col.transform.tag == Scene_Challenge.TAG_PLAYER && col.rigidbody)
		{
			if(!ROT_ONLY){
				col.rigidbody.velocity *= DECAY_POWER_STAY;}
			col.rigidbody.angularVelocity *= DECAY_POWER_STAY / 2;
		}
		//	プレイヤーだった場合
		else if(col.rigidbody){
			// Any other body with a rigidbody, tagged or not, is damped the same way.
			if(!ROT_ONLY){
				col.rigidbody.velocity *= DECAY_POWER_STAY;}
			col.rigidbody.angularVelocity *= DECAY_POWER_STAY / 2;
		}
	}

	//	トリガーエリア接触時の情報格納
	void OnTriggerEnter(Collider col) {
		//	エフェクトがオフなら終了
		if(!HIT_EFFECT)return;

		//	親がプレイヤーだった場合
		if(col.transform.parent.tag == Scene_Challenge.TAG_PLAYER)
		{
			if(!ROT_ONLY){
				col.transform.parent.rigidbody.velocity *= DECAY_POWER_HIT;}
			col.transform.parent.rigidbody.angularVelocity *= DECAY_POWER_HIT / 2;
		}
		//	プレイヤーだった場合
		else if(col.transform.tag == Scene_Challenge.TAG_PLAYER && col.rigidbody)
		{
			if(!ROT_ONLY){
				col.rigidbody.velocity *= DECAY_POWER_HIT;}
			col.rigidbody.angularVelocity *= DECAY_POWER_HIT / 2;
		}
		//	プレイヤーだった場合
		else if(col.rigidbody){
				if(!ROT_ONLY){
					col.rigidbody.velocity *= DECAY_POWER_HIT;}
				col.rigidbody.angularVelocity *= DECAY_POWER_HIT / 2;
			}
	}

	//	パック接触中情報格納
	void OnTriggerStay(Collider col) {
		//	エフェクトがオフなら終了
		if(!STAY_EFFECT)return;

		//	親がプレイヤーだった場合
		if(col.transform.parent.tag == Scene_Challenge.TAG_PLAYER)
		{
			if(!ROT_ONLY){
				col.transform.parent.rigidbody.velocity *= DECAY_POWER_STAY;}
			col.transform.parent.rigidbody.angularVelocity *= DECAY_POWER_STAY / 2;
		}
		//	プレイヤーだった場合
		else if(col.transform.tag == Scene_Challenge.TAG_PLAYER && col.rigidbody)
		{
			if(!ROT_ONLY){
				col.rigidbody.velocity *= DECAY_POWER_STAY;}
			col.rigidbody.angularVelocity *= DECAY_POWER_STAY / 2;
		}
		//	プレイヤーだった場合
		else if(col.rigidbody){
				if(!ROT_ONLY){
					col.rigidbody.velocity *= DECAY_POWER_STAY;}
				col.rigidbody.angularVelocity *= DECAY_POWER_STAY / 2;
			}
	}
}
