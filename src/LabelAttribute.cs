/*
 * A Unity PropertyAttribute, taking one label string, to place on serialized fields.
 */
using UnityEngine;

/// <summary>
/// インスペクターに表示する名前.
/// </summary>
public class LabelAttribute : PropertyAttribute
{
	public LabelAttribute( string _label )
	{
	}
}
