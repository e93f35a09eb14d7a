/*
 * When the Player-tagged object enters this trigger, the pickup reports its own tag to
 * PickUpController and destroys itself.
 */
using UnityEngine;

public class PickUp : MonoBehaviour {
    private PickUpController _pickUpController;
    private GameObject _player;
	// Use this for initialization
    void Awake()
    {
        _pickUpController = GameObject.FindGameObjectWithTag("PickUpController").GetComponent<PickUpController>();
    }
	void Start () {
        _player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void OnTriggerEnter(Collider other)
    {

        // The match is against the Player-tagged object itself, so a collider on a child of the
        // player does not count.
        if (other.collider.gameObject == _player)
        {
            // The tag becomes the name that GameController switches on, such as "Coins" or
            // "Magnet".
            _pickUpController.PickUpTaken(gameObject.tag);
            Destroy(gameObject);
        }
    }
}
