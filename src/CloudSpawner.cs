/*
 * Keeps a band of clouds near the top of the screen filled. Start derives a target cloud count
 * from the screen width. Update fills the band at once when no clouds exist, then adds one cloud
 * at a time on a short random timer while the count is at or below that target. SpawnCloud gets a
 * cloud from Spawner, retries random positions until it no longer overlaps another spawned cloud,
 * sizes it by its height and initialises it. It can give every tinted cloud the same timer, which
 * Animate starts, so their colour mixing stays in step.
 */
using UnityEngine;
using System;
using GarsaLio;
using BunnyBonker;

public class CloudSpawner : Animator
{
    public tk2dSprite spriteReference;

    public bool useScaling = true;
    
    public int density = 10;

    public float scaleOffset = 1f;
    public bool useScreenScaleOffset;
    public float lowestSpawnPoint = 200f; //local position, which is below top of screen
    public float speedOffset = 1f;
    public int cloudTextures = 4;

    public bool useTint;
    public bool mixOverTime;
    public float mixLength = 10f;
    public Color tint1;
    public Color tint2;
    /// <summary>
    /// Created only when mixOverTime is set; one instance is shared by every cloud this spawner
    /// tints.
    /// </summary>
    private Timer timer;

    /// <summary>
    /// Static, so one flag pauses or resumes every CloudSpawner at once; Start sets it back to
    /// true.
    /// </summary>
    public static bool spawn;

    private float nextSpawn;
    private int clouds;
    // Use this for initialization
    void Start()
    {
        spawn = true;

        nextSpawn = Time.time;
        float xOffset = 0f;
        float totalWidth = ScreenLayout.Get2dTKScreenWidth();
        if (totalWidth > ScreenLayout.baseWidth)
        {
            xOffset = totalWidth - ScreenLayout.baseWidth;
        }
        // Extra clouds grow with the width beyond the base width. For example, with density 10, a
        // base width of 1000 and a screen width of 1500, xOffset is 500, the offset is 5 and the
        // target is 15 clouds.
        float densityOffest = density * xOffset / ScreenLayout.baseWidth;
        clouds = density + (int)densityOffest;

        InitTimer();
    }

    /// <summary>
    /// InitTimer runs first so the shared timer exists before it is started.
    /// </summary>
    internal override void Animate()
    {
        if (mixOverTime)
        {
            InitTimer();
            this.timer.StartTimer(mixLength);
        }
    }

    private void InitTimer()
    {
        if (mixOverTime && timer == null)
        {
            timer = new Timer();
        }
    }

    internal override void Reset()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!this.enabled)
        {
            return;
        }
        if (!CloudSpawner.spawn)
        {
            return;
        }
        // With no child clouds, the band is filled in one pass using randomX, which scatters
        // clouds across the screen instead of only past its right edge.
        if (this.transform.childCount == 0)
        {
            for (int i = 0; i < clouds; i++)
            {
                this.SpawnCloud(true);
            }
            return;
        }

        // Spawning continues while childCount is at most clouds, so the count can reach one above
        // the target before this check stops it.
        if (this.transform.childCount > clouds)
        {
            return;
        }

        if (Time.time > nextSpawn)
        {
            nextSpawn = UnityEngine.Random.Range(0.30f, 0.8f) + Time.time;
            this.SpawnCloud();
        }
    }

    private void SpawnCloud(bool randomX = false)
    {
        Vector3 newPos = this.GetRandomSpawnPosition(randomX);
        float cloudScale = 1f;
        float screenScaling = 1f;
        if (useScreenScaleOffset)
        {
            screenScaling = ScreenLayout.GetScreenSizeScaleOffsetX(ResolutionsType.Mid_1280x1024);
        }
        Cloud newCloud = Spawner.SpawnCloud(this.gameObject, newPos, 1f);
        if (newCloud == null)
        {
            return;
        }
        // Up to 20 attempts are made. The scale is recomputed on each try because it depends on
        // the cloud's height, and if every try overlaps, the cloud keeps its last position.
        for (int i = 0; i < 20; i++)
        {
            cloudScale = this.GetCloudScale(newCloud);
            if (!this.CloudIntersectWithAnother(newCloud, cloudScale))
            {
                break;
            }
            else
            {
                newCloud.gameObject.transform.position = this.GetRandomSpawnPosition(randomX);
            }
        }
        newCloud.gameObject.layer = this.spriteReference.gameObject.layer;
        // The final size multiplies the height-based scale, the inspector scaleOffset and the
        // optional screen-size factor.
        newCloud.Init(cloudScale* this.scaleOffset* screenScaling,
            this.spriteReference, 
            newCloud.gameObject.transform.position,
            this.speedOffset,
            cloudTextures
            );
        newCloud.useTint = this.useTint;
        if (this.useTint)
        {
            newCloud.SetTint(tint1);
            if (mixOverTime)
            {
                newCloud.mixOverTime = mixOverTime;
                newCloud.mixLength = mixLength;
                newCloud.tint1 = tint1;
                newCloud.tint2 = tint2;
                // Every cloud gets the same timer reference, so starting it in Animate drives all
                // their tint mixes together.
                newCloud.timer = timer;
            }
        }
    }

    /// <summary>
    /// check if this cloud intersect with other cloud instances. compensate scaling. similar to the getScreenRect function
    /// </summary>
    /// <returns></returns>
    private bool CloudIntersectWithAnother(Cloud newCloud, float scale)
    {
        Bounds newBounds = newCloud.sprite.GetBounds();
        foreach (Spawnable spawnable in BunnyBonker.Spawner.GetSpawned())
        {
            if (!(spawnable is Cloud))
            {
                continue;
            }
            Cloud otherCloud = (Cloud)spawnable;
            if (otherCloud == newCloud)
            {
                continue;
            }            

            if (CloudSpawner.DoBoxesIntersect(
                otherCloud.gameObject.transform.position, newCloud.gameObject.transform.position,
                newBounds, otherCloud.sprite.GetBounds(),
                scale
                ))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// This is a centre-distance box test, and only the first box's size is scaled. For example,
    /// widths of 100 at scale 0.5 and 80 give a sum of 130; centres 60 apart give 120, which is
    /// less than 130, so they intersect if y also overlaps.
    /// </summary>
    private static bool DoBoxesIntersect(Vector3 a, Vector3 b, Bounds aa, Bounds bb, float scale)
    {
        return Mathf.Abs(a.x - b.x) * 2f < (aa.size.x * scale + bb.size.x) && Mathf.Abs(a.y - b.y) * 2f < (aa.size.y * scale + bb.size.y);
    }


    /// <summary>
    /// return random position between the top of the screen and lowestSpawnPoint below it
    /// </summary>
    /// <returns></returns>
    private Vector3 GetRandomSpawnPosition(bool randomX)
    {
        float top = ScreenLayout.GetScreenTop();
        // Float Random.Range accepts its bounds in either order, so the height falls between the
        // screen top and lowestSpawnPoint below it.
        float spawnY = UnityEngine.Random.Range(top, top - this.lowestSpawnPoint);
        
        float spawnX;
        if (randomX)
        {
            // The range runs from the left edge to one full screen width past the right edge,
            // covering the visible area and beyond.
            float left = ScreenLayout.GetScreenLeft() + 50f;
            float right = ScreenLayout.GetScreenRight() + ScreenLayout.Get2dTKScreenWidth();
            spawnX = UnityEngine.Random.Range(left, right );
        }
        else
        {
            // Ongoing spawns start off-screen, at least 100 past the right edge.
            float left = ScreenLayout.GetScreenRight() + 100f;
            float right = ScreenLayout.GetScreenRight() + ScreenLayout.Get2dTKScreenWidth();

            spawnX = UnityEngine.Random.Range(left, right);
        }

        return new Vector3()
        {
            x = spawnX,
            y = spawnY,
            z = this.transform.position.z
        };
    }

    private float GetCloudScale(Cloud newCloud)
    {
        if (useScaling)
        {
            float yLocationDiff = ScreenLayout.GetScreenTop() - newCloud.transform.position.y;
            // Clouds nearer the top are larger. With lowestSpawnPoint 200, a cloud 100 below the
            // top gets 0.5, and one at 200 below gets 0, which is clamped to 0.4.
            float scale = (lowestSpawnPoint - yLocationDiff) / lowestSpawnPoint;
            return Mathf.Clamp(scale, 0.4f, 1f);
        }
        else
        {
            return 1f;
        }
    }
}
