using UnityEngine;

/// <summary>
/// Target or obstacle of a mini game: a Challenge_Object (stop check, stop, and drop on the goal
/// check) whose challenge-only flags stay off.
/// </summary>
public class MiniGame_Object : Challenge_Object
{
}
