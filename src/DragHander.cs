/*
 * Drag-and-drop shop button for placing one pirate type on a lane. Each frame it advances its
 * cooldown timer, shows or hides the cooldown slider and greys out the button when GameManager's
 * coin pool is below CoinsBuy. While dragging, it raycasts under the pointer and records the
 * hovered lane's name in GameManager, which LightWay reads to highlight that lane. A drop on a
 * LightWay lane with enough coins spawns the pirate, takes the coins and restarts the cooldown. On
 * the first play that drop also ends the tutorial and starts the enemy spawns.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragHander : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    //Condition Drag 
    public static GameObject ItemBeingDragged;
    //GameObject Character Archer instance
    public GameObject CharacterObj;
    //BackgroundSlider_hide
    public GameObject BackgroundSlider;
    //Frame Hide UI when not buy DragObject 
    public GameObject FrameNoBuy;
    //Timer
    public Slider sliderCountDown;
    public float CountDown;
    //Condition spawn DragObject when own enough coins to buy
    public int CoinsBuy;
    //PiratesID
    public int PiratesID;

    //Position DragObject default;
    Vector3 startPosition;
    Transform startParent;

    private float timer;    
    private float currentCount;

    // Use this for initialization
    void Start()
    {
        // Starting at CountDown makes the cooldown read as finished, so the slider background is
        // hidden from the first frame.
        timer = CountDown;
        currentCount = 0;
        BackgroundSlider.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        UpdateCountDown();
        UpdateSlideCountDown();
        UpdateBuyPirates();
    }

    void UpdateCountDown()
    {
        // The background shows only while the cooldown runs; with CountDown 5, two seconds after a
        // drop timer is 2, so it is visible.
        if (timer >= CountDown)
        {
            BackgroundSlider.SetActive(false);
        }
        else
        {
            BackgroundSlider.SetActive(true);
        }
    }
    void UpdateBuyPirates()
    {
        if (GameManager.Instance.CoinBuyPirates < CoinsBuy)
        {
            FrameNoBuy.SetActive(true);
        }
        else
        {
            FrameNoBuy.SetActive(false);
        }
    }
    void UpdateSlideCountDown()
    {
        currentCount -= Time.deltaTime;

        // After a drop currentCount equals CountDown, so the slider starts at 1 and falls to 0
        // after CountDown seconds.
        sliderCountDown.value = currentCount / CountDown;
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        AudioManager.Instance.PlayTakePirart(PiratesID);
        // Static, so any script can see which button is being dragged; it is cleared at the end of
        // the drag.
        ItemBeingDragged = gameObject;
        startPosition = transform.position;
        startParent = transform.parent;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = Input.mousePosition;

        GameManager.Instance.IsDragCharacter = true;

        // A ray of zero length at the pointer's world position returns whichever 2D collider lies
        // under the pointer.
        Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero);

        if(hit.collider != null)
        {
            if (hit.collider.gameObject.tag == "LightWay")
            {
                // The name is not cleared when the pointer leaves the lane, so the last lane
                // hovered stays lit until a successful drop empties it.
                GameManager.Instance.LightWayName = hit.collider.name;                
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        ItemBeingDragged = null;

        GameManager.Instance.IsDragCharacter = false;


        Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero);
        //when Drag object belongs area Spawn able
        if (hit.collider != null)
        {
            //Condition enable spawn Pirates when Drag into true tag and CoinBuyPirates than or equal CoinsBuy
            if (hit.collider.gameObject.tag == "LightWay" && GameManager.Instance.CoinBuyPirates >= CoinsBuy)
            {
                
                // X comes from the drop point but Y from the lane's own transform, so pirates
                // always stand on the lane line.
                Vector3 posPirates = new Vector3(hit.point.x, hit.collider.gameObject.transform.position.y, 0);
                Instantiate(CharacterObj, posPirates, transform.rotation);
                //Fun when spawn Pirates, BackgroundSlider(CountDown) is true
                timer = 0;
                currentCount = CountDown;
                GameManager.Instance.LightWayName = string.Empty;

                //Minus coins to buy character
                GameManager.Instance.CoinBuyPirates -= CoinsBuy;

                sliderCountDown.gameObject.SetActive(true);

                AudioManager.Instance.PlayPiratAudio();

                // A missing key reads as 0, so only the first ever successful drop closes the
                // tutorial and starts the level's enemy spawns.
                if (PlayerPrefs.GetInt("FirtsPlay") == 0)
                {
                    UIManager.Instance.HideAllToturial();
                    PlayerPrefs.SetInt("FirtsPlay", 1);
                    UIManager.Instance.SpawnEnemyCurrentLevel();
                }
            }

        }
        // The button snaps back to where the drag began whether or not anything was spawned.
        transform.position = startPosition;
    }

}
