/*
 * Moves one light point. Start places it at a random local X and Y inside the start ranges, then
 * StartAnima moves it straight to a random Y in the end range, keeping X, while shrinking it to
 * 0.2 scale. When the move ends, OnComplete hands it back to UIManage.HidePrefabs.
 */
using UnityEngine;
using System.Collections;

public class LightPoint : MonoBehaviour
{
    public float StartRangeX = 0;
    public float StartRangeX1 = 0;
    public float StartRangeY = 0;
    public float StartRangeY1 = 0;
    public float EndRangeY = 0;
    public float EndRangeY1 = 0;
    /// <summary>
    /// Duration in seconds of the move and shrink, not a speed: larger values are slower.
    /// </summary>
    public float MoveSpeed = 0;

    // Use this for initialization
    void Start()
    {
        float rangeX = Random.Range(this.StartRangeX, this.StartRangeX1);
        float rangeY = Random.Range(this.StartRangeY, this.StartRangeY1);
        // Z is kept, so only the point's place in the plane changes.
        this.transform.localPosition = new Vector3(rangeX, rangeY, this.transform.localPosition.z);
        this.StartAnima();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {

    }

    public void StartAnima()
    {
        float rangeY = Random.Range(this.EndRangeY, this.EndRangeY1);
        Vector3 pos = new Vector3(this.transform.localPosition.x, rangeY, this.transform.localPosition.z);
        Hashtable args = new Hashtable();
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("time", this.MoveSpeed);
        args.Add("islocal", true);
        args.Add("position", pos);
        args.Add("oncomplete", "OnComplete");
        args.Add("oncompletetarget", this.gameObject);
        iTween.MoveTo(this.gameObject, args);
        // Runs over the same time as the move, so the point reaches 0.2 scale just as it arrives.
        iTween.ScaleTo(this.gameObject, new Vector3(0.2f, 0.2f, 0.2f), this.MoveSpeed);
    }
    void OnComplete()
    {
        UIManage.Instance.HidePrefabs(this.gameObject);
    }
}
