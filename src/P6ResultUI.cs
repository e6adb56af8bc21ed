/*
 * Shows the round result and, when the player releases a press on this panel, reports three stats
 * to the server, waits for all three callbacks or 30 seconds, credits coins locally and resets the
 * game. The saving flag, the callback counter and the timer advanced in Update are shared state
 * that the coroutine reads and then clears.
 */
using UnityEngine;
using System.Collections;
using ZallaDexLogin;

public class P6ResultUI : MonoBehaviour {

    private const float TIMEUP = 30f;
    public UILabel winLabel;
    public UILabel zombieNums;
    public selectableItem item;
    private bool saving = false;
    private int saveCompNum = 0;
    private float timeUsed = 0f;

    private void OnEnable() {
        hudController.changeCursorMode(cursorMode.Selection);
        if (GameMain.Instance.isWin) {
            this.winLabel.text = "WIN";
        }
        else {
            this.winLabel.text = "LOSE";
        }
        this.zombieNums.text = GameMain.Instance.zombieKilled.ToString();
    }

    /// <summary>
    /// Acts on release only; while saving is set, further presses are ignored until backToTitle
    /// finishes.
    /// </summary>
    private void OnPress(bool pressed) {
        if (pressed)
            return;
        if (this.saving)
            return;
        this.saving = true;
        GameServer.statsQuery(new StatsQuery(StatsAction.earn, "roomPassed", GameMain.Instance.roomPassed), saveComplete);
        GameServer.statsQuery(new StatsQuery(StatsAction.earn, "zombieKilled", GameMain.Instance.zombieKilled), saveComplete);
        // Coins are 100 per kill, e.g. 7 kills give 700, the same amount credited locally in
        // backToTitle.
        GameServer.statsQuery(new StatsQuery(StatsAction.earn, "coin", GameMain.Instance.zombieKilled * 100), saveComplete);
        StartCoroutine(backToTitle());
    }

    /// <summary>
    /// Counts every callback, whether or not it carries an error.
    /// </summary>
    private void saveComplete(string error, string message) {
        ++this.saveCompNum;
    }

    private IEnumerator backToTitle() {
        // Checks once per frame until three callbacks have arrived or timeUsed reaches TIMEUP.
        while (this.saveCompNum < 3 && this.timeUsed < TIMEUP)
            yield return null;
        P6Save.earnCurrency(InGameCurrency.coin, GameMain.Instance.zombieKilled * 100);
        this.saveCompNum = 0;
        this.timeUsed = 0f;
        this.saving = false;
        hudController.changeCursorMode(cursorMode.CrossHair);
        GameMain.Instance.reset();
    }

    private void Awake() {
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (this.saving)
            this.timeUsed += Time.deltaTime;
	}
}
