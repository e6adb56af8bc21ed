/*
 * Holds the player's profile, currencies and settings in one lazily created shared instance and
 * moves it between memory, an encrypted PlayerPrefs copy and a server copy. Currency is kept as
 * earned totals plus spent totals, so spending only raises the used counters and the balance is
 * their difference. save writes everything with a digest of ID, name, coin and gem. load checks
 * that digest and falls back to a backup copy. CloudLoad and the server stats path refresh parts
 * of the data through asynchronous callbacks.
 */
using UnityEngine;
using SimpleJSON;
using System;
using System.Globalization;
using GameSecurity;
using ZallaDexLogin;

public class P6Save {
    /// <summary>
    /// Set by CloudLoad and cleared when its callback runs, whether or not the download succeeded.
    /// </summary>
    public static bool cloudLoading = false;
    private static P6Save _instance = null;
    public string playerID = string.Empty;
    public string playerName = string.Empty;
    public string fbID = string.Empty;
    public string googleID = string.Empty;
    public safeInt level = 1;
    public safeInt xp = 0;
    public safeInt coin = 0;
    public safeInt gem = 10;
    public safeInt gunUnlock = 0;
    public safeInt gemUsed = 0;
    public safeInt coinUsed = 0;
    public ShepherdMissionEnum currentMission;
    public safeInt missionProgress = 0;
    public DateTime timeStamp;
    public DateTime saveTime;
    private JSONClass saveJSON = new JSONClass();
    public Action OnSaveComplete;
    public Action OnCurrencyChange;

    public static P6Save instance {
        get {
            if (_instance == null) {
                _instance = new P6Save();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Spendable gems, e.g. gem 10 and gemUsed 3 give 7; realCoin works the same way.
    /// </summary>
    public int realGem { get { return this.gem - this.gemUsed; } }

    public int realCoin { get { return this.coin - this.coinUsed; } }

    /// <summary>
    /// Unknown currencies are never affordable.
    /// </summary>
    public static bool canAfford(ItemCost cost) {
        switch (cost.currency) {
            case InGameCurrency.coin:
                return instance.realCoin >= cost.amount;
            case InGameCurrency.gem:
                return instance.realGem >= cost.amount;
            default:
                return false;
        }
    }

    /// <summary>
    /// Does not call canAfford itself, so callers check first; nothing here stops a balance from
    /// going below zero.
    /// </summary>
    public static void pay(ItemCost cost) {
        switch (cost.currency) {
            case InGameCurrency.coin:
                instance.coinUsed += cost.amount;
                break;
            case InGameCurrency.gem:
                instance.gemUsed += cost.amount;
                break;
        }

        // Fires on every pay, including an unknown currency that changed nothing.
        if (P6Save.instance.OnCurrencyChange != null) {
            P6Save.instance.OnCurrencyChange();
        }
    }

    public static void earnCurrency(InGameCurrency currency, int amount) {
        switch (currency) {
            case InGameCurrency.coin:
                instance.coin += amount;
                break;
            case InGameCurrency.gem:
                instance.gem += amount;
                break;
        }
        if (P6Save.instance.OnCurrencyChange != null) {
            P6Save.instance.OnCurrencyChange();
        }
    }

    /// <summary>
    /// The server performs the XP addition; level and xp only change when its callback arrives.
    /// </summary>
    public static void earnXp(int _xp) {
        GameServer.addXP(_xp, instance.onXpUpdated);
    }

    private void onXpUpdated(string error, string message) {
        // Takes level and xp from the server's playerStats rather than adding locally, then
        // persists them.
        level = GameServer.playerStats["playerLvl"].AsInt;
        xp = GameServer.playerStats["xp"].AsInt;

        save();
    }

    public static void save() {
        // Stores earned totals and used counters as separate fields.
        JSONClass json = new JSONClass();
        json["saveVersion"].AsInt = 1;
        json["playerID"] = instance.playerID;
        json["playerName"] = instance.playerName;
        json["fbID"] = instance.fbID;
        json["googleID"] = instance.googleID;
        json["level"].AsInt = instance.level;
        json["xp"].AsInt = instance.xp;
        json["gunUnlock"].AsInt = instance.gunUnlock;
        json["gemUsed"].AsInt = instance.gemUsed;
        json["coinUsed"].AsInt = instance.coinUsed;
        json["coin"].AsInt = instance.coin;
        json["gem"].AsInt = instance.gem;
        // saveTime records local time, while the stored timeStamp uses server time in MM-dd-yyyy
        // HH:mm:ss, the pattern OnCloudLoadComplete parses.
        instance.saveTime = DateTime.Now;
        json["timeStamp"] = GameServer.ServerTime.ToString("MM-dd-yyyy HH:mm:ss");
        json["sound"].AsFloat = SystemSettings.SettingData.instance.sfxVolume;
        json["music"].AsFloat = SystemSettings.SettingData.instance.musicVolume;
        json["sensitivity"].AsFloat = SystemSettings.SettingData.instance.sensitivity;
        json["lang"] = SystemSettings.SettingData.instance.language;
        json["cloudSave"].AsInt = SystemSettings.SettingData.instance.cloudSave;
        // load recomputes this digest from the stored ID, name, coin and gem and treats a mismatch
        // as a corrupt save.
        json["hash"] = EncryptionHash.Md5Sum(instance.playerID + instance.playerName + instance.coin.ToString() + instance.gem.ToString());
        try {
            // The local copy is encrypted while the upload sends plain JSON; any exception is
            // swallowed, and if encryption throws the upload is skipped.
            PlayerPrefs.SetString("data", StringCipher.Encrypt(json.ToString()));
            GameServer.uploadSave(json.ToString(), instance.OnCloudSaveComplete);
        }
        catch {
        }
    }

    /// <summary>
    /// 雲端Save成功
    /// </summary>
    /// <param name="error"></param>
    /// <param name="message"></param>
    private void OnCloudSaveComplete(string error, string message) {
        if (OnSaveComplete != null) OnSaveComplete();
    }

    public static void CloudLoad() {
        // Runs only when cloud save is set to 1 and a server access token exists.
        if (SystemSettings.SettingData.instance.cloudSave != 1 || ZallaDexLogin.GameServer.AccessToken == null)
            return;

        cloudLoading = true;
        GameServer.downloadSave(instance.OnCloudLoadComplete);
    }

    private void OnCloudLoadComplete(string error, string message) {
        cloudLoading = false;
        // Errors, missing replies and replies under 10 characters leave the current data
        // untouched.
        if (error != null || message == null || message.Length < 10) {
            return;
        }

        JSONClass json = (JSONClass)JSONNode.Parse(message);
        instance.playerID = json["playerID"];
        instance.playerName = json["playerName"];
        instance.gunUnlock = json["gunUnlock"].AsInt;
        instance.gemUsed = json["gemUsed"].AsInt;
        instance.coinUsed = json["coinUsed"].AsInt;

        // lang marks a save that carries settings; without it only IDs, unlocks and used counters
        // are taken.
        if (json["lang"] != null) {
            if (json["timeStamp"] == null)
                instance.timeStamp = GameServer.ServerTime;
            else
                instance.timeStamp = DateTime.ParseExact(json["timeStamp"], "MM-dd-yyyy HH:mm:ss", DateTimeFormatInfo.CurrentInfo);

            SystemSettings.SettingData.instance.sfxVolume = json["sound"].AsFloat;
            SystemSettings.SettingData.instance.musicVolume = json["music"].AsFloat;
            SystemSettings.SettingData.instance.language = json["lang"];
            SystemSettings.SettingData.instance.cloudSave = json["cloudSave"].AsInt;
            if(json["nametag"] != null)
                SystemSettings.SettingData.instance.nametag = json["nametag"].AsInt;
            SystemSettings.SoundSettings.updateVolume();

            this.saveJSON = json;
        }
    }

    /// <summary>
    /// Overwrites level, xp and both currency totals from a server stats object; a null object
    /// changes nothing.
    /// </summary>
    public static void UpdateStats(JSONClass json) {
        if (json == null)
            return;

        instance.level = json["playerLvl"].AsInt;
        instance.xp = json["xp"].AsInt;
        instance.coin = json["coin"].AsInt;
        instance.gem = json["gem"].AsInt;
    }

    /// <summary>
    /// 讀取Save
    /// </summary>
    public static void load() {
        // Without a local save nothing changes and the defaults remain.
        if (!PlayerPrefs.HasKey("data"))
            return;
        
        string json = PlayerPrefs.GetString("data");
        string sjson;
        JSONClass saveJSON = new JSONClass();

        try {
            sjson = StringCipher.Decrypt(json);
            saveJSON = (JSONClass)JSONNode.Parse(sjson);
            // Versioned saves must pass the digest check before being copied to backup; a version
            // of 0 or a missing one is copied to backup unchecked.
            if (saveJSON["saveVersion"].AsInt > 0) {
                instance.playerID = saveJSON["playerID"];
                instance.playerName = saveJSON["playerName"];

                if ((string)saveJSON["hash"] != EncryptionHash.Md5Sum(instance.playerID + instance.playerName + (string)saveJSON["coin"] + (string)saveJSON["gem"]))
                    throw new Exception();

                PlayerPrefs.SetString("backup", json);
            } else
                PlayerPrefs.SetString("backup", json);
        }
        catch {
            // Restores data from backup when the backup decrypts and parses; if that fails, or no
            // backup exists, load returns with nothing applied.
            if (PlayerPrefs.HasKey("backup")) {
                json = PlayerPrefs.GetString("backup");
                try {
                    sjson = StringCipher.Decrypt(json);
                    saveJSON = (JSONClass)JSONNode.Parse(sjson);
                    PlayerPrefs.SetString("data", json);
                }
                catch {
                    return;
                }
            } else
                return;
        }

        // Applied only when the save has a lang field; coin and gem totals are not read here.
        if (saveJSON != null && saveJSON["lang"] != null) {
            instance.playerID = saveJSON["playerID"];
            instance.playerName = saveJSON["playerName"];
            instance.fbID = saveJSON["fbID"];
            instance.googleID = saveJSON["googleID"];
            instance.gunUnlock = saveJSON["gunUnlock"].AsInt;
            instance.gemUsed = saveJSON["gemUsed"].AsInt;
            instance.coinUsed = saveJSON["coinUsed"].AsInt;

            // Keeps both IDs non-null even when the save lacks them.
            if (instance.fbID == null) instance.fbID = string.Empty;
            if (instance.googleID == null) instance.googleID = string.Empty;

            SystemSettings.SettingData.instance.sfxVolume = saveJSON["sound"].AsFloat;
            SystemSettings.SettingData.instance.musicVolume = saveJSON["music"].AsFloat;
            SystemSettings.SettingData.instance.language = saveJSON["lang"];
            SystemSettings.SettingData.instance.sensitivity = saveJSON["sensitivity"].AsFloat;
            SystemSettings.SettingData.instance.cloudSave = saveJSON["cloudSave"].AsInt;

            instance.saveJSON = saveJSON;
        }
    }

    /// <summary>
    /// 調整遊戲速度
    /// </summary>
    public static void SetGameSpeed(float speed) {
        // The argument is an offset from normal speed: 0 gives timeScale 1, 1 gives 2.
        Time.timeScale = speed + 1;
    }

    /// <summary>
    /// 重設Save
    /// </summary>
    public static void Reset() {
        // Replaces the whole instance with defaults, dropping any OnSaveComplete and
        // OnCurrencyChange handlers attached to the old one.
        _instance = new P6Save();
    }
}
