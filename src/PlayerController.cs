using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Spawns the chosen car and applies power-ups, collisions and braking to it.
/// </summary>
public class PlayerController : MonoBehaviour {

    private TrafficController _trafficController;
    private GameController _gameController;
    private GameObject _player;
    public GameObject[] PlayerCars;

    public GameObject PhoenixParticleEffect;
    public GameObject RocketParticleEffect;
    public GameObject MultipleRocketParticleEffect;
    private Helper _helper;
    private int _scoreMultipliers;
    // Use this for initialization

    void Awake()
    {
        // Runs first so the Player-tagged car exists before the Player tag lookup.
        InstantiatePlayerCar();
        _helper = new Helper();
        _trafficController = GameObject.FindGameObjectWithTag("TrafficController").GetComponent<TrafficController>();
        _player = GameObject.FindGameObjectWithTag("Player");
        _gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }
	void Start () {
        _player = GameObject.FindGameObjectWithTag("Player");
	}

    public void InstantiatePlayerCar()
    {
            // The saved index must be in range for PlayerCars; with nothing saved it is 0.
            GameObject gO = Instantiate(PlayerCars[PlayerPrefs.GetInt("Car Number")], new Vector3(0, 1, 0), Quaternion.identity) as GameObject;
            gO.GetComponent<DemoCarMechanics>().TurnLeft = GameObject.FindGameObjectWithTag("Steer Left").guiTexture;
            gO.GetComponent<DemoCarMechanics>().TurnRight = GameObject.FindGameObjectWithTag("Steer Right").guiTexture;
            Camera.main.GetComponent<SmoothFollowCSharp>().target = gO.transform;
    }

	// Update is called once per frame
	void Update () {
        
	}

    public void AIDestructionInitiated()
    {
        // Turns off collisions on the player car; AIDestroyed turns them back on 1.2 seconds
        // later.
        _player.GetComponent<DemoCarMechanics>().CanAllowCollisions = false;

    }

    public IEnumerator AIDestroyed()
    {
        Camera.main.GetComponent<SmoothFollowCSharp>().target = _player.transform;    // Return focus back to player camera
        Camera.main.GetComponent<SmoothFollowCSharp>().IsDestroyed = false;           // disable shaky small camera distance
        // Returns to normal speed before the wait, so the 1.2 seconds run at full time.
        Time.timeScale = 1;
        yield return new WaitForSeconds(1.2f);
        _player.GetComponent<DemoCarMechanics>().CanAllowCollisions = true;
       
    }

    public void CollisionOccured(string colliderName, GameObject parentGo)
    {
        _trafficController.PlayerCollided(colliderName, parentGo);
        // The game over screen follows two scaled seconds later.
        StartCoroutine(_gameController.PlayerDead());
       
    }
    public void TrafficCarSmashed()
    {
      
        _gameController.TrafficCarSmashed();
    }
    public void StopPlayerMovement()
    {
        DemoCarMechanics carControl = _player.GetComponent<DemoCarMechanics>();       // Get car mechanics script
        carControl.MaxTorque = 0;                                                       // Set MotorForce to 0
        // Half speed gives the crash slow motion; PlayerDead sets it back to 1.
        Time.timeScale = 0.5f;
        _trafficController.CanGenerateTraffic = false;
    }

    /// <summary>
    /// Receives message from GameController
    /// Activates Speed Booster for the player
    /// </summary>
    public void ActivateSpeedBooster()
    {
        DemoCarMechanics carControl = _player.GetComponent<DemoCarMechanics>();           // Get car mechanics script
        carControl.IsTurboSpeedOn = true;                                                 // Mark Turbo Speed to TRUE
        // Each boost multiplies MaxSpeed by 1.6 again, so two boosts in a row give 2.56.
        carControl.MaxSpeed = carControl.MaxSpeed * 1.6f;                                 // Set up cars max speed
        carControl.MaxTorque = 500;                                                       // Set MotorForce to 500
        carControl.rigidbody.AddForce(Vector3.forward * 120000, ForceMode.Impulse);       // Add forward impulse to speed up the car
        // Freezing X and Z rotation keeps the car from flipping during the impulse.
        carControl.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        carControl.MaxTurnMobile = .5f;
        StartCoroutine(carControl.DeactivateSpeedBooster());
    }

    /// <summary>
    /// Send current distance value to GameController
    /// </summary>
    /// <param name="distance">Current distance</param>
    public void ScoreChanged(int distance)
    {
        _gameController.ScoreUpdated(distance);
    }

    /// <summary>
    /// Method for activating Bomb from powerup list. Take players BombDamageArea and find if there are any Traffic Cars inside. If yes, disable them.
    /// </summary>
    public void ActivateBomb()
    {

        // Find the GameObject in hierarchy
        GameObject bombTarget = _helper.ReturnWantedChild(_player, "Bomb Target");                          // Field

        DemoCarMechanics carControl = _player.GetComponent<DemoCarMechanics>();                                     // Get player_controller DemoCarMechanics script


        if (bombTarget != null)
        {
            // The 100-unit radius catches every collider, not only traffic, so the tag check below
            // filters them.
            Collider[] coll = Physics.OverlapSphere(bombTarget.transform.position, 100f);                           // Find all colliders around the field

            foreach (Collider c in coll)
            {
                if (c.tag == "Traffic")                                                                     // if tag is traffic
                {
                    // Works on the root because the tagged collider can be a child of the car.
                    Transform root = c.transform.root;                                                              // Get root transform
                    // The rotation is set just before the object is destroyed.
                    root.transform.rotation = Quaternion.Euler(0f,0f,180f);
                    carControl.CreateExplosion(root.transform.position, carControl.TrafficCarExplosion); // Create Explosion
                    Destroy(root.gameObject);                                                                       // Destroy Game object
                }
            }
        }

    }


    public void ActivatePhoenix()
    {
        // Find the GameObject in hierarchy
        GameObject bombTarget = _helper.ReturnWantedChild(_player, "Bomb Target");

        GameObject gO = Instantiate(PhoenixParticleEffect, new Vector3(bombTarget.transform.position.x, 
                                                                       bombTarget.transform.position.y, 
                                                                       bombTarget.transform.position.z),
                                                                       bombTarget.transform.rotation) as GameObject;
        gO.transform.parent = _player.transform;
        // Target can be null when no traffic is within 100 units.
        gO.GetComponent<EffectSettings>().Target = FindPhoenixTarget(bombTarget);
        gO.GetComponent<EffectSettings>().MoveSpeed = 100;
        gO.GetComponent<EffectSettings>().MoveDistance = 10000;
        gO.GetComponent<EffectSettings>().ExplosionEffect = _player.GetComponent<DemoCarMechanics>().TrafficCarExplosion;
    }
    private GameObject FindPhoenixTarget(GameObject phoenixTarget)
    {
        // Searches around a point 10 units ahead of the target on z; returns the first traffic
        // hit, not the nearest.
        Collider[] coll = Physics.OverlapSphere(new Vector3(phoenixTarget.transform.position.x,
                                                                       phoenixTarget.transform.position.y,
                                                                       phoenixTarget.transform.position.z + 10), 100);

        foreach (Collider c in coll)
        {
            if (c.tag == "Traffic")                                                                     // if tag is traffic
            {

                return c.gameObject;
            }
        }
        return null;
    }
    public void ActivateRocket()
    {
        // Needs a child named or tagged "Rocket Target" for the spawn position.
        GameObject rocketTarget = _helper.ReturnWantedChild(_player, "Rocket Target");
        Instantiate(RocketParticleEffect,
                                        new Vector3(rocketTarget.transform.position.x,
                                                    rocketTarget.transform.position.y,
                                                    rocketTarget.transform.position.z), Quaternion.identity);

    }
    private GameObject FindRocketTarget(GameObject rocketTarget)
    {
        Collider[] coll = Physics.OverlapSphere(new Vector3(rocketTarget.transform.position.x, 
                                                            rocketTarget.transform.position.y , 
                                                            rocketTarget.transform.position.z + 10), 100);

        foreach (Collider c in coll)
        {
            if (c.tag == "Traffic")                                                                     // if tag is traffic
            {
                // Clearing the tag stops the same car being picked by a later search.
                c.tag = "Untagged";                                                                     
                return c.gameObject;
            }
        }
        return null;
    }


    /// <summary>
    /// Activate Magnet from pickup list
    /// </summary>
    public void ActivateMagnet()
    {
        // A CoinAttractor must sit somewhere under the player car.
        CoinAttractor cA = _player.GetComponentInChildren<CoinAttractor>();
        cA.IsMagnetEnabled = true;
        StartCoroutine(cA.DisableMagnet());

    }

    /// <summary>
    /// Activate Score Multiplier
    /// </summary>
    public IEnumerator ActivateScoreMultiplier()
    {
        Debug.Log("Got Score Multiplier");
        _scoreMultipliers++;
        _player.GetComponent<DemoCarMechanics>().IsScoreMultiplierEnabled = true;
        // A second multiplier during the five seconds starts its own timer; only the last timer
        // to end clears the flag.
        yield return new WaitForSeconds(5f);
        if (--_scoreMultipliers == 0) _player.GetComponent<DemoCarMechanics>().IsScoreMultiplierEnabled = false;
    }
    public void ApplyBrake()
    {
        StartCoroutine(_player.GetComponent<DemoCarMechanics>().Brake());
      
    }
}
