// The host building scene "MainGame" in code (its planets, moons, items, shop, barriers, buffs, effects), because the scene/prefab assets are not here.
using System;
using UnityEngine;

public static class GamePrefabs
{
    // Pick-ups, the shop and the portal are on their own layer, which meets only the default one (the planet):
    // nothing else may collect a coin or enter the portal. Moons, auras and bursts hurt enemies: the fire layer.
    public const int ItemLayer = 13;

    // Assets the scripts load by path; registered once per world.
    public static void RegisterResources()
    {
        if (Resources.Load<GameObject>("Prefabs/Turret/TurretSlot") == null)
        {
            var slot = Build.Prefab("TurretSlot");
            Arsenal.Look(slot, "Model", "turret_slot");
            Resources.Add("Prefabs/Turret/TurretSlot", slot);
        }
        if (Resources.Load<GameObject>("Prefabs/UI/ItemPriceCanvas") == null)
        {
            var canvas = Build.Prefab("ItemPriceCanvas");
            Build.Text(canvas, "PriceText", "x00");
            Resources.Add("Prefabs/UI/ItemPriceCanvas", canvas);
        }
    }

    // ---- planets: (class, slots, hp in half hearts, model size) as PlayerInfo's planet texts say
    public static GameObject[] Planets(GameObject equipParticle, GameObject moon)
    {
        moon = moon ?? Moon(ESATELLITE.NORMAL, typeof(MoonBase));
        var p = new GameObject[16];
        p[0] = Planet(EPlanet.PLANET_NORMAL, typeof(PlanetBase), 3, 6, 1f, equipParticle);
        p[1] = Planet(EPlanet.PLANET_BLOOD, typeof(PlanetBase), 3, 6, 1f, equipParticle);
        Build.Set(p[1].AddComponent<BloodSucker>(), "killIntervalCount", 80);      // "Heal HP Every 80 Kills"
        p[2] = Planet(EPlanet.PLANET_FAST, typeof(PlanetFastFast), 3, 6, 1f, equipParticle); // "Speed +50%"
        p[3] = Planet(EPlanet.PLANET_SMALL, typeof(PlanetBase), 3, 6, 0.8f, equipParticle);
        p[4] = Planet(EPlanet.PLANET_BIG, typeof(PlanetBase), 4, 6, 1.35f, equipParticle);
        p[5] = Planet(EPlanet.PLANET_MERCHANT, typeof(PlanetBase), 3, 6, 1f, equipParticle);
        p[6] = Planet(EPlanet.PLANET_MYWAY, typeof(PlanetMyWay), 1, 6, 1f, equipParticle);   // "Only One Turret"
        p[7] = Planet(EPlanet.PLANET_NOROTATE, typeof(PlanetBase), 3, 6, 1f, equipParticle);
        p[7].GetComponent<PlanetBase>().autoRotatePerSec = 0f;                               // "No Rotation"
        p[8] = Triplets(equipParticle);
        p[9] = Planet(EPlanet.PLANET_HAVESATELLITE, typeof(PlanetHaveSatellite), 3, 6, 1f, equipParticle);
        Build.Set(p[9].GetComponent<PlanetHaveSatellite>(), "satelliteSrc", moon);          // "Has Very Own Moon"
        p[10] = Planet(EPlanet.PLANET_NOTURRET, typeof(PlanetBase), 0, 20, 1f, equipParticle); // "No Turrets ... Has 10 Heart"
        p[11] = Planet(EPlanet.PLANET_SOSMALL, typeof(PlanetBase), 2, 6, 0.6f, equipParticle);
        p[12] = Planet(EPlanet.PLANET_SOBIG, typeof(PlanetSlow), 5, 6, 1.7f, equipParticle);
        p[13] = Planet(EPlanet.PLANET_MANYHEART, typeof(PlanetBase), 3, 16, 1f, equipParticle); // "Has 8 Heart"
        p[14] = Planet(EPlanet.PLANET_ONEHEART, typeof(PlanetSuperFast), 3, 2, 1f, equipParticle); // "Ultra Fast, But Has Only 1 Heart"
        p[15] = Planet(EPlanet.PLANET_DROPGOLD, typeof(PlanetBase), 3, 6, 1f, equipParticle);
        return p;
    }

    // Root: the PlanetBase subclass and a kinematic body (so the child collider's triggers reach it);
    // "Model": sprite and trigger collider (slots sit on its rim); "Slots"; "SatellitePivot".
    static GameObject Planet(EPlanet e, Type type, int slots, int hp, float size, GameObject equipParticle)
    {
        var go = Build.Prefab("Planet_" + e.ToString().Substring(7), type);
        go.tag = "Planet";
        Arsenal.Body(go);
        var model = Arsenal.Look(go, "Model", "planet_" + ((int)e).ToString("D2"), size).gameObject;
        model.tag = "Planet";
        var pb = go.GetComponent<PlanetBase>();
        pb.collider2D = Build.Circle<CircleCollider2D>(model, 1f);
        pb.slotCount = slots;
        pb.hpMax = hp;
        Build.Set(pb, "hpNow", hp);
        Build.Set(pb, "slotsTrans", Build.Child(go, "Slots").transform);
        Build.Set(pb, "equipParticleSrc", equipParticle);
        Build.Child(go, "SatellitePivot");
        return go;
    }

    // Three small bodies, each on its own turning pivot with one slot.
    static GameObject Triplets(GameObject equipParticle)
    {
        var go = Planet(EPlanet.PLANET_TRIPLETS, typeof(PlanetTriplets), 3, 6, 1f, equipParticle);
        var pt = go.GetComponent<PlanetTriplets>();
        pt.collider2D.radius = 1.3f;
        var slots = go.transform.FindChild("Slots").gameObject;
        var pivots = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            float a = (90f + 120f * i) * Mathf.Deg2Rad;
            var pivot = Build.Child(slots, "Triplet " + i);
            pivot.transform.localPosition = new Vector3(Mathf.Cos(a), Mathf.Sin(a), 0f) * 0.8f;
            Arsenal.Look(pivot, "Model", "planet_triplet", 0.6f);
            var spawn = Build.Child(pivot, "Spawn " + i);
            spawn.transform.localPosition = new Vector3(0f, 0.6f, 0f);
            pivots[i] = pivot.transform;
            pt.spawnList.Add(spawn.transform);
        }
        pt.slotTransArr = pivots;
        return go;
    }

    // ---- moons (satellite_00..14), each with its own kinematic body so its triggers stay its own
    public static GameObject[] Moons(GameObject emp, GameObject allKill)
    {
        var m = new GameObject[15];
        m[0] = Moon(ESATELLITE.NORMAL, typeof(MoonBase));
        m[1] = Moon(ESATELLITE.PLANETSCALEDOWN, typeof(MoonBuffScaleDown));   // "Planet Scale -10%": 0.9
        m[2] = Moon(ESATELLITE.PLANETSPEEDUP, typeof(MoonBuffSpeedUp));       // "+10%": 0.1
        m[3] = Moon(ESATELLITE.PLANETHEARTUP, typeof(MoonHeartUp));           // "+1 heart": 2
        m[4] = Moon(ESATELLITE.TOOSACHEUP, typeof(MoonBuffTooSaCheUp));       // "+10%": 0.1
        m[5] = Moon(ESATELLITE.ROTATESPEEDUP, typeof(MoonSuperFastRotate));
        m[6] = Moon(ESATELLITE.SCALEDOUBLE, typeof(MoonDoubleScale));
        m[7] = Moon(ESATELLITE.SLOWAURA, typeof(MoonBuffSlowAura));
        Build.Set(m[7].GetComponent<MoonBuffSlowAura>(), "startScale", 0.5f);   // aura radius 2.5 around the planet
        m[8] = Moon(ESATELLITE.DROPBONUSCOIN, typeof(MoonDropCoin));          // "2% Coin Drop"
        m[9] = Moon(ESATELLITE.JUSTDOUBLE, typeof(MoonJustDouble));
        Build.Set(m[9].GetComponent<MoonJustDouble>(), "moonSrc", Moon(ESATELLITE.JUSTDOUBLE, typeof(MoonBase), "Satellite_TWIN"));
        m[10] = Moon(ESATELLITE.SHOOTING, typeof(MoonShooting));
        m[11] = Moon(ESATELLITE.EMP, typeof(MoonEMP));                        // "Every 15Sec"
        Build.Set(m[11].GetComponent<MoonEMP>(), "empObjSrc", emp);
        m[12] = Moon(ESATELLITE.DESTROY, typeof(MoonDestroyer));              // "Every 60Sec"
        Build.Set(m[12].GetComponent<MoonDestroyer>(), "destroyerAllKillObjSrc", allKill);
        m[13] = Moon(ESATELLITE.COFFEE, typeof(MoonCoffee));
        m[14] = Moon(ESATELLITE.LUCKYJACKPOTSHOP, typeof(MoonBase));
        return m;
    }

    static GameObject Moon(ESATELLITE e, Type type, string name = null)
    {
        var go = Build.Prefab(name ?? "Satellite_" + e, type);
        go.layer = Arsenal.FireLayer;
        Arsenal.Body(go);
        Arsenal.Look(go, "Model", "moon_" + ((int)e).ToString("D2"), 0.6f);
        Build.Circle<CircleCollider2D>(go, 0.35f);
        go.GetComponent<MoonBase>().moonType = e;
        return go;
    }

    // An EMP pulse (moon and turret): stops the enemies it touches for a moment, then goes.
    public static GameObject Emp()
    {
        var go = Build.Prefab("EMP", typeof(EMP), typeof(Arsenal.Expire));
        go.layer = Arsenal.FireLayer;
        Arsenal.Look(go, "Model", "emp", 6f);
        Build.Circle<CircleCollider2D>(go, 3f);
        return go;
    }

    public static GameObject AllKill()
    {
        var go = Build.Prefab("ALLKILL", typeof(ALLKILL), typeof(Animator));
        go.layer = Arsenal.FireLayer;
        Arsenal.Look(go, "Model", "allkill", 20f);
        Build.Circle<CircleCollider2D>(go, 20f);
        return go;
    }

    // ---- items: root with the Item script and a trigger collider, "Model" with the sprite
    static T ItemOn<T>(GameObject go, string sprite, float radius) where T : Item
    {
        var item = go.AddComponent<T>();
        Build.Circle<CircleCollider2D>(go, radius);
        Arsenal.Look(go, "Model", sprite);
        go.tag = "Item";
        go.layer = ItemLayer;
        return item;
    }

    // Pooled field drops (coin, gem, key, heart).
    public static GameObject Item(EItem e)
    {
        var go = Build.Prefab(e == EItem.COIN ? "Coin" : e == EItem.GEM ? "Gem" : e == EItem.KEY ? "Key" : "Heart");
        switch (e)
        {
            case EItem.COIN:
                var coin = ItemOn<Coin>(go, "coin", 0.3f);
                Build.Set(coin, "normal", Build.Blank("coin"));
                Build.Set(coin, "middle", Build.Blank("coin_5"));
                Build.Set(coin, "high", Build.Blank("coin_10"));
                break;
            case EItem.GEM: ItemOn<Gem>(go, "gem", 0.35f); break;
            case EItem.KEY: ItemOn<Key>(go, "key", 0.35f); break;
            default: ItemOn<Heart>(go, "heart", 0.35f); break;
        }
        return go;
    }

    // A shop item in the scene: inactive until GameManager lays out the shop.
    public static T ShopItem<T>(GameObject parent, string name, int price, GameObject priceCanvas, bool isShopItem = true) where T : Item
    {
        var item = ItemOn<T>(Build.Go(name, parent), name, 0.6f);
        item.isShopItem = isShopItem;
        item.itemPrice = price;
        Build.Set(item, "shopCanvasSrc", priceCanvas);
        if (item is Barrier)
            foreach (var f in new[] { "barrierNormal", "barrierDouble", "barrierFreeze", "barrierSlow", "barrierBomb" })
                Build.Set(item, f, Build.Blank(f));
        if (item is Buff)
            foreach (var f in new[] { "buffScaleDown", "buffSateLLite", "buffLargeObject", "buffSlowAura", "buffSuperfast" })
                Build.Set(item, f, Build.Blank(f));
        return item;
    }

    // ---- barriers on the planet: a BarrierBase shell that releases its burst when it takes a hit
    public static GameObject Barrier(string name, Type burst, bool influenceBoss)
    {
        var obj = Build.Prefab(name + "Burst", burst);
        obj.layer = Arsenal.FireLayer;
        Arsenal.Look(obj, "Model", name + "_burst");
        Build.Circle<CircleCollider2D>(obj, 0.5f);                 // grows to scale 10: radius 5
        obj.GetComponent<BarrierObjBase>().isInfluenceBoss = influenceBoss;
        var go = Build.Prefab(name, typeof(BarrierBase));
        Arsenal.Look(go, "Model", name, 2.6f);
        Build.Set(go.GetComponent<BarrierBase>(), "barrierObjSrc", obj);
        return go;
    }

    // Slow aura around the planet (buff, start buff, moon); radius 5 at scale 1.
    public static GameObject SlowAura()
    {
        var go = Build.Prefab("SlowAura", typeof(SlowAura));
        go.layer = Arsenal.FireLayer;
        Arsenal.Body(go);
        Arsenal.Look(go, "Model", "slow_aura", 10f);
        Build.Circle<CircleCollider2D>(go, 5f);
        return go;
    }

    // ---- UI message prefabs (RectTransform roots, instantiated under the canvas)
    public static GameObject NumMessage()
    {
        var go = Build.Prefab("UI_GetNum", typeof(RectTransform), typeof(UI_GetNumAnimation));
        Build.Set(go.GetComponent<UI_GetNumAnimation>(), "numText", Build.Text(go, "NumText"));
        return go;
    }

    public static GameObject TurretMessage()
    {
        var go = Build.Prefab("UI_GetTurret", typeof(RectTransform), typeof(UI_GetTurretAnimation));
        var ui = go.GetComponent<UI_GetTurretAnimation>();
        Build.Set(ui, "iconImage", Build.Image(go, "TurretIcon"));
        Build.Set(ui, "nameText", Build.Text(go, "GetTurretText"));
        return go;
    }

    public static GameObject RecipeMessage()
    {
        var go = Build.Prefab("UI_RecipeMessage", typeof(RectTransform), typeof(UI_RecipeMessage));
        var ui = go.GetComponent<UI_RecipeMessage>();
        Build.Set(ui, "iconImage", Build.Image(go, "RecipeIcon"));
        Build.Set(ui, "messageText", Build.Text(go, "RecipeText"));
        return go;
    }
}
