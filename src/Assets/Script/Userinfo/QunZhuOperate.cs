/*
 * Acts as a tab control. Each button in btnGroup is paired by index with the panel at the same
 * index in panelHroup, and the exit button destroys the whole object.
 */
using UnityEngine;
using LitJson;
public class QunZhuOperate : MonoBehaviour {
    public GameObject[] btnGroup;
    public GameObject[] panelHroup;
    public GameObject btn_Exit;
	// Use this for initialization
	void Start () {
        for(int i=0;i<btnGroup.Length;i++)
        {
            UIEventListener.Get(btnGroup[i]).onClick = BtnOnClick;
        }
        UIEventListener.Get(btn_Exit).onClick = BtnExitOnClick;
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    private void BtnOnClick(GameObject go)
    {
        // Both arrays are read with the same index, so panelHroup needs at least as many entries
        // as btnGroup. The clicked tab gets common_btn_1 and its panel; the others get
        // common_btn_2 and are hidden.
        for (int i = 0; i < btnGroup.Length;i++ )
        {
            if(go == btnGroup[i])
            {
                btnGroup[i].GetComponent<UISprite>().spriteName = "common_btn_1";
                panelHroup[i].SetActive(true);
                continue;
            }
            btnGroup[i].GetComponent<UISprite>().spriteName = "common_btn_2";
            panelHroup[i].SetActive(false);
        }
    }


    //关闭
    private void BtnExitOnClick(GameObject btn)
    {
        NGUITools.Destroy(gameObject);     
    }
}
