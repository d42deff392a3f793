using UnityEngine;

public class SpaceGameManager: MonoBehaviour
{
	public static SpaceGameManager instance;

	/// <summary>
	/// Top right corner of the space view; the bottom left is its negative.
	/// </summary>
	public Vector3 ScreenPosMax;
	public GameObject shipPrefab;
	public GameObject[] powerupPrefabs;
	/// <summary>
	/// One flag for each of powerupPrefabs: true once that kind has dropped in this cycle.
	/// </summary>
	public bool[] spawnedPowerupPrefabs;

	void Awake()
	{
		SpaceGameManager.instance = this;
		this.spawnedPowerupPrefabs = new bool[this.powerupPrefabs.Length];
	}

	// Use this for initialization
	void Start()
	{
		Instantiate( this.shipPrefab );
	}
}
