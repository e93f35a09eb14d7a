/*
 * String constants for the tags and object names that scripts look up, grouped as controllers,
 * game elements and wheels. Because they are const, they are read through the type name and need
 * no Tags instance in the scene.
 */
using UnityEngine;

public class Tags : MonoBehaviour {

	#region GameControllerTypes
	
	/// <summary>
	/// The tag or object name used to locate each controller; for example, PathGenerator is found
	/// by object name.
	/// </summary>
	public const string gameController = "GameController";
	public const string playerController = "PlayerController";
	public const string trafficController = "TrafficController";
	public const string powerUpController = "PowerUpController";
	public const string guiController ="GuiController";
	public const string pickUpController = "PickUpController";
	public const string levelController = "LevelController";
	public const string enemyController = "EnemyController";
	public const string audioController = "AudioController";
	public const string pathGenerator = "PathGenerator";
	
	#endregion
	
	
	#region GameElementsTypes
	
	/// <summary>
	/// These match the literal tags checked by the movement, pickup, tile and wall scripts.
	/// </summary>
	public const string player="Player";
	public const string traffic="Traffic";
	public const string playerChasis="Chasis";
	public const string enemy="Enemy";
	public const string cameraCollisionEffectPosition = "CameraEffectPosition";
	
	public const string powerUpBomb="Bomb";
	public const string powerUpRocketLauncher="RocketLauncher";
	public const string powerUpBoost="SpeedBooster";
	public const string powerUpPhoenix="Phoenix";
	
	public const string pickUpCoins ="Coins";
	public const string pickUpCoinsBonus ="CoinsBonus";
	public const string pickUpScoreMultiplier = "ScoreMultiplier";
	public const string pickUpMagnet = "Magnet";
	
	#endregion
	
	#region WheelTypes
	
	/// <summary>
	/// The front wheel values match the tags used to find the front wheel colliders in
	/// PlayerManuever and TestGameObject.
	/// </summary>
	public const string frontRightWheel ="FrontRight";
	public const string frontLeftWheel = "FrontLeft";
	public const string rearRightWheel = "RearRight";
	public const string rearLefhtWheel = "RearLeft";
		
	public const string steerRight="Steer Right";
	public const string steerLeft="Steer Left";
	
	#endregion
}
