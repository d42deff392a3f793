/*
 * Grows an endless column of platforms inside a fixed width-by-height box centred on the origin.
 * Start lays a temporary floor row, then stacks platforms until the newest lies outside the box.
 * Update adds one platform per frame while the newest is still inside. Each platform is placed
 * relative to lastPlatform. Children sinking below the box are destroyed, and losing the player
 * reports a death.
 */
using UnityEngine;

public class WallSpawner : MonoBehaviour
{
    public Transform floor;
    public Transform platform;
    /// <summary>
    /// Newest platform; each spawn is placed above it and then replaces it.
    /// </summary>
    private Transform lastWall;
    private Transform lastPlatform;
    private Bounds cameraBounds;
    public Transform[] powerUps;
    public float width = 9;
    public float height = 10;
    public float cullHeight = 3;
    public float minPlatformDist = 1.5f;
    public float maxPlatformDist = 2.5f;
    public float powerUpSpawnChance = 0.25f;
    public float spawnUnderChance = 0.25f;
    public float maxSpread = 3;
    public float maxOverlap = 0.5f;

    //Is another 3D object intersecting the camera
    //Or is it completely off screen
    private bool OnCamera(Transform other)
    {
        return other.GetComponent<Renderer>().bounds.Intersects(cameraBounds);
    }

    private void SpawnPlatform()
    {
        var worldSpace = platform.GetComponent<SpriteRenderer>().bounds;
        var parentWorldSpace = lastPlatform.GetComponent<SpriteRenderer>().bounds;
        Vector3 position;
        float spread, overlap;

        // Redraws random positions until the gap to the previous platform is at most maxSpread and
        // the covered fraction of it is at most maxOverlap.
        do
        {
            position = new Vector3((Random.value - 0.5f) * width,
                lastPlatform.position.y + Random.Range(minPlatformDist, maxPlatformDist));
            
            //Calculate possible overlap and spread
            var pL = position.x - worldSpace.extents.x;
            var pR = position.x + worldSpace.extents.x;

            //If spawned too early left of parent, spread is too big
            if (pR < parentWorldSpace.min.x)
            {
                spread = parentWorldSpace.min.x - pR;
            }
            //If spawned too early right of parent, spread is too big
            else if (pL > parentWorldSpace.max.x)
            {
                spread = pL - parentWorldSpace.max.x;
            }
            else
            {
                spread = 0;
            }

            //If spawned left-of but overlapping platform
            //if move right not too much overlap
            if (pR < parentWorldSpace.max.x && pR > parentWorldSpace.min.x)
            {
                // Example: the parent spans -1 to 1 and a platform of half-width 0.5 lands at x
                // -0.8, so pR is -0.3 and overlap is 0.7, or 0.35 of the parent, which passes a
                // maxOverlap of 0.5.
                overlap = pR - parentWorldSpace.min.x;
            }
            //if move left not too much overlap
            else if (pL < parentWorldSpace.max.x && pL > parentWorldSpace.min.x)
            {
                overlap = parentWorldSpace.max.x - pL;
            }
            else
            {
                overlap = 0;
            }

            overlap /= parentWorldSpace.size.x;
        } while (overlap > maxOverlap || spread > maxSpread);

        var tr = Instantiate(platform, position, Quaternion.identity, transform);
        // The power-up goes on the previous platform, not the new one, and above it only when
        // Random.value exceeds spawnUnderChance; none appear within a second of game start.
        if (Random.value < powerUpSpawnChance && Time.time - GameController.gameStartTimeStamp > 1)
        {
            var pw = Random.Range(0, powerUps.Length);
            SpawnAtPlatform(powerUps[pw], lastPlatform.position, Random.value > spawnUnderChance);
        }

        lastPlatform = tr;
    }

    //Find the closest platform to pos
    //Then return the platform
    Bounds FindGoodPlatform(Vector3 pos)
    {
        // Ranks tagged children by vertical distance, then by horizontal distance; with no tagged
        // child an empty Bounds at the origin is returned.
        var closestPosDif = Mathf.Infinity;
        var closestHorDif = Mathf.Infinity;
        var closest = new Bounds();
        foreach(Transform ch in transform)
        {
            if (ch.CompareTag("towerplatform"))
            {
                var chDif = Mathf.Abs(ch.position.y - pos.y);
                var horDist = Mathf.Abs(ch.position.x - pos.x);
                if (chDif < closestPosDif || (chDif == closestPosDif && horDist < closestHorDif))
                {
                    closest = ch.GetComponent<Renderer>().bounds;
                    closestPosDif = chDif;
                    closestHorDif = horDist;
                }
            }
        }
        return closest;
    }

    public void SpawnAtPlatform(Transform spawnObject, Vector3 preferredPos, bool above = true)
    {
        var pos = preferredPos;
        var closest = FindGoodPlatform(pos);
        
        pos.x = closest.center.x;
        pos.y = above ? closest.max.y : closest.min.y;

        var s = spawnObject.GetComponent<Renderer>().bounds;
        
        // Offsets by half the object's height so it rests on, or hangs under, the platform edge.
        Instantiate(spawnObject, pos + (above ? 1 : -1) * new Vector3(0, s.extents.y), Quaternion.identity, transform);
    }

    void Start()
    {
        cameraBounds = new Bounds(new Vector3(0, 0), new Vector3(width, height));
        var size = floor.GetComponent<Renderer>().bounds.size;
        // The first tile is centred on the left edge with its bottom on the box bottom; width 9
        // and tile width 2 give six tiles, centred from -4.5 to 5.5.
        var p = new Vector3(-width/2, -height/2 + size.y/2);
        while (p.x < width/2 + size.x)
        {
            lastPlatform = Instantiate(floor, p, Quaternion.identity, transform);
            p.x += size.x;
            Destroy(lastPlatform.gameObject,5.5f);
        }

        do
        {
            SpawnPlatform();
        } while (OnCamera(lastPlatform));
    }

    // Update is called once per frame
    void Update()
    {
        if (OnCamera(lastPlatform))
        {
            SpawnPlatform();
        }
        
        foreach (Transform child in transform)
        {
            //When child is very low, destroy it
            var s = child.position;
            // Culls once the top edge is below the box bottom minus cullHeight, which is -8 for
            // height 10 and cullHeight 3; Destroy waits until the end of the frame, so this loop
            // is unaffected.
            if (s.y + child.GetComponent<Renderer>().bounds.size.y/2 < -height/2 - cullHeight)
            { 
                Destroy(child.gameObject);
                if(child.CompareTag("Player"))
                    GetComponent<TowerGameController>().PlayerDeath();
            }
        }
    }
}
