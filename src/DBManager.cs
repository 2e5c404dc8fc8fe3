/*
 * Callers reach it through MonoSingleton<DBManager>.ShareInstance. Each service is built once in a
 * property initializer, and getter-only properties keep that one instance for the object's life.
 * Owned records point back to table rows by id, as DyArtifact.st_id leads to an StArtifact or
 * DyCan.st_id to an StCan. The bottom-bar tabs combine the two kinds.
 */
using UnityEngine;

/// <summary>
/// Holds one instance of each table service. The services keep cached bonus values, so every
/// caller must reach them through here.
/// </summary>
public class DBManager : MonoSingleton<DBManager>
{
	/// <summary>
	/// Reward claims save the current player info through this service.
	/// </summary>
	public PlayerInfoService MPlayerInfoDB { get; } = new PlayerInfoService ();
	public DyFarmerService MDyFarmerDB { get; } = new DyFarmerService ();
	public DyEquipmentService MDyEquipmentDB { get; } = new DyEquipmentService ();
	/// <summary>
	/// Besides the records, this holds the value that UpdateTempValueOne refreshes after each
	/// artifact find or upgrade.
	/// </summary>
	public DyArtifactService MDyArtifactDB { get; } = new DyArtifactService ();
	public DyMaterialService MDyMaterialDB { get; } = new DyMaterialService ();
	public DyCanBuffService MDyCanBuffDB { get; } = new DyCanBuffService ();
	public DyCanService MDyCanDB { get; } = new DyCanService ();
	public DyLeaderSkillService MDyLeaderSkillDB { get; } = new DyLeaderSkillService ();
	public DySkillTreeService MDySkillTreeDB { get; } = new DySkillTreeService ();
	public DyPurchaseService MDyPurchaseDB { get; } = new DyPurchaseService ();
	public DySignTaskService MDySignTaskDB { get; } = new DySignTaskService ();
	public DyDailyTaskRewardService MDyDailyTaskRewardDB { get; } = new DyDailyTaskRewardService ();
	public DyDailyTaskService MDyDailyTaskDB { get; } = new DyDailyTaskService ();
	public DyCanMakerService MDyCanMakerDB { get; } = new DyCanMakerService ();
	public DyAchievementService MDyAchievementDB { get; } = new DyAchievementService ();
	public StEquipmentService MStEquipmentDB { get; } = new StEquipmentService ();
	/// <summary>
	/// Can rows and the maker read this table; CanMakerPopup treats its ids as groups of four per
	/// type.
	/// </summary>
	public StCanService MStCanDB { get; } = new StCanService ();
	public StFarmerService MStFarmerDB { get; } = new StFarmerService ();
	public StMaterialService MStMaterialDB { get; } = new StMaterialService ();
	/// <summary>
	/// Also supplies GetValue2, the second effect value at a given level.
	/// </summary>
	public StArtifactService MStArtifactDB { get; } = new StArtifactService ();
	public StLeaderSkillService MStLeaderSkillDB { get; } = new StLeaderSkillService ();
	public StFarmerUpgradeService MStFarmerUpgradeDB { get; } = new StFarmerUpgradeService ();
	public StSkillTreeService MStSkillTreeDB { get; } = new StSkillTreeService ();
	public StFarmerSkillService MStFarmerSkillDB { get; } = new StFarmerSkillService ();
	public StDailyTaskService MStDailyTaskDB { get; } = new StDailyTaskService ();
	public StAchievementService MStAchievementDB { get; } = new StAchievementService ();
	public UpgradeDataService MUpgradeDataDB { get; } = new UpgradeDataService ();
	public UpgradeSkillDataService MUpgradeSkillDataDB { get; } = new UpgradeSkillDataService ();
	public HttpPlayerService MHttpPlayerDB { get; } = new HttpPlayerService ();
	public HttpRankPlayerService MHttpRankPlayerDB { get; } = new HttpRankPlayerService ();
	public GiftDBService MGiftDBService { get; } = new GiftDBService ();
}
