using UnityEngine;

/// <summary>
/// 計算用の作業変数と関数.
/// </summary>
public static class CalcManager
{
	public enum AXIS
	{
		Y,
	}

	//計算用の作業変数.
	public static float mCalcFloat;
	public static int mCalcInt;
	public static Vector2 mCalcVector2;
	public static Vector3 mCalcVector3;
	public static readonly Vector3 mVector3Zero = Vector3.zero;

	//2点間の距離.
	public static float Length( Vector3 _a, Vector3 _b )
	{
		return Vector3.Distance( _a, _b );
	}

	//_center から ±_range の中にあるか.
	public static bool ChackRange( float _value, float _center, float _range )
	{
		return _value >= _center - _range && _value <= _center + _range;
	}

	/// <summary>
	/// _pos を _center の周りに _axis 軸で _angle 度回す. Turns the same way as Quaternion.Euler:
	/// forward turned 90 degrees about Y gives right.
	/// </summary>
	public static Vector3 PosRotation2D( Vector3 _pos, Vector3 _center, float _angle, AXIS _axis )
	{
		float _sin = Mathf.Sin( _angle * Mathf.Deg2Rad );
		float _cos = Mathf.Cos( _angle * Mathf.Deg2Rad );
		Vector3 _d = _pos - _center;
		_pos.x = _center.x + _d.x * _cos + _d.z * _sin;
		_pos.z = _center.z - _d.x * _sin + _d.z * _cos;
		return _pos;
	}

	//xy平面での外積.
	public static float Vec2Cross( Vector3 _a, Vector3 _b )
	{
		return _a.x * _b.y - _a.y * _b.x;
	}

	//2点の中点.
	public static Vector3 Vec3Center( Vector3 _a, Vector3 _b )
	{
		return ( _a + _b ) / 2.0f;
	}
}
