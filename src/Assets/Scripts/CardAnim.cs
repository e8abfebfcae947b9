/*
 * Steps a UISprite through numbered frames named prefix plus number, moving one step each time
 * deltaTime seconds have built up; any extra elapsed frames are consumed without being shown.
 */
using UnityEngine;
using LitJson;

public class CardAnim : MonoBehaviour {
	public UISprite sprite;
	public int frame;
	public string prefix;
	public int startFrame;
	private int mCurFrame;
	private float mFrameTime;
	public float deltaTime = 0.1f;
	public int type = 1;
	// Use this for initialization
	void Start () {
		mCurFrame = startFrame; 
	}
	
	// Update is called once per frame
	void Update () {
		mFrameTime += Time.deltaTime;
		int frameJumped = (int) (mFrameTime / deltaTime);
		if(frameJumped > 0)
		{
			if(mCurFrame >= frame)
			{
				prefix = "b_0";
				mCurFrame = startFrame;
			}
			if(mCurFrame == 11)
			{
				mCurFrame = 12;
			}
			sprite.spriteName = prefix + mCurFrame.ToString();
			mFrameTime -= frameJumped * deltaTime;
			mCurFrame ++;
			// Trace with startFrame 1 and prefix b_0: it shows b_01 through b_08, then jumps to 10
			// with prefix b_, skips 11 and shows b_12 onward. Once mCurFrame reaches frame, the
			// sequence restarts from startFrame with prefix b_0.
			if(mCurFrame == 9)
			{
				mCurFrame = 10;
				prefix = "b_";
			}
		}
	}
}
