/*
 * Each frame, while a character is being dragged, fully shows the lane whose object name matches
 * GameManager.LightWayName. It makes every other lane transparent.
 */
using UnityEngine;

public class LightWay : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        ShowLightWay();
    }

    public void ShowLightWay()
    {
        if (GameManager.Instance.IsDragCharacter)
        {

            // Object names are compared, so each lane needs a unique name for only one to light
            // up.
            if (gameObject.name == GameManager.Instance.LightWayName)
            {

                gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            else
            {
                gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            }
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        }

    }

}
