/*
 * At start, multiplies local position by 480 times Screen.width/640, and enlarges scale by
 * Screen.width/640 when the screen is wider than twice scale.x.
 */
using UnityEngine;

public class AdjustOuterFrame : MonoBehaviour
{
    void Start()
    {
        float screenWidthRate = Screen.width / 640.0f;
        transform.localPosition *= 960.0f * screenWidthRate / 2.0f;
        if (Screen.width > transform.localScale.x * 2)
        {
            transform.localScale *= Screen.width / 640.0f;
        }
    }
}
