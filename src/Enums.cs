// The game's enums are global: only PlayerInfo imports EnumCollection, so the namespace just has to exist.
namespace EnumCollection
{
}

/// <summary>
/// Turret kinds in the order of PlayerInfo's "item N" icon comments (item 1 = 0).
/// </summary>
public enum ETurret
{
	NONE = -1,
	BASIC_SINGLE,
	BASIC_MULTI,
	LASER,
	DRILL,
	SMITE,
	Y,
	MISSILE_MULTI,
	PUSH,
	SPLASH,
	EMP,
	FREEZER,
	GRAVITY,
	RAPID,
	EXPLOSION,
	MISSILE,
	DAMAGING,
	VENUS,
	SHOCKWAVE,
	MINE,
	FLAMETHROWER,
	PODLASER,
	GHOSTWAVE,
}

/// <summary>
/// Planets in the planet_00..planet_15 order of GameManager.GetPlanetSource.
/// </summary>
public enum EPlanet
{
	PLANET_NORMAL,
	PLANET_BLOOD,
	PLANET_FAST,
	PLANET_SMALL,
	PLANET_BIG,
	PLANET_MERCHANT,
	PLANET_MYWAY,
	PLANET_NOROTATE,
	PLANET_TRIPLETS,
	PLANET_HAVESATELLITE,
	PLANET_NOTURRET,
	PLANET_SOSMALL,
	PLANET_SOBIG,
	PLANET_MANYHEART,
	PLANET_ONEHEART,
	PLANET_DROPGOLD,
	END,
}

/// <summary>
/// Moons in the satellite_00..satellite_14 order of GameManager.GetSatelliteSource.
/// </summary>
public enum ESATELLITE
{
	NORMAL,
	PLANETSCALEDOWN,
	PLANETSPEEDUP,
	PLANETHEARTUP,
	TOOSACHEUP,
	ROTATESPEEDUP,
	SCALEDOUBLE,
	SLOWAURA,
	DROPBONUSCOIN,
	JUSTDOUBLE,
	SHOOTING,
	EMP,
	DESTROY,
	COFFEE,
	LUCKYJACKPOTSHOP,
	END,
}

/// <summary>
/// Achievements in the order of PlayerInfo's check methods.
/// </summary>
public enum EAchievement
{
	KILLENEMY,
	BUYGEMTOTAL,
	COLLECTTOTALGOLD,
	WAVEGOAL,
	INGAMEGOLD,
	NEVERHITWAVEGOAL,
	PLANETWAVEGOAL,
	NEVERENTERSHOPWAVEGOAL,
	HAVEPLANETCOUNT,
	HAVEMOONCOUNT,
	FACEBOOKLIKE,
	BOSSKILLUSEMOON,
	NOHAVETURRETWAVEGOAL,
	SHOPBUYMOON,
	END,
}

public enum EItem
{
	COIN,
	GEM,
	KEY,
	HEART,
}

// Order of Buff's sprite fields.
public enum EBuff
{
	SCALEDOWN,
	FASTSATELLITE,
	LARGEOBJECT,
	SLOWAURA,
	SUPERFAST,
}

// Order of Barrier's sprite fields.
public enum EBarrier
{
	NORMAL,
	DOUBLE,
	FREEZE,
	SLOW,
	BOMB,
}
