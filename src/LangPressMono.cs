/*
 * Detects a long press. Pressing records the real time, and once the press has lasted one second
 * Update calls action once with this object, then clears the flag so it does not fire again until
 * the next press.
 */
using UnityEngine;

public class LangPressMono : MonoBehaviour
{
    public GetObjBack action;


    bool bpress;

    float pressTime = 0;
    void Start()
    {
        bpress = false;
        UIEventListener.Get(base.gameObject).onPress = (GameObject o, bool state) =>
        {
            bpress = state;
            if (state)
            {
                // realtimeSinceStartup ignores Time.timeScale.
                pressTime = Time.realtimeSinceStartup;
            }
            else
            {
                
            }
        };

    }

    void Update()
    {

        if (bpress)
        {
            if (Time.realtimeSinceStartup - pressTime >= 1)
            {
                if (action != null)
                {
                    action(this.gameObject);
                }
                bpress = false;
            }
        }
    }


}
