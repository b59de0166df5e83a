/// <summary>
/// Lists achievement identifiers with implicit sequential values starting at zero with eNone, so
/// inserting or reordering a member changes the number of every member after it.
/// </summary>
public enum AchievementEnum
{
	eNone,
	
	//performance
	eTrickMaster,
	eSpeedMaster,
	eSupperJumper,
	eOnFire,
	eBestPerformance,

	eTrickMaster2,
    eSpeedMaster2,

    eNonStop,
	eSpinner,
	eAirForce,
    eTrickMaster3,
    eSpeedMaster3,

    eBalanceIsKey,
	eFliper,
	eRailWalker,
    eTrickMaster4,
    eSpeedMaster4,
    eSupperJumper2,
    eOnFire2,
    eEverything,


    eTrickMaster5,
    eSpeedMaster5,
    eNonStop2,
    eSpinner2,
    eShowOff,
    eTrickMaster6,
    eSpeedMaster6,
    eBalanceIsKey2,
    eFliper2,
    eAllRound,

}
