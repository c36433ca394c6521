/*
 * Shows go or stop sprites on a sign's Image components for the node pair in fromInt and toInt.
 * Hall signs change the first two canvases found among the children, and door signs change only
 * the first. NodeSystem picks which method to call from the graph direction and uses WasUpdated to
 * mark the signs it reached in the current refresh.
 */
using UnityEngine;

using UnityEngine.UI;

public class SignController : MonoBehaviour
{

    GameObject shooter;

    public Sprite goSprite;

    public Sprite stopSprite;

    public Sprite goSpriteReverse;

    Canvas[] Canvases;

    public int fromInt;
    public int toInt;

    public SignType signType;
    //Types of Signs for each situation
    public enum SignType { HallSign, DoorSign}

    bool wasUpdated;

    public bool WasUpdated { get => wasUpdated; set => wasUpdated = value; }

    void Awake()
    {
        //Get the references of the signs on the frontside and backside
        Canvases= transform.GetComponentsInChildren<Canvas>();

        wasUpdated = false;
    }

    //Sets up the hallway sign accordingly and 
    public void shooterInFront()
    {
        // The hall sign's second canvas gets goSpriteReverse rather than goSprite, unlike every
        // other go case in this class.
        if (signType == SignType.HallSign)
        {
            Canvases[0].transform.GetComponent<Image>().sprite = stopSprite;
            Canvases[1].transform.GetComponent<Image>().sprite = goSpriteReverse;
        }
        else if (signType == SignType.DoorSign)
        {
            Canvases[0].transform.GetComponent<Image>().sprite = goSprite;

        }
    }

    public void shooterBehind()
    {
        if (signType == SignType.HallSign)
        {
            Canvases[0].transform.GetComponent<Image>().sprite = goSprite;
            Canvases[1].transform.GetComponent<Image>().sprite = stopSprite;
        }
        else if (signType == SignType.DoorSign)
        {
            Canvases[0].transform.GetComponent<Image>().sprite = stopSprite;
        }
    }

    public void AllDoNotEnter()
    {
        if (signType == SignType.HallSign)
        {
            Canvases[0].transform.GetComponent<Image>().sprite = stopSprite;
            Canvases[1].transform.GetComponent<Image>().sprite = stopSprite;
        }
        else if (signType == SignType.DoorSign)
        {
            Canvases[0].transform.GetComponent<Image>().sprite = stopSprite;
        }
    }
    public void AllEnter()
    {
        if (signType == SignType.HallSign)
        {
            Canvases[0].transform.GetComponent<Image>().sprite = goSprite;
            Canvases[1].transform.GetComponent<Image>().sprite = goSprite;
        }
        else if (signType == SignType.DoorSign)
        {
            Canvases[0].transform.GetComponent<Image>().sprite = goSprite;
        }
    }


}
