/*
 * Fills a tip dialog's title, problem, solution and button labels and wires its two buttons: exit
 * hides this panel through UIManage, while the confirm button runs whatever handler the caller
 * passes to SetLableInfo.
 */
using UnityEngine;

public class CommonTipManager : MonoBehaviour
{
    public UILabel Title;
    public UILabel Problem;
    public UILabel Solution;
    public UILabel btnName;
    public GameObject btn_Exit;
    public GameObject btn_Sure;

    void Start()
    {
        if (btn_Exit != null)
        {
            UIEventListener.Get(btn_Exit).onClick = this.ExitEvent;
        }
    }

    void Update()
    {

    }

    void ExitEvent(GameObject btn)
    {
        UIManage.Instance.HidePanel(this.gameObject);
    }

    public void SetLableInfo(string title, string problem, string solution, string btnname, UIEventListener.VoidDelegate func)
    {
        Title.text = title;
        Problem.text = problem;
        Solution.text = solution;
        btnName.text = btnname;
        if (btn_Sure != null)
        {
            // Assignment replaces any earlier handler, so repeated calls keep only the latest.
            UIEventListener.Get(btn_Sure).onClick = func;
        }

    }
}
