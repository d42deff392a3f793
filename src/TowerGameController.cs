using UnityEngine;

public class TowerGameController : MonoBehaviour
{
    public Transform jumper;
    public float scrollSpeed = 0.5f;
    private WallSpawner wallSpawner;

    void Start()
    {
        this.wallSpawner = GetComponent<WallSpawner>();
        // The first jumper stands on the floor at the bottom of the view.
        this.wallSpawner.SpawnAtPlatform(this.jumper, new Vector3(0, -this.wallSpawner.height/2));
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.Translate(0, -this.scrollSpeed * Time.deltaTime, 0);
    }

    public void PlayerDeath()
    {
        GameController.setLives(GameController.getLives() - 1);
        // While the game goes on, a new jumper comes onto the ledge nearest the middle.
        if (GameController.isAlive())
        {
            this.wallSpawner.SpawnAtPlatform(this.jumper, Vector3.zero);
        }
    }
}
