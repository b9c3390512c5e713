/*
 * Pulses the scale of each listed transform around its starting scale with a sine wave. Awake
 * records the starting scales, Update applies the pulse, and Reset restores them.
 */
using UnityEngine;

public class Object_Stress : MonoBehaviour
{
    public Transform[] mSprite;
    [SerializeField]
    private float STRESS_SPEED;
    private float mTime;
    [SerializeField]
    private float STRESS_SCALE;
    private Vector3[] mSpriteSize;

    // Use this for initialization
    void Awake()
    {
        mTime = 0.0f;
        mSpriteSize = new Vector3[mSprite.Length];

        for (int i = 0; i < mSprite.Length; i++)
        {
            mSpriteSize[i] = mSprite[i].transform.localScale;
        }

        // The set value becomes an amplitude. For example, 1.2 becomes 0.2, so the scale swings
        // between 0.8 and 1.2 times the start.
        STRESS_SCALE -= 1.0f;
    }

    // Update is called once per frame
    void Update()
    {
        mTime += Time.deltaTime;

        for(int i = 0; i < mSprite.Length; i++)
        {
            mSprite[i].transform.localScale = mSpriteSize[i] * (1.0f + Mathf.Sin(mTime * STRESS_SPEED) * STRESS_SCALE);
        }
    }

    /// <summary>
    /// リセット
    /// </summary>
    public void Reset()
    {
        mTime = 0.0f;

        for (int i = 0; i < mSprite.Length; i++)
        {
            mSprite[i].transform.localScale = mSpriteSize[i];
        }
    }
}
