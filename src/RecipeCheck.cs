/*
 * Decides which turret recipes the planet's docked turrets meet and announces the changes. Check
 * counts the docked turret types and tests a fixed list of rules into reserveActiveRecipe. It
 * compares that set with activeRecipe from the previous call to find recipes newly met and no
 * longer met. It then replaces activeRecipe and switches the matching docked turrets on or off,
 * each with a floating icon. IsRecipeSuccess answers from the most recent Check.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecipeCheck : MonoBehaviour
{
    /// <summary>
    /// Count per turret type for the current Check, rebuilt from scratch on each call.
    /// </summary>
    Dictionary<ETurret, int> dicTurret = new Dictionary<ETurret, int>();
    public void Check()
    {
        List<ETurret> equipList = GameManager.Instance.planet.GetEquipTurretList();
        dicTurret.Clear();
        foreach(var turret in equipList)
        {
            if(dicTurret.ContainsKey(turret))
                dicTurret[turret]++;
            else
                dicTurret.Add(turret, 1);
        }

        // 1. 새로 레시피가 성립된다면 (레시피 리스트에 있으나 reserveActiveRecipe에 있으나)
        // 2. 레시피가 성립되지 않는다면 (reserveActiveRecipe엔 있으나 레시피 리스트에 없으나)

        // 현재 레시피 성립된 것들        
        reserveActiveRecipe.Clear();
        reserveRemoveRecipe.Clear();
        reserveNewActiveRecipe.Clear();

        // =========================================================================
        // 레시피 조합 리스트
        // =========================================================================

        if(GetCount(ETurret.BASIC_SINGLE) >= 3)
        {
            // Each recipe is keyed by a turret type that is itself one of its ingredients; this
            // one needs three BASIC_SINGLE turrets, while the others need one of each listed type.
            reserveActiveRecipe.Add(ETurret.BASIC_SINGLE);
        }

        // Counts are checked independently, so one turret can help meet several recipes at once.
        // One BASIC_SINGLE, one DRILL and one BASIC_MULTI meet this rule; adding GRAVITY and
        // SPLASH also meets the SPLASH rule with the same BASIC_SINGLE.
        if(GetCount(ETurret.BASIC_SINGLE) >= 1 && GetCount(ETurret.DRILL) >= 1 && GetCount(ETurret.BASIC_MULTI) >= 1)
        {
            reserveActiveRecipe.Add(ETurret.BASIC_MULTI);
        }

        if(GetCount(ETurret.VENUS) >= 1 && GetCount(ETurret.EMP) >= 1 && GetCount(ETurret.Y) >= 1)
        {
            reserveActiveRecipe.Add(ETurret.Y);
        }

        if(GetCount(ETurret.BASIC_MULTI) >= 1 && GetCount(ETurret.PUSH) >= 1 && GetCount(ETurret.RAPID) >= 1)
        {
            reserveActiveRecipe.Add(ETurret.RAPID);
        }

        if(GetCount(ETurret.BASIC_SINGLE) >= 1 && GetCount(ETurret.GRAVITY) >= 1 && GetCount(ETurret.SPLASH) >= 1)
        {
            reserveActiveRecipe.Add(ETurret.SPLASH);
        }

        if(GetCount(ETurret.DRILL) >= 1 && GetCount(ETurret.RAPID) >= 1 && GetCount(ETurret.LASER) >= 1)
        {
            reserveActiveRecipe.Add(ETurret.LASER);
        }

        if(GetCount(ETurret.BASIC_SINGLE) >= 1 && GetCount(ETurret.MISSILE) >= 1 && GetCount(ETurret.VENUS) >= 1 && GetCount(ETurret.PUSH) >= 1)
        {
            reserveActiveRecipe.Add(ETurret.MISSILE);
        }

        if(GetCount(ETurret.BASIC_SINGLE) >= 1 && GetCount(ETurret.MISSILE_MULTI) >= 1 && GetCount(ETurret.RAPID) >= 1 && GetCount(ETurret.Y) >= 1)
        {
            reserveActiveRecipe.Add(ETurret.MISSILE_MULTI);
        }

        if(GetCount(ETurret.GRAVITY) >= 1 && GetCount(ETurret.FREEZER) >= 1 && GetCount(ETurret.FLAMETHROWER) >= 1 && GetCount(ETurret.PUSH) >= 1)
        {
            reserveActiveRecipe.Add(ETurret.FREEZER);
        }

        if(GetCount(ETurret.SPLASH) >= 1 && GetCount(ETurret.EMP) >= 1 && GetCount(ETurret.EXPLOSION) >= 1)
        {
            reserveActiveRecipe.Add(ETurret.EXPLOSION);
        }

        if(GetCount(ETurret.GHOSTWAVE) >= 1 && GetCount(ETurret.FREEZER) >= 1 && GetCount(ETurret.SPLASH) >= 1)
        {
            reserveActiveRecipe.Add(ETurret.GHOSTWAVE);
        }

        if(GetCount(ETurret.MINE) >= 1 && GetCount(ETurret.VENUS) >= 1 && GetCount(ETurret.SPLASH) >= 1)
        {
            reserveActiveRecipe.Add(ETurret.MINE);
        }

        if(GetCount(ETurret.MINE) >= 1 && GetCount(ETurret.LASER) >= 1 && GetCount(ETurret.PODLASER) >= 1)
        {
            reserveActiveRecipe.Add(ETurret.PODLASER);
        }

        // Recipes met last time but not now are set to be switched off.
        foreach(var turretType in activeRecipe)
        {
            if(reserveActiveRecipe.Contains(turretType) == false)
            {
                reserveRemoveRecipe.Add(turretType);
            }
        }

        // Recipes met now but not last time are newly active.
        foreach(var turretType in reserveActiveRecipe)
        {
            if(activeRecipe.Contains(turretType) == false)
            {
                reserveNewActiveRecipe.Add(turretType);
            }
        }

        // reserve-> 실제 레시피로 교체
        activeRecipe.Clear();
        foreach(var turretType in reserveActiveRecipe)
        {
            activeRecipe.Add(turretType);
            // Called for every met recipe on each check, not only for new ones.
            PlayerInfo.Instance.ClearRecipe(turretType);
        }

        // Icons stack upward 0.8 units apart from the planet's position. Each docked turret of a
        // changed type gets its own icon, so three BASIC_SINGLE turrets gaining their recipe show
        // icons at heights 0, 0.8 and 1.6.
        int index = 0;
        Vector3 worldUIPos = GameManager.Instance.planet.transform.position;
        List<ETurret> turrets = GameManager.Instance.planet.GetEquipTurretList();
        foreach(KeyValuePair<TurretBase, int> kp in GameManager.Instance.planet.equipTurretList)
        {
            // Turrets whose recipe state did not change are left as they are.
            if(reserveNewActiveRecipe.Contains(kp.Key.myTurretType))
            {
                kp.Key.RecipeOn();
                var myTurretType = kp.Key.myTurretType;
                Vector3 uiPos = worldUIPos + new Vector3(0f, 0.8f * index, 0f);
                UIManager.Instance.WorldRecipeIconMessage(uiPos, myTurretType, false, index);
                index++;
            }
            else if(reserveRemoveRecipe.Contains(kp.Key.myTurretType))
            {
                kp.Key.RecipeOff();
                var myTurretType = kp.Key.myTurretType;
                Vector3 uiPos = worldUIPos + new Vector3(0f,  0.8f * index, 0f);
                UIManager.Instance.WorldRecipeIconMessage(uiPos, myTurretType, true, index);
                index++;
            }
        }
    }

    public bool IsRecipeSuccess(ETurret turretType)
    {
        // False for every type before the first Check.
        return activeRecipe.Contains(turretType);
    }

    /// <summary>
    /// Recipes met as of the last Check; the next Check compares against this set.
    /// </summary>
    HashSet<ETurret> activeRecipe = new HashSet<ETurret>();
    HashSet<ETurret> reserveRemoveRecipe = new HashSet<ETurret>();
    HashSet<ETurret> reserveActiveRecipe = new HashSet<ETurret>();
    HashSet<ETurret> reserveNewActiveRecipe = new HashSet<ETurret>();
    
    

    /// <summary>
    /// Returns 0 for any type that is not docked.
    /// </summary>
    public int GetCount(ETurret turrType)
    {
        if(dicTurret.ContainsKey(turrType))
            return dicTurret[turrType];
        else
            return 0;
    }
}
