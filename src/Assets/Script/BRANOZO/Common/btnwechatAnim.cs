/*
 * Uses the same frame stepping as Anim, but each time a cycle wraps it shows startFrame and then
 * pauses for two seconds before playing on.
 */
using UnityEngine;
using System.Collections;

public class btnwechatAnim : MonoBehaviour
{

    public UISprite sprite;
    public float deltaTime = 0.1f;
    public int type = 1;
    public int frame;
    public string prefix;
    public int startFrame;
    public bool m_isDelete;


    int mCurFrame;
    float mFrameTime;
    /// <summary>
    /// Cleared at the end of a cycle and set again by setStarAnim after two seconds. While it is
    /// false, Update returns before adding time, so no time builds up during the pause.
    /// </summary>
    private bool isStarAnim = true;

    // Use this for initialization
    void Start()
    {
        mCurFrame = startFrame;
    }

    // Update is called once per frame
    void Update()
    {
      
        if (!isStarAnim)
        {
            return;
        }
       
        mFrameTime += Time.deltaTime;
        int colCount = (int)(mFrameTime / this.deltaTime);
        if (colCount > 0)
        {
            if (this.mCurFrame >= this.frame)
            {
                if (m_isDelete)
                {
                    NGUITools.Destroy(this.gameObject);
                }
                this.mCurFrame = this.startFrame;
                isStarAnim = false;
                // The lines below still run in this Update, so startFrame is shown during the
                // pause and playback resumes at startFrame + 1.
                StartCoroutine(setStarAnim());
            }
            this.sprite.spriteName = this.prefix + this.mCurFrame.ToString();
            this.mFrameTime -= colCount * this.deltaTime;
            this.mCurFrame += 1;
        }
    }
    IEnumerator setStarAnim()
    {
        yield return new WaitForSeconds(2f);
        isStarAnim = true;
    }
}
