/*
 * Shows a win or loss amount. PlayAnimation sets the label text and font, activates the object and
 * scales it to (1, 1, 0) over two seconds. OnComplete then fades it out over one second.
 */
using UnityEngine;
using System.Collections;

public class MoneyNumberAnim : MonoBehaviour {
    public UILabel mLabelMoney;
    public UIFont winFont;
    public UIFont loseFont;
	// Use this for initialization
	void Awake () {
	}
	
	void Start () 
    {
        
	}

    void Update()
    {
    }
    public void PlayAnimation(int money) 
    {
        // Negative amounts already carry a minus sign, and zero or positive ones get a plus: 50
        // shows "+50", -30 shows "-30", 0 shows "+0".
        if (money < 0)
        {
            mLabelMoney.text = money.ToString();
        }
        else
        {
            mLabelMoney.text = "+";
            mLabelMoney.text += money;
        }
        
        // Positive amounts use loseFont and negative ones use winFont; zero keeps whatever font
        // the label already had.
        if (money > 0)
        {
            mLabelMoney.bitmapFont = loseFont;
        }
        else if(money < 0)
        {
            mLabelMoney.bitmapFont = winFont;
        }
        this.gameObject.SetActive(true);
        Hashtable args = new Hashtable();
        args.Add("islocal", true);
        args.Add("time", 2f);
        args.Add("oncomplete", "OnComplete");
        args.Add("scale", new Vector3(1, 1));
        iTween.ScaleTo(this.gameObject, args);
       
    }
    void OnComplete()
    {
        TweenAlpha.Begin(this.gameObject, 1f, 0);
    }

    void Hide()
    {
        NGUITools.Destroy(this.gameObject);
        Resources.UnloadUnusedAssets();
    }
}
