/*
 * Makes a sprite blink by setting its alpha every frame to the sine of elapsed time scaled by
 * BLINK_SPEED.
 */
using UnityEngine;

public class Arrow_Blink : MonoBehaviour
{
    [SerializeField]
    private tk2dSpriteController mSprite;
    [SerializeField]
    private float BLINK_SPEED;
    private float mTime;

    void Awake()
    {
        mTime = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        mTime += Time.deltaTime;

        mSprite.ColorA = Mathf.Sin(mTime * BLINK_SPEED);
    }
}
