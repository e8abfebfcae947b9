/*
 * On each click of btn_Test, moves two test objects between the local origin and raised positions,
 * using half-second moves. A click acts only when btn_test01's local y is below 30 or above 270,
 * so clicks during a move between those heights do nothing.
 */
using UnityEngine;
using System.Collections;

public class TestBtn : MonoBehaviour
{
    public GameObject btn_test01;
    public GameObject btn_test02;
    public GameObject btn_Test;
    public GameObject btn2;

    void Start()
    {
        UIEventListener.Get(btn_Test).onClick = delegate(GameObject btn)
        {
            if (btn_test01.transform.localPosition.y < 30)
            {
                Debug.Log("--0--");
                // btn_test01 goes to (300, 300) and btn_test02 to (-300, 300). The next click that
                // qualifies returns both to (0, 0).
                Moveto(300, 300);
                Moveto1(-300, 300);
            }

            if (btn_test01.transform.localPosition.y > 270)
            {
                Debug.Log("--1--");
                Moveto(0,0);
                Moveto1(0, 0);
            }
        };
    }

    void Update()
    {

    }

    void Moveto(float x,float y)
    {
        Hashtable ht = new Hashtable();
        // The two-argument Vector3 sets z to 0.
        ht.Add("position", new Vector3(x, y));
        ht.Add("islocal", true);
        ht.Add("time", 0.5f);
        iTween.MoveTo(btn_test01,ht);
    }

    void Moveto1(float x, float y)
    {
        Hashtable ht = new Hashtable();
        ht.Add("position", new Vector3(x, y));
        ht.Add("islocal", true);
        ht.Add("time", 0.5f);
        iTween.MoveTo(btn_test02, ht);
    }
}
