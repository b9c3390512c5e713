using UnityEngine;

/// <summary>
/// Transform の拡張.
/// </summary>
public static class TransformExtension
{
	/// <summary>
	/// 回転をマイナスのない 0 以上 360 未満の角度で返す. Callers test tilts as near 0 or near 360,
	/// and upside down as near 180.
	/// </summary>
	public static Vector3 GetNegativeNumberRotation( this Transform _transform )
	{
		Vector3 _rot = _transform.eulerAngles;
		_rot.x = ToPositive( _rot.x );
		_rot.y = ToPositive( _rot.y );
		_rot.z = ToPositive( _rot.z );
		return _rot;
	}

	private static float ToPositive( float _angle )
	{
		_angle %= 360.0f;
		return _angle < 0.0f ? _angle + 360.0f : _angle;
	}
}
