/*
 * Drives a trailing bar. Each frame this sprite's fill drops by speed toward the target's fill and
 * is clamped so it never undershoots, and it never rises. Going from 0.5 to 0.3 at 0.01 takes 20
 * frames.
 */
using UnityEngine;

public class HPEffect : MonoBehaviour
{
    public UISprite target;
    private UISprite sprite;
    public float speed = 0.01f;
    private void Awake()
    {
        sprite = this.gameObject.GetComponent<UISprite>();
    }

    private void Update()
    {
        if (target != null && sprite.fillAmount > target.fillAmount)
        {
            sprite.fillAmount -= speed;
            if (sprite.fillAmount < target.fillAmount)
            {
                sprite.fillAmount = target.fillAmount ;
            }
        }
    }
}
