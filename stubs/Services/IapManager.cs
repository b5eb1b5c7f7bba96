// Stand-in for the in-app purchase service (IapManager: store products and restore): headless, written from the project's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IapManager : MonoBehaviour
{
    public static IapManager Instance;

    // Not part of the service: the store answers unpaid unless a test sets this.
    public static bool AnswerPaid;

    // Products paid for in this run that a restore hands back (the store's record; nothing is saved here).
    static readonly HashSet<string> owned = new HashSet<string>();

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    public void BuyNoADS() { Buy("noads"); }

    public void BuyCoffee() { Buy("coffee"); }

    public void BuyGem01() { Buy("gem10"); }

    public void BuyGem02() { Buy("gem45"); }

    public void BuyGem03() { Buy("gem110"); }

    public void MakeAndroidRestore()
    {
        if (!AnswerPaid)
        {
            Console.WriteLine("store: purchase not completed (unpaid)");
            return;
        }
        foreach (string product in owned) Grant(product);
        Console.WriteLine("store: restored " + owned.Count + " product(s)");
    }

    void Buy(string product)
    {
        if (!AnswerPaid)
        {
            Console.WriteLine("store: purchase not completed (unpaid)");
            return;
        }
        if (product == "noads" || product == "coffee") owned.Add(product);
        Grant(product);
        Console.WriteLine("store: purchased " + product);
    }

    static void Grant(string product)
    {
        PlayerInfo info = PlayerInfo.Instance;
        switch (product)
        {
            case "gem10": info.AddGem(10); break;
            case "gem45": info.AddGem(45); break;
            case "gem110": info.AddGem(110); break;
            case "coffee": info.BuyMoon(ESATELLITE.COFFEE); break;
            case "noads":
                info.myData.isRemoveADS = true;
                info.SaveData();
                break;
        }
        if (MainUIManager.Instance != null)
        {
            MainUIManager.Instance.InAppRefresh();
            MainUIManager.Instance.CheckRemoveADS();
        }
    }
}
