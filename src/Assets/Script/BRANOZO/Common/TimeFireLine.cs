/*
 * Drains four border sprites as a countdown. TimerRun resets them and schedules TimeUpdate every
 * 0.05 seconds. TimeUpdate lowers the fill of one side at a time, in the order top, right, bottom,
 * left. It starts a repeating warning sound once the time left falls to warnSec. At zero it stops
 * both repeats, calls the end handler and hides the object. EndInvoke, also reached from the three
 * event handlers, stops a running countdown early without calling the handler.
 */
using UnityEngine;

public class TimeFireLine : MonoBehaviour
{
    public UISprite top;            // Top timer to update
    public UISprite bottom;         // Bottom timer to update
    public UISprite left;           // Left timer to update
    public UISprite right;          // Right timer to update

    private float starttime;        // Total countdown passed in
    private float timeout;          // Time left counter for UI
    private float interval;         // Amount of time per UI panel
    private float fillAmountInterval;   // Amount of fillAmount to decrease per update
    /// <summary>
    /// Seconds left at which the warning sound begins; 0 turns the warning off, and so does a null
    /// _warnSound.
    /// </summary>
    private int _warnSec;
    private string _warnSound;
    /// <summary>
    /// Callback run once when the countdown reaches zero; it is not called when EndInvoke stops the
    /// countdown.
    /// </summary>
    private TimerEndEventHandler timerEndEventHandler;

    void Start()
    {
        this.top.fillAmount = 1;
        this.bottom.fillAmount = 1;
        this.left.fillAmount = 1;
        this.right.fillAmount = 1;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        
    }

    #region Timer Methods
    public delegate void TimerEndEventHandler();
    /// <summary>
    /// Update UI timer for countdown.
    /// </summary>
    /// <param name="timeout">Total amount of countdown</param>
    public void TimerRun(int timeout, TimerEndEventHandler func = null, int warnSec = 0, string warnSound = null)
    {
        this.timeout = timeout;
        this.starttime = timeout;
        this.top.fillAmount = 1f;
        this.top.gameObject.SetActive(true);
        this.bottom.fillAmount = 1f;
        this.bottom.gameObject.SetActive(true);
        this.left.fillAmount = 1f;
        this.left.gameObject.SetActive(true);
        this.right.fillAmount = 1f;
        this.right.gameObject.SetActive(true);
        // Each side covers a quarter of the countdown and is drained in interval / 0.05 ticks: for
        // timeout 20, interval is 5, giving 100 ticks and a fillAmountInterval of 0.01 per tick.
        this.interval = timeout / 4f;
        this.fillAmountInterval = 1f / (this.interval / 0.05f);
        this._warnSec = warnSec;
        this._warnSound = warnSound;
        this.timerEndEventHandler = func;
        this.gameObject.SetActive(true);
        // Cancelling both repeats first lets a second TimerRun restart cleanly instead of running
        // two TimeUpdate schedules at once.
        CancelInvoke("TimeUpdate");
        CancelInvoke("SoundUpdate");
        this.InvokeRepeating("TimeUpdate", 0.0f, 0.05f);
    }

    private void TimeUpdate()
    {
        // With a timeout of 0, the first tick lands here at once, so the handler runs without any
        // fill change.
        if (timeout <= 0)
        {
            //Timeout
            CancelInvoke("TimeUpdate");
            CancelInvoke("SoundUpdate");
            if (timerEndEventHandler != null)
            {
                timerEndEventHandler();
            }
            this.gameObject.SetActive(false);
            return;
        }

        UISprite curSprite = null;
        // The ranges split the countdown into quarters from the top down: for timeout 20, 17
        // seconds left falls in (15, 20] and drains top, while 8 falls in (5, 10] and drains
        // bottom.
        if (timeout > interval * 3 && timeout <= starttime)
        {
            curSprite = this.top;
        }
        if (timeout > interval * 2 && timeout <= interval * 3)
        {
            curSprite = this.right;
        }
        if (timeout > interval && timeout <= interval * 2)
        {
            curSprite = this.bottom;
        }
        if (timeout > 0 && timeout <= interval)
        {
            curSprite = this.left;
        }
        if (curSprite != null)
        {
            curSprite.fillAmount -= this.fillAmountInterval;
        }

        if (_warnSec > 0 && _warnSound != null)
        {
            if (timeout <= _warnSec)
            {
                // The IsInvoking check keeps later ticks from restarting the one-second sound
                // repeat, whose first play happens at once.
                if (!IsInvoking("SoundUpdate"))
                    InvokeRepeating("SoundUpdate", 0f, 1);
            }
        }
        // Time is counted per tick rather than read from the clock, so the countdown follows the
        // invoke schedule.
        timeout -= 0.05f;
    }
    void SoundUpdate()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlaySound(_warnSound);
        }
    }
    void EventOnOperateOver(int opCode, int value)
    {
        EndInvoke();
    }
    void EventOnGameReady()
    {
        EndInvoke();
    }
    void EventOnGameEnd(byte[] data)
    {
        EndInvoke();
    }

    public void EndInvoke()
    {
        // Acts only while a countdown is running, so calling it when idle leaves the object's
        // active state unchanged.
        if (IsInvoking("TimeUpdate"))
        {
            CancelInvoke("TimeUpdate");
            CancelInvoke("SoundUpdate");
            this.gameObject.SetActive(false);
        }
    }

    #endregion
}
