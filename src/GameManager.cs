/*
 * Builds the endless track. A coroutine spawns a tile every 0.1 seconds while this object has 20
 * or fewer children, steering each tile by a random left or right step and rotating it 45 degrees
 * per step about Z. SpawnCube picks the tile prefab and places it along Z, using a gap that
 * depends on the previous and current prefab. It also tags the tile with a pickup by writing the
 * ChildCheck preference. Update schedules pickups and special tiles by tile count: it raises a
 * flag when spawnCount reaches a random target, and the next SpawnCube or PlatformRandom consumes
 * that flag. The class also keeps the saved Lives count and the life icons in step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

public class GameManager : MonoBehaviorHelper
{

    public bool DEBUG;
    
    public Color currentPlatformColor;

    /// <summary>
    /// Tile prefabs indexed by PlatformRandom's result; SpawnCube's gap table covers indices 0 to
    /// 6.
    /// </summary>
    public GameObject[] cubes;
    /// <summary>
    /// One entry per spawned tile, -1 or +1, recording each random step the coroutine took.
    /// </summary>
    public List<int> SpawnCubes;
    private CanvasManager canvasManager;

    //A random position to spawn our cubes
    private int positionCube = 0;
    /// <summary>
    /// World Z of the most recently placed tile; each later tile is placed at this value plus a
    /// gap.
    /// </summary>
    private float CubeZ;

    /// <summary>
    /// Starts at 1 and grows by one after each spawn, so it equals the tiles placed plus one. Every
    /// target below is measured against it.
    /// </summary>
    private int spawnCount = 1;

    /// <summary>
    /// Prefab index of the last tile, used as the row when looking up the next gap.
    /// </summary>
    private int previousPrefab;
    private int prefabCall;

    /// <summary>
    /// One shared generator; the steps, prefabs and all the schedule draws below come from it.
    /// </summary>
    private System.Random rand = new System.Random();

    /// <summary>
    /// Latches the spawnCount check in Update so that it fires only once.
    /// </summary>
    private bool startAdding;

    /// <summary>
    /// A slow or fast tile is due when spawnCount equals this value. It only grows, each time set 5
    /// to 9 tiles after the later of its own previous value and spawnCount.
    /// </summary>
    public float slowTileCheck = 20;
    /// <summary>
    /// Same rule as slowTileCheck. Update nudges slowTileCheck up by one whenever the two are
    /// equal.
    /// </summary>
    public float fastTileCheck = 20;

    // --------------------------------------------- new pack
    public float coinScoreCheck;
   /// <summary>
   /// Target spawnCount for the next pickup of each kind. Update compares these to spawnCount for
   /// equality; they only ever hold whole numbers, so the float comparison matches exactly.
   /// </summary>
   public float jetScoreCheck;
    // HEALTH PACK
    public float healthScoreCheck;

    // BOOL
    public bool coinInitialize;
    /// <summary>
    /// Set by Update when that pickup is due and cleared by SpawnCube when it assigns the pickup to
    /// a tile. While it is set, Update does not reschedule that kind.
    /// </summary>
    public bool jetInitialize;
    public bool healthInitialize;

    /// <summary>
    /// Set by Update when a special tile is due; PlatformRandom clears it when it returns prefab 3
    /// or 4.
    /// </summary>
    public bool slowTileInitialize;
    public bool fastTileInitialize;

    /// <summary>
    /// True while a target for that kind is pending. It is cleared when the target is reached, so
    /// the next target gets drawn.
    /// </summary>
    public bool addNewCoin;
    public bool addNewJet;
    public bool addNewHealth;
    public bool addSlowTile;
    public bool addFastTile;

    // --------------------------------------------- life

    public GameObject Life1;
    /// <summary>
    /// Gameplay and menu life icons. UseOneLife hides the pair whose number equals the life count
    /// before the loss.
    /// </summary>
    public GameObject Life2;
    public GameObject Life3;
    public GameObject Life4;
    public GameObject Life5;

    public GameObject Life1Menu;
    public GameObject Life2Menu;
    public GameObject Life3Menu;
    public GameObject Life4Menu;
    public GameObject Life5Menu;

    public bool gameStarted;

    /// <summary>
    /// Every tile SpawnCube instantiates is appended here.
    /// </summary>
    public List<GameObject> GameCubes;

    /// <summary>
    /// Set true by SpawnCube when it assigns the matching pickup to a tile.
    /// </summary>
    public bool coinSpawnCheck;
    public bool healthpackSpawnCheck;
    public bool jetpackSpawncheck;
    public bool slowTileSpawn;
    public bool fastTileSpawn;




    public int GetPlayerLife()
    {
        // ----------------------------------------------- get life from playerpref
        return PlayerPrefs.GetInt("Lives");

    }

    /// <summary>
    /// Writes Lives and saves at once so the value survives a quit.
    /// </summary>
    public void SetPlayerLife(int l)
    {
        // ----------------------------------------------- start life for new game
        PlayerPrefs.SetInt("Lives", l);
        
        // ----------------------------------------------- set up prefs
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Takes one life, hides the icon pair for the life just lost and saves. Example: 3 lives
    /// becomes 2, so Life3 and Life3Menu are hidden. A result outside 0 to 4 hides nothing but is
    /// still saved.
    /// </summary>
    public void UseOneLife()
    {
        int currentLife = GetPlayerLife();
        currentLife -= 1;
        PlayerPrefs.SetInt("Lives", currentLife);

        if (currentLife == 4)
        {
            Life5.gameObject.SetActive(false);
            Life5Menu.gameObject.SetActive(false);
        }

        else if (currentLife == 3)
        {
            Life4.gameObject.SetActive(false);
            Life4Menu.gameObject.SetActive(false);
        }

        else if (currentLife == 2)
        {
            Life3.gameObject.SetActive(false);
            Life3Menu.gameObject.SetActive(false);
        }

        else if (currentLife == 1)
        {
            Life2.gameObject.SetActive(false);
            Life2Menu.gameObject.SetActive(false);
        }

        else if (currentLife == 0)
        {
            Life1.gameObject.SetActive(false);
            Life1Menu.gameObject.SetActive(false);
        }

        // The count was already written above; this call writes it again and saves.
        SetPlayerLife(currentLife);

    }



/// <summary>
/// Must run before the coroutine spawns anything. It empties both lists, resets the Z origin, caps
/// the frame rate at 30 and draws first pickup targets. Update overwrites those targets whenever
/// its addNew flag for that kind is false.
/// </summary>
void Start()
    {

        canvasManager = GameObject.Find("Canvas").GetComponent<CanvasManager>();

		SpawnCubes.Clear ();
        GameCubes.Clear();

        startAdding = false;

        previousPrefab = 0;
        CubeZ = 10.06f;
        
        Application.targetFrameRate = 30;
        
        System.GC.Collect();

        // -------------------------------------------------- coin packet
        coinScoreCheck = CoinTimerRandom();

        // -------------------------------------------------- fuel packet
        jetScoreCheck = FuelTimerRandom();

        // -------------------------------------------------- health
        healthScoreCheck = HealthTimerRandom();



        
        StartCoroutine(CoroutSpawnCube());
    }

    void Update()
    {

        // --------------------------------------------- spawncount > 5 --- will spawn so that first tile doesnt fade in

        if (startAdding == false)
        {
            // spawnCount passes 5 after the fifth tile. The latch then keeps this block from
            // running again.
            if (spawnCount > 5)
            {
                gameStarted = true;

                startAdding = true;
            }
        }


        if (gameStarted == true)
        {

            // Pickup scheduling picks a target a random number of tiles ahead and raises the flag
            // when spawnCount reaches it. Example: at spawnCount 12 a draw of 3 gives a target of
            // 15, and reaching 15 flags the next tile for a coin. The coroutine spawns at most one
            // tile per frame, so Update sees every value of spawnCount and equality is enough.
            if(coinInitialize == false)
            {
                if(addNewCoin == false)
                {
                    coinScoreCheck = spawnCount + CoinTimerRandom();
                    addNewCoin = true;
                }

                
                if (coinScoreCheck == spawnCount)
                {
                    addNewCoin = false;
                    coinInitialize = true;



                }
            }

            if(jetInitialize == false)
            {
                if (addNewJet == false)
                {
                    jetScoreCheck = spawnCount + FuelTimerRandom();
                    addNewJet = true;
                }

                if (jetScoreCheck == spawnCount)
                {
                    addNewJet = false;

                    jetInitialize = true;
                }
            }

            // ----------------------------------------------- health
            int playerLife = PlayerPrefs.GetInt("Lives");
            int lifeSlot = PlayerPrefs.GetInt("LifeSlots");

            // Health packs are scheduled and flagged only while the saved Lives is below
            // LifeSlots.
            if (playerLife < lifeSlot)
            {
                if(healthInitialize == false)
                {
                    if (addNewHealth == false)
                    {
                        healthScoreCheck = spawnCount + HealthTimerRandom();
                        addNewHealth = true;
                    }
                    if (healthScoreCheck == spawnCount)
                    {
                        addNewHealth = false;
                        healthInitialize = true;
                    }
                }
            }


            // -----------------------------------------------------------------------------------------------slow tile initialize

            if(slowTileInitialize == false)
            {
                if (addSlowTile == false)
                {
                    // Unlike the pickups, this counts from the later of the old target and spawnCount.
                    // From the default 20, the first target is 25 to 29.
                    slowTileCheck = Mathf.Max(slowTileCheck, spawnCount) + SlowTileSpawn();
                    addSlowTile = true;
                }
                // Being due only raises the flag. PlatformRandom turns it into a slow tile only
                // when Tutorial is 1 and spawnCount exceeds 30.
                if (slowTileCheck == spawnCount)
                {
                    addSlowTile = false;

                    slowTileInitialize = true;



                }
            }
            



            // -------------------------------------------------------------------------------------fast tile initialize

            if(fastTileInitialize == false)
            {
                if (addFastTile == false)
                {
                    fastTileCheck = Mathf.Max(fastTileCheck, spawnCount) + FastTileSpawn();
                    addFastTile = true;
                }
                if (fastTileCheck == spawnCount)
                {
                    addFastTile = false;

                    fastTileInitialize = true;



                }
            }
            

            // Pushes one target back by a tile when two match, so slow and fast tiles, and coin,
            // jetpack and health, are not due on the same tile.
            if (slowTileCheck == fastTileCheck)
            {
                slowTileCheck += 1;
            }

            if (coinScoreCheck == jetScoreCheck)
            {
                jetScoreCheck += 1;
            }

            if (coinScoreCheck == healthScoreCheck)
            {
                healthScoreCheck += 1;
            }

            // Runs after the coin comparison, so health can be pushed twice in one frame. Example:
            // coin 40, jet 41 and health 40 becomes health 41, then 42.
            if (jetScoreCheck == healthScoreCheck)
            {
                healthScoreCheck += 1;
            }


        }
    }

    /// <summary>
    /// Instantiates one tile, places it, assigns its pickup and returns its transform; the caller
    /// sets the rotation. The first tile sits at a fixed Z chosen by prefab. Every later tile sits
    /// at CubeZ plus a gap looked up from the previousPrefab and prefabCall pair. A tile gets at
    /// most one pickup: coin wins over jetpack and jetpack over health, and the losing kinds stay
    /// flagged for later tiles.
    /// </summary>
    public Transform SpawnCube(int pos)
    {
        prefabCall = PlatformRandom();

        // Clears the due flag once a special tile is picked, which lets Update schedule the next
        // one.
        if (prefabCall == 3) 
        {
            slowTileInitialize = false;
        }

        else if (prefabCall == 4)
        {
            fastTileInitialize = false;
        }


        // If it is the first prefab to spawn, I change my z position
        if (spawnCount == 1)
        {
            // Create a cube and I assign the index
            GameObject cube = Instantiate(cubes[prefabCall]);

            // If the prefab spawned is this one, Z position will be 10.06f
            if (prefabCall == 0)
            {
                // First tile only: CubeZ is set absolutely here rather than added to.
                CubeZ = 10.06f;
            }

            // If the prefab spawned is this one, Z position will be 10.63f
            else if (prefabCall == 1)
            {
                CubeZ = 10.63f;
            }

            // If the prefab spawned is this one, Z position will be 11.23f
            else if (prefabCall == 2)
            {
                CubeZ = 11.23f;
            }

            // These to will spawn in the same position
            else if (prefabCall == 3)
            {
                CubeZ = 11.23f;
            }
            // These to will spawn in the same position
            else if (prefabCall == 4)
            {
                CubeZ = 11.23f;
            }

            // If the prefab spawned is this one, Z position will be 12.11f
            else if (prefabCall == 5)
            {
                CubeZ = 12.11f;
            }

			else if(prefabCall == 6)
			{
				CubeZ = 12.11f;
			}

            // ----------------------------------------------- coin spawn
            if (coinInitialize == true)
            {
                coinSpawnCheck = true;

                // ----------------------------------- set pref child check
                PlayerPrefs.SetInt("ChildCheck", 1);

                coinInitialize = false;
                
            }

            // ----------------------------------------------- Jet pack spawn
            else if (jetInitialize == true)
            {
                jetpackSpawncheck = true;

                // ----------------------------------- set pref
                PlayerPrefs.SetInt("ChildCheck", 2);

                jetInitialize = false;
               
            }

            else if (healthInitialize == true)
            {
                healthpackSpawnCheck = true;

                // ---------------------------------- set pref
                PlayerPrefs.SetInt("ChildCheck", 3);

                healthInitialize = false;
                

            }

            else
            {
                // Unity runs Start on the new tile's scripts after this call, not inside
                // Instantiate. So a Start that reads ChildCheck, as ChildChecker's does, sees the
                // value written here; 0 means no pickup.
                PlayerPrefs.SetInt("ChildCheck", 0);
            }

            Transform cubeT = cube.transform;

            // The world position is set right after this, so the tile lands at (0, 0, CubeZ)
            // whatever this object's transform is.
            cubeT.SetParent(transform, true);

            cubeT.position = new Vector3(0.0f, 0.0f, CubeZ);

            positionCube = pos;
            // Incremented before naming, so the first tile is named 2 and the second 3.
            spawnCount++;

            //I put the count in the name, I restyle the name
            cubeT.name = spawnCount.ToString();

            // Called once the position is final and before the coroutine sets the rotation.
            cubeT.GetComponent<AnimationCube>().DoPosition();

            previousPrefab = prefabCall;

            GameCubes.Add(cube);

            return cubeT;
        }

        // If it is a cube different to the first...
        else
        {

            // Create a cube and I assign the index
            GameObject cube = Instantiate(cubes[prefabCall]);

            // All this to change the height
            if (previousPrefab == 0 && prefabCall == 0)
            {
                // Gap table: each block is one previous prefab and each entry one current prefab.
                // Example: a first tile of prefab 0 at 10.06 followed by prefab 2 gives 10.06 +
                // 2.95 = 13.01.
                CubeZ += 1.69f;
            }
            else if (previousPrefab == 0 && prefabCall == 2)
            {
                CubeZ += 2.95f;
            }
            else if (previousPrefab == 0 && prefabCall == 1)
            {
                CubeZ += 2.29f;
            }
            else if (previousPrefab == 0 && prefabCall == 3)
            {
                CubeZ += 2.9f;
            }
            else if (previousPrefab == 0 && prefabCall == 4)
            {
                CubeZ += 2.94f;
            }
            else if (previousPrefab == 0 && prefabCall == 5)
            {
                CubeZ += 3.66f;
            }
            else if (previousPrefab == 0 && prefabCall == 6) 
            {
                CubeZ += 3.66f;
            }
           

            if (previousPrefab == 1 && prefabCall == 0)
            {
                CubeZ += 2.25f;
            }
            else if (previousPrefab == 1 && prefabCall == 2)
            {
                CubeZ += 3.54f;
            }
            else if (previousPrefab == 1 && prefabCall == 1)
            {
                CubeZ += 2.89f;
            }
            else if (previousPrefab == 1 && prefabCall == 3)
            {
                CubeZ += 3.55f;
            }
            else if (previousPrefab == 1 && prefabCall == 4)
            {
                CubeZ += 3.55f;
            }
            else if (previousPrefab == 1 && prefabCall == 5)
            {
                CubeZ += 4.34f;
            }
            else if(previousPrefab == 1 && prefabCall == 6)
            {
                CubeZ += 4.34f;
            }

            if (previousPrefab == 2 && prefabCall == 0)
            {
                CubeZ += 2.83f;
            }
            else if (previousPrefab == 2 && prefabCall == 2)
            {
                CubeZ += 4.14f;
            }
            else if (previousPrefab == 2 && prefabCall == 1)
            {
                CubeZ += 3.49f;
            }
            else if (previousPrefab == 2 && prefabCall == 3)
            {
                CubeZ += 4.02f;
            }
            else if (previousPrefab == 2 && prefabCall == 4)
            {
                CubeZ += 4.15f;
            }
            else if (previousPrefab == 2 && prefabCall == 5)
            {
                CubeZ += 4.97f;
            }
            else if (previousPrefab == 2 && prefabCall == 6)
            {
                CubeZ += 4.97f;
            }



            if (previousPrefab == 3 && prefabCall == 0)
            {
                CubeZ += 2.91f;
            }
            else if (previousPrefab == 3 && prefabCall == 2)
            {
                CubeZ += 4.2f;
            }
            else if (previousPrefab == 3 && prefabCall == 1)
            {
                CubeZ += 3.53f;
            }
            else if (previousPrefab == 3 && prefabCall == 3)
            {
                CubeZ += 4.17f;
            }
            else if (previousPrefab == 3 && prefabCall == 4)
            {
                CubeZ += 4.18f;
            }
            else if (previousPrefab == 3 && prefabCall == 5)
            {
                CubeZ += 4.97f;
            }
            else if (previousPrefab == 3 && prefabCall == 6)
            {
                CubeZ += 4.97f;
            }

            if (previousPrefab == 4 && prefabCall == 0)
            {
                CubeZ += 2.8f;
            }
            else if (previousPrefab == 4 && prefabCall == 2)
            {
                CubeZ += 4.1f;
            }
            else if (previousPrefab == 4 && prefabCall == 1)
            {
                CubeZ += 3.52f;
            }
            else if (previousPrefab == 4 && prefabCall == 3)
            {
                CubeZ += 3.99f;
            }
            else if (previousPrefab == 4 && prefabCall == 4)
            {
                CubeZ += 4.15f;
            }
            else if (previousPrefab == 4 && prefabCall == 5)
            {
                CubeZ += 4.97f;
            }
            else if (previousPrefab == 4 && prefabCall == 6)
            {
                CubeZ += 4.97f;
            }

            if (previousPrefab == 5 && prefabCall == 0)
            {
                CubeZ += 3.64f;
            }
            else if (previousPrefab == 5 && prefabCall == 2)
            {
                CubeZ += 4.98f;
            }
            else if (previousPrefab == 5 && prefabCall == 1)
            {
                CubeZ += 4.34f;
            }
            else if (previousPrefab == 5 && prefabCall == 3)
            {
                CubeZ += 4.98f;
            }
            else if (previousPrefab == 5 && prefabCall == 4)
            {
                CubeZ += 4.98f;
            }
            else if (previousPrefab == 5 && prefabCall == 5)
            {
                CubeZ += 5.69f;
            }
			else if(previousPrefab == 4 && prefabCall == 6)
			{
				CubeZ += 5.69f;
			}

			if (previousPrefab == 6 && prefabCall == 0)
			{
				CubeZ += 3.64f;
			}
			else if (previousPrefab == 6 && prefabCall == 2)
			{
				CubeZ += 4.98f;
			}
			else if (previousPrefab == 6 && prefabCall == 1)
			{
				CubeZ += 4.34f;
			}
			else if (previousPrefab == 6 && prefabCall == 3)
			{
				CubeZ += 4.98f;
			}
			else if (previousPrefab == 6 && prefabCall == 4)
			{
				CubeZ += 4.98f;
			}
			else if (previousPrefab == 6 && prefabCall == 5)
			{
				CubeZ += 5.69f;
			}
			else if(previousPrefab == 4 && prefabCall == 6)
			{
				CubeZ += 5.69f;
			}


            // ----------------------------------------------- coin spawn
            if (coinInitialize == true)
            {
                coinSpawnCheck = true;

                // ---------------------------------------- set pref
                PlayerPrefs.SetInt("ChildCheck", 1);

                coinInitialize = false;



            }

            // ----------------------------------------------- Jet pack spawn
            else if (jetInitialize == true)
            {
                jetpackSpawncheck = true;

                // ---------------------------------------- set pref
                PlayerPrefs.SetInt("ChildCheck", 2);

                jetInitialize = false;

            }

            else if (healthInitialize == true)
            {
                healthpackSpawnCheck = true;

                // ---------------------------------------- set pref
                PlayerPrefs.SetInt("ChildCheck", 3);

                healthInitialize = false;
            }

            else
            {
                PlayerPrefs.SetInt("ChildCheck", 0);
            }


            // -------------------------------------------------

            Transform cubeT = cube.transform;

            cubeT.SetParent(transform, true);

            cubeT.position = new Vector3(0.0f, 0.0f, CubeZ);

            positionCube = pos;
            spawnCount++;

            cubeT.name = spawnCount.ToString();

            cubeT.GetComponent<AnimationCube>().DoPosition();

            previousPrefab = prefabCall;

            GameCubes.Add(cube);

            return cubeT;

        }
    }

    /// <summary>
    /// Runs for the object's lifetime. Each pass steps positionCube by -1 or +1 at even odds and
    /// spawns a tile, turned to positionCube times 45 degrees about Z. It then waits 0.1 s, and
    /// then one frame at a time while more than 20 children are attached. Example: steps +1, +1, -1
    /// give positions 1, 2, 1 and angles 45, 90, 45.
    /// </summary>
    IEnumerator CoroutSpawnCube()
    {
        //we do an infinite loop to throw a new spawn every X seconds
        while (true)
        {
            // Set on every pass, so gameStarted is already true from the first tile on.
            gameStarted = true;

            // Each time a cube is generated, I get a random number

            if (GetRandom() == 0)
            {
                //Add negative position
                positionCube--;

                SpawnCubes.Add(-1);
            }

            else
            {
                //Add positive position
                positionCube++;

                SpawnCubes.Add(1);
            }


            //spawn cube according to the index
            Transform t = SpawnCube(positionCube);

            // The angle is not wrapped here; 9 net steps give 405 degrees, which as a rotation
            // equals 45.
            t.eulerAngles = new Vector3(0, 0, positionCube * 45);




            yield return new WaitForSeconds(0.1f);

            //Check the max children the object has
            while (transform.childCount > 20)
            {
                // Spawning stalls here until other code removes children; nothing in this class
                // detaches or destroys tiles.
                yield return 0;
            }
        }
    }

    /// <summary>
    /// Next(0, 2) returns 0 or 1 with equal odds.
    /// </summary>
    int GetRandom()
    {
        //0 - 1
        return rand.Next(0, 2);
    }


    //Get random integer
    int PlatformRandom()
    {

        // ----------------------------------------------- pref key

        int checkPlayTutorial = PlayerPrefs.GetInt("Tutorial");

        // With Tutorial set to 1: up to spawnCount 15 only prefabs 1 or 2 appear, and from 16 to
        // 30 prefabs 0 to 2. Above 30, a due slow tile (3) comes first, then a due fast tile (4),
        // and otherwise 0 to 2. Any other Tutorial value, including none saved, always gives
        // prefab 2.
        if (checkPlayTutorial == 1)
        {

            if (spawnCount > 30)
            {

                if(slowTileInitialize == true)
                {
                    slowTileInitialize = false;

                    return 3;
                }

                else if (fastTileInitialize == true)
                {
                    fastTileInitialize = false;
                    return 4;
                }

                return rand.Next(0, 3);
            }

            else if (spawnCount > 15 && spawnCount <= 30)
            {
                return rand.Next(0, 3);
            }

            else
            {
                return rand.Next(1, 3);
            }
        }

        else
        {
            return rand.Next(2, 3);
        }


    }

    /// <summary>
    /// Next's upper bound is exclusive: coins come 2 to 5 tiles ahead, jetpacks 20 to 34, health 50
    /// to 99, and slow and fast tiles 5 to 9.
    /// </summary>
    int CoinTimerRandom()
    {
        return rand.Next(2, 6);
    }

    int FuelTimerRandom()
    {
        return rand.Next(20, 35);
    }

    int HealthTimerRandom()
    {
        return rand.Next(50, 100);
    }

    /// <summary>
    /// Returns 5 to 9, added to the later of the previous slow target and spawnCount.
    /// </summary>
    int SlowTileSpawn()
    {
        return rand.Next(5, 10);
    }

    int FastTileSpawn()
    {
        return rand.Next(5, 10);
    }

}
