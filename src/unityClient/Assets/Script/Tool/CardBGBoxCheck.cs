using UnityEngine;

public class CardBGBoxCheck : MonoBehaviour {

	public GameObject UI_Anim;
	
	private bool isAnim;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// 另一个碰撞体进入触发器
	/// </summary>
	/// <param name="other">碰撞体</param>
	private void OnTriggerEnter(Collider other)
	{

		Debug.LogWarning ("--------------碰撞触发");
		// The first trigger enter only arms isAnim, and each later enter shows UI_Anim. Nothing
		// resets isAnim, so exits never re-arm it.
		if (isAnim) {
			UI_Anim.SetActive (true);
		}else {
			isAnim = true;
		}
	}
	
	/// <summary>
	/// 一个碰撞体退出触发器
	/// </summary>
	/// <param name="other">碰撞体</param>
	private void OnTriggerExit(Collider other)
	{
		

		Debug.LogWarning ("--------------碰撞结束");
		
		UI_Anim.SetActive (false);
		
	}
}
