/*
 * Sets triggered when a collider enters this trigger, and reads a node number from the object's
 * name. A collider tagged "shooter" that is not target is ignored.
 */
using System;
using UnityEngine;


public class SignTracking : MonoBehaviour
{
    int nodeNum;
    Collider target;
    bool triggered;
    private void OnTriggerEnter(Collider collision)
    {
        if(collision != target && collision.tag == "shooter")
        {
            return;
        }

        triggered = true;
      

    }

    //Gets the traget node based on the gameobject's name.
    string getNodeNum()
    {


        // Takes five characters from index 4, so the name needs at least nine characters;
        // "Node12abc" gives "12" and "Node7_abc" gives "7".
        char[] nameSpace = gameObject.name.ToCharArray(4, 5);
        char first = nameSpace[0];
        char second = nameSpace[1];

        string num;
        if (Char.IsNumber(second))
            num = first.ToString() + second.ToString();
        else
            num = first.ToString();

        return num;
    }


}
