/*
 * Shakes a camera by jittering its viewport rect for a fixed time. shakeCamera only sets a flag,
 * and Update does the work until the timer runs out. Update then restores the full-screen rect and
 * the defaults.
 */
using UnityEngine;

public class CameShake : MonoBehaviour {

	/// <summary>
	/// 抖动时间
	/// </summary>
	private float shakeTime;

	/// <summary>
	/// 抖动次数
	/// </summary>
	private float fps = 20.0f;

	private float frameTime;

	/// <summary>
	/// 抖动幅度
	/// </summary>
	private float shakeDelta = 0.02f;

	/// <summary>
	/// 摄像机
	/// </summary>
	public Camera cam;

	bool isshakeCamera;

	/// <summary>
	/// Points at whichever component ran Awake last.
	/// </summary>
	public static CameShake Instance{
		get{ return _instance;}
	}

	private static CameShake _instance;

	void Awake(){
		_instance = this;
	}

	// Use this for initialization
	void Start () {
		isshakeCamera = false;
		shakeTime = 1;
		fps = 20f;
		// Starting frameTime at 0.03 with fps 20 means the first jump comes after about 0.02 s.
		// Later jumps come every 0.05 s.
		frameTime = 0.03f;
		shakeDelta = 0.02f;
	}

	void OnDestroy(){
		isshakeCamera = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(isshakeCamera){
			if (shakeTime > 0)
			{
				shakeTime -= Time.deltaTime;

				// Resetting shakeTime to 1 and the other values here lets the next shakeCamera
				// call run a fresh one-second shake.
				if (shakeTime <= 0)
				{
					cam.rect = new Rect(0, 0, 1, 1); 
					isshakeCamera = false;
					shakeTime = 1;
					fps = 20f;
					frameTime = 0.03f;
					shakeDelta = 0.02f;
				}
				else
				{
					frameTime += Time.deltaTime;
					
					if (frameTime > 1.0 / fps)
					{
						frameTime = 0;
						// Each axis gets a random offset in [-0.02, 0.02] of the viewport. For
						// example, Random.value 0.75 gives 0.02 * (−1 + 1.5) = 0.01.
						cam.rect = new Rect(shakeDelta * (-1.0f + 2.0f * UnityEngine.Random.value),
						                    shakeDelta * (-1.0f + 2.0f * UnityEngine.Random.value), 
						                    1,
						                    1);
					}
				}
			}
		}
	}

	/// <summary>
	/// Calling this during a shake does not extend it; the remaining time is kept.
	/// </summary>
	public void shakeCamera(){
		isshakeCamera = true;
	}
}
