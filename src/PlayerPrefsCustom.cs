using UnityEngine;

/// <summary>
/// PlayerPrefs で Vector3 を保存する. Each axis is a float under the key plus "_X", "_Y" or "_Z".
/// </summary>
public static class PlayerPrefsCustom
{
	public static void SetVector3( string _key, Vector3 _value )
	{
		PlayerPrefs.SetFloat( _key + "_X", _value.x );
		PlayerPrefs.SetFloat( _key + "_Y", _value.y );
		PlayerPrefs.SetFloat( _key + "_Z", _value.z );
	}

	public static Vector3 GetVector3( string _key )
	{
		return new Vector3( PlayerPrefs.GetFloat( _key + "_X" ), PlayerPrefs.GetFloat( _key + "_Y" ), PlayerPrefs.GetFloat( _key + "_Z" ) );
	}
}
