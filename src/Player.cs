using UnityEngine;

/// <summary>
/// The runner on the tube. A tap turns PlayerParent 45 degrees about z and the player hops; it lands on the tile
/// nearest its z. The player stands on the track while that tile has its angle, and falls when it has not.
/// </summary>
public class Player : MonoBehaviorHelper
{
    public bool isStarted;
    public bool isGameOver = true;
    public bool boosterOn;
    public GameObject hitTile;

    // Seconds in the air after a tap, before the landing is checked.
    public float hopTime = 0.4f;
    // Boost seconds, plus as many seconds as the saved JetPackLevel or HeadStartLevel (levels start at 1).
    public float boostTime = 2f;

    private Transform playerParent;
    private GameObject cubeStart;
    private float hopTimer;
    private float boostTimer;

    void Start()
    {
        playerParent = transform.parent;
        cubeStart = GameObject.Find("CubeStart");
        hitTile = cubeStart;
    }

    // ----------------------------------------------- taps from TapButton and TapButton1
    public void TapLeft()
    {
        Turn(-45f);
    }

    public void TapRight()
    {
        Turn(45f);
    }

    void Turn(float angle)
    {
        if (!isStarted || isGameOver || boosterOn)
        {
            return;
        }

        playerParent.Rotate(new Vector3(0f, 0f, angle));
        hopTimer = hopTime;
    }

    void Update()
    {
        if (isGameOver)
        {
            return;
        }

        // While boosted the player flies and cannot fall.
        if (boosterOn)
        {
            boostTimer -= Time.deltaTime;
            if (boostTimer <= 0)
            {
                Land();
            }
            return;
        }

        if (!isStarted)
        {
            return;
        }

        GameObject tile = TileBelow();

        if (hopTimer > 0)
        {
            hopTimer -= Time.deltaTime;
            if (hopTimer > 0)
            {
                return;
            }

            // A good landing on a new tile scores and becomes the last good tile.
            if (OnTrack(tile) && tile != hitTile)
            {
                canvasManager.Add1Point();
                hitTile = tile;
            }
        }

        if (!OnTrack(tile))
        {
            isGameOver = true;
            canvasManager.ShowMenuGameOver();
        }
    }

    public void Boost()
    {
        Fly("JetPackLevel");
    }

    public void HeadStart()
    {
        Fly("HeadStartLevel");
    }

    void Fly(string levelKey)
    {
        boosterOn = true;
        hopTimer = 0;
        boostTimer = boostTime + PlayerPrefs.GetInt(levelKey);
    }

    /// <summary>
    /// Ends a boost at the angle of the tile below and lets the taps turn the player again: a head start
    /// lands with isStarted set back, which CanvasManager.HeadStart cleared while the player kept moving.
    /// </summary>
    void Land()
    {
        boosterOn = false;
        GameObject tile = TileBelow();
        if (tile != null)
        {
            SetAngle(tile);
            hitTile = tile;
        }
        isStarted = true;
    }

    /// <summary>
    /// Puts PlayerParent back on the last good tile, at its angle. isGameOver is left to the countdown.
    /// </summary>
    public void RestartPlayerFromContinue()
    {
        GameObject tile = hitTile != null ? hitTile : TileBelow();
        Vector3 position = playerParent.position;
        playerParent.position = new Vector3(position.x, position.y, tile.transform.position.z);
        SetAngle(tile);
        hitTile = tile;
    }

    void SetAngle(GameObject tile)
    {
        Vector3 angles = playerParent.eulerAngles;
        playerParent.eulerAngles = new Vector3(angles.x, angles.y, tile.transform.eulerAngles.z);
    }

    bool OnTrack(GameObject tile)
    {
        return tile != null && Mathf.Abs(Mathf.DeltaAngle(tile.transform.eulerAngles.z, playerParent.eulerAngles.z)) < 1f;
    }

    /// <summary>
    /// The tile nearest the player's z: the start platform or a spawned tile that is not destroyed.
    /// </summary>
    public GameObject TileBelow()
    {
        float z = playerParent.position.z;
        GameObject nearest = cubeStart;
        foreach (GameObject cube in gameManager.GameCubes)
        {
            if (cube != null && (nearest == null || Mathf.Abs(cube.transform.position.z - z) < Mathf.Abs(nearest.transform.position.z - z)))
            {
                nearest = cube;
            }
        }
        return nearest;
    }
}
