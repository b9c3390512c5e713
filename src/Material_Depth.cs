using UnityEngine;

public class Material_Depth : MonoBehaviour {

    [SerializeField]
    private int DEPTH;
    [SerializeField]
    private int RENDER_QUEUE;

	// Use this for initialization
	void Awake () {
        // Adds DEPTH to the current queue; the result is copied back into RENDER_QUEUE.
        gameObject.renderer.material.renderQueue += DEPTH;
        RENDER_QUEUE = gameObject.renderer.material.renderQueue;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
