/*
 * Before each render, feeds the material this object's position, world scale and the current
 * camera's view matrix and its inverse.
 */
using UnityEngine;

public class ParticleScaling : MonoBehaviour {

	public void OnWillRenderObject()
	{
		renderer.material.SetVector("_Center", transform.position);
		renderer.material.SetVector("_Scaling", transform.lossyScale);
		renderer.material.SetMatrix("_Camera", Camera.current.worldToCameraMatrix);
		renderer.material.SetMatrix("_CameraInv", Camera.current.worldToCameraMatrix.inverse);
	}
}
