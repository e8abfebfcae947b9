/*
 * Fills one row of the round result. The score is parsed as an int: zero or more shows the
 * positive label with a "+" prefix, so 0 shows "+0", and a negative score shows the negative label
 * with the text as given. A score that does not parse makes int.Parse throw.
 */
using UnityEngine;

public class SDZGameEndItem : MonoBehaviour  {

    public GameObject lb_Name;
    public GameObject lb_ZScore;
    public GameObject lb_FScore;
    
    public void SetInfo(string name, string score)
    {
        lb_Name.GetComponent<UILabel>().text = name;
        if (int.Parse(score) >= 0)
        {
            lb_FScore.SetActive(false);
            lb_ZScore.SetActive(true);
            lb_ZScore.GetComponent<UILabel>().text = "+"+score;
        }
        else
        {
            lb_ZScore.SetActive(false);
            lb_FScore.SetActive(true);
            lb_FScore.GetComponent<UILabel>().text = score;
        }
    }
}
