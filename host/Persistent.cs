// The host doing the engine's part: the objects every scene starts with and keeps across scenes (built in code, as scene assets are not here).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the managers that persist across scenes. Each one gets its own GameObject, its fields are
/// filled in, and only then is it activated. A manager whose static Instance is already set is
/// skipped.
/// </summary>
public static class Persistent
{
    // Every clip the scripts play by name.
    static readonly string[] Sfx = {
        "boss_eye_open", "boss_weapon_on", "enemy_explosion", "enemy_hit", "mine_alarm", "mine_deploy", "mine_explosion",
        "obj_skill_gravity", "planet_explosion", "planet_hit", "planetz_boss_spawn", "planetz_buy_planet", "planetz_get_buff_01",
        "planetz_get_buff_03", "planetz_get_coin", "planetz_get_heart", "planetz_get_key", "planetz_use_key", "planetz_use_shield",
        "podlaser_deploy", "podlaser_laser", "turret_allkill", "turret_cc", "turret_laser_shoot", "turret_missile_shoot",
        "turret_shockwave", "turret_shoot_ghost", "turret_shoot_ice", "turret_venus_chop", "ui_btn_click01", "ui_btn_play",
        "ui_popup_open", "ui_preview_on", "ui_text", "ui_turret_set", "ui_turret_unselect" };

    // The 13 turrets with a recipe (PlayerInfo.GetRecipeName).
    static readonly ETurret[] Recipes = {
        ETurret.BASIC_SINGLE, ETurret.BASIC_MULTI, ETurret.Y, ETurret.RAPID, ETurret.SPLASH, ETurret.LASER, ETurret.MISSILE,
        ETurret.MISSILE_MULTI, ETurret.FREEZER, ETurret.EXPLOSION, ETurret.GHOSTWAVE, ETurret.MINE, ETurret.PODLASER };

    // Each is activated as soon as it is built, so its Awake runs before the next one and before the scene's scripts.
    public static void Create()
    {
        // Each block checks the manager's static Instance first, so a manager that already exists
        // is not built again, and a second call to Create adds only what is missing.
        if (PlayerInfo.Instance == null)
        {
            var go = Build.Go("PlayerInfo", null, typeof(PlayerInfo));
            var info = go.GetComponent<PlayerInfo>();
            // 22 turret icons, 16 planet and 15 moon sprites, each named after its field.
            foreach (var f in typeof(PlayerInfo).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(Sprite)))
                f.SetValue(info, Build.Blank(f.Name));
            // Activation comes only after every Sprite field is filled, so whatever PlayerInfo
            // does on waking already finds its sprites.
            go.SetActive(true);
        }
        if (RecipeDataManager.Instance == null)
        {
            var go = Build.Go("RecipeDataManager", null, typeof(RecipeDataManager));
            // One RecipeData is made per entry of Recipes, in the same order, each with an icon
            // named "recipe_" plus the enum name, e.g. recipe_BASIC_SINGLE for
            // ETurret.BASIC_SINGLE.
            go.GetComponent<RecipeDataManager>().recipeDataList =
                Recipes.Select(t => new RecipeData { targetTurret = t, iconSprite = Build.Blank("recipe_" + t) }).ToArray();
            go.SetActive(true);
        }
        if (AudioManager.Instance == null)
        {
            // The AudioSource is already on the object when AudioManager wakes, so its Awake takes
            // this source through GetComponent instead of adding a second one.
            var go = Build.Go("AudioManager", null, typeof(AudioSource), typeof(AudioManager));
            // With playOnAwake off, the source stays silent when the object is activated, so sound
            // comes only from PlaySFX's PlayOneShot.
            go.GetComponent<AudioSource>().playOnAwake = false;
            // clipList must be filled before the SetActive below, because AudioManager's Awake
            // copies it into its name lookup once; clips added later would never be found by
            // PlaySFX. The field is private, so it is set by name, and that name must match
            // AudioManager's field.
            Build.Set(go.GetComponent<AudioManager>(), "clipList", Sfx.Select(Build.Clip).ToList());
            go.SetActive(true);
        }
        if (BGMManager.Instance == null)
        {
            var go = Build.Go("BGMManager", null, typeof(AudioSource), typeof(BGMManager));
            // The source is present before Awake for the same reason, so BGMManager turns on
            // looping for this source.
            go.GetComponent<AudioSource>().playOnAwake = false;
            // PlayBGM searches this list by clip name and returns without playing for any other
            // name, so this is the only track that can start.
            Build.Set(go.GetComponent<BGMManager>(), "bgmList", new[] { Build.Clip("bgm2") });
            go.SetActive(true);
        }
        if (PublicCanvas.Instance == null)
        {
            // The canvas gets two children, a loading overlay and an achievement popup, each an
            // Image with a Text under it. The three references PublicCanvas uses are set by field
            // name before activation.
            var go = Build.Go("PublicCanvas", null, typeof(RectTransform), typeof(PublicCanvas));
            var loading = Build.Image(go, "LoadingOverlay").gameObject;
            Build.Text(loading, "LoadingText", "LOADING...");
            var popup = Build.Image(go, "AchievementPopup").gameObject;
            Build.Text(popup, "AchievementTitle", "ACHIEVEMENT!");
            var pc = go.GetComponent<PublicCanvas>();
            Build.Set(pc, "loadingObj", loading);
            Build.Set(pc, "achievementObj", popup);
            // This second Text on the popup is created without initial text, and it is the one
            // PublicCanvas receives as achievementText.
            Build.Set(pc, "achievementText", Build.Text(popup, "AchievementText"));
            go.SetActive(true);
        }
        // These three managers get no fields set; they are only built and activated.
        if (ADManager.Instance == null) Build.Go("ADManager", null, typeof(ADManager)).SetActive(true);
        if (IapManager.Instance == null) Build.Go("IapManager", null, typeof(IapManager)).SetActive(true);
        if (SocialPlatformManager.Instance == null) Build.Go("SocialPlatformManager", null, typeof(SocialPlatformManager)).SetActive(true);
    }
}
