/*
 * Plays a numbered sprite-frame loop. It sets sprite.spriteName to prefix plus the current frame
 * number and steps one frame whenever at least deltaTime seconds have built up. When m_isDelete is
 * set, it destroys its GameObject at the end of a cycle.
 */
using UnityEngine;

public class Anim : MonoBehaviour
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

    // Use this for initialization
    void Start()
    {
        mCurFrame = startFrame;
    }

    // Update is called once per frame
    void Update()
    {
        mFrameTime += Time.deltaTime;
        // Only one frame advances per Update however much time has built up: with deltaTime 0.1
        // and 0.25 built up, colCount is 2, one frame is shown and 0.2 is removed, leaving 0.05.
        int colCount = (int)(mFrameTime / this.deltaTime);
        if (colCount > 0)
        {
            // Frames startFrame through frame - 1 are shown; reaching frame wraps back to
            // startFrame.
            if (this.mCurFrame >= this.frame)
            {
                if (m_isDelete)
                {
                    NGUITools.Destroy(this.gameObject);
                }
                this.mCurFrame = this.startFrame;
            }
            this.sprite.spriteName = this.prefix + this.mCurFrame.ToString();
            this.mFrameTime -= colCount * this.deltaTime;
            this.mCurFrame += 1;
        }
    }
}
