using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The values kept on the device between runs, in PlayerPrefs: account token and nickname, best
/// score, and the receipts not yet accepted by the server (each receipt holds commas, so the list
/// is kept one receipt a line).
/// </summary>
public class SaveData {

    private static SaveData pIns = null;

    public static SaveData ins()
    {
        if (pIns == null)
        {
            pIns = new SaveData();
        }
        return pIns;
    }

    public string SaveToken
    {
        get { return PlayerPrefs.GetString("Token", string.Empty); }
        set { PlayerPrefs.SetString("Token", value); }
    }

    public string SaveNickname
    {
        get { return PlayerPrefs.GetString("Nickname", string.Empty); }
        set { PlayerPrefs.SetString("Nickname", value); }
    }

    public float SaveBestScore
    {
        get { return PlayerPrefs.GetFloat("BestScore", 0); }
        set { PlayerPrefs.SetFloat("BestScore", value); }
    }

    List<string> Receipts()
    {
        string saved = PlayerPrefs.GetString("Receipts", string.Empty);
        return saved == string.Empty ? new List<string>() : new List<string>(saved.Split('\n'));
    }

    public void SaveReceipts(string receipt)
    {
        List<string> receipts = Receipts();
        receipts.Add(receipt);
        PlayerPrefs.SetString("Receipts", string.Join("\n", receipts));
    }

    public void RemoveReceipts(string receipt)
    {
        List<string> receipts = Receipts();
        receipts.Remove(receipt);
        PlayerPrefs.SetString("Receipts", string.Join("\n", receipts));
    }

    public bool CheckReceiptInList(string receipt)
    {
        return Receipts().Contains(receipt);
    }
}
