/*
 * Scrolls each credit text upward and wraps any that pass y 0.6 back to y -1, so the list loops.
 */
using UnityEngine;

// end scene
// the scrolling credits (what do you expect?)

public class ScrollingCredits : MonoBehaviour
{

    public GUIText[] myGUICredits;

    private float _scrollSpeed = 0.1f;


    private void Update()
    {
        int len = myGUICredits.Length;

        for (int i = 0; i < len; i++)
        {
            myGUICredits[i].transform.Translate(Vector3.up*Time.deltaTime*_scrollSpeed);

            if (myGUICredits[i].transform.position.y > 0.6f)
            {
                // At 0.1 units per second, a wrapped line needs 16 seconds to climb from -1 back
                // to 0.6.
                myGUICredits[i].transform.position = new Vector3( myGUICredits[i].transform.position.x, 
                    -1, 1);
            }
        }

    }
}
