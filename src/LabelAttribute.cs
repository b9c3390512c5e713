using UnityEngine;

/// <summary>
/// インスペクターに表示する名前.
/// </summary>
public class LabelAttribute : PropertyAttribute
{
	public readonly string mLabel;

	public LabelAttribute( string _label )
	{
		mLabel = _label;
	}
}
