/*
 * Plays the deal animation. Running SetAnimStart as a coroutine waits 1.3 s and then sets isStart.
 * From then on, every second frame Update spawns one card-flight prefab aimed at the seat chosen
 * from m_Count. When m_Count reaches four times the player count, it clears the spawned cards,
 * shows SDZGameTableView's SendCardContain and destroys itself. Instance points at the most
 * recently awakened object.
 */
using UnityEngine;
using System.Collections;

public class CardSendler : MonoBehaviour 
{

    private static  CardSendler _instance;
	// Use this for initialization
    private int framecount;
    private int count;
    /// <summary>
    /// Flight targets indexed by the result of GetPlayerNum, which must stay between 0 and 7.
    /// </summary>
    private Vector3[] v3 = new Vector3[]{
                    new Vector3(0,-726,0 ),new Vector3(1076,-493,0 ),new Vector3(1076,-34,0),new Vector3(668,346,0),new Vector3(-24,346,0),new Vector3(-699,346,0),new Vector3(-1130,-28,0),new Vector3(-1044,-482,0)
                };
    public  int m_Count =1;
	void Awake () 
    {
        _instance = this;
	}
    public static CardSendler Instance
    {
        get { return _instance; }
    }
	void Start () 
    {
        m_Count = 1;

	}


    void OnGUI() 
    {
       
    }
    private bool isStart; 


	void Update () 
    {

        if (!isStart)
            return;
        framecount++;
        if (framecount % 2 != 0)
            return;
        // m_Count starts at 1. With 3 players, counts 1 to 11 each spawn a card, eleven in total,
        // and the run ends when the count reaches 12.
        if (m_Count >=  Global.CurUserCount *4)
        {
            framecount = 0;
            m_Count=1;
            while (transform.childCount != 0)
            {
                NGUITools.Destroy(transform.GetChild(0));
            }
            SDZGameTableView.Instance.SendCardContain.SetActive(true);
            NGUITools.Destroy(this.gameObject);
            isStart = false;
            return;
        }
        // The chair cycles with the count: with 3 players, count 1 gives chair 1, count 2 gives
        // chair 2 and count 3 gives chair 0.
        ushort qChari = (ushort)(m_Count % Global.CurUserCount);
        int index = GameLogic.GetPlayerNum(qChari);
        GameObject item = Resources.Load("Prefabs/UI/Game/SDZ/GameStartSendCard_Anim") as GameObject;
        item = NGUITools.AddChild(this.gameObject, item);
        item.GetComponent<SendCard>().MoveAnim(index,v3[index], m_Count);
        m_Count++;
	}


    public IEnumerator SetAnimStart()
    {
        yield return new WaitForSeconds(1.3f);
        isStart = true;
    }


}
