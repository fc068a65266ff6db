/*
 * Acts as the central factory and registry for pooled game objects. Each Spawn* method picks a
 * PoolManager pool and a prefab name and calls the shared Spawn, which takes an instance from the
 * pool, runs its Spawnable Init and records it in a static list. The caller then fetches the
 * component it needs from the instance and sets it up. That list, guarded by syncLock, is what
 * RemoveSpawned, CleanPool and the Pop* methods work on, and Spawnable.Deactivate takes objects
 * off it as they return to their pool. A separate private counter tracks live enemies and changes
 * only through the counter methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GarsaLio;
using PathologicalGames;
using BunnyBonker;

namespace BunnyBonker
{
    public class Spawner
    {

        // OBJECTS TRACKING
        // ------------------------------------------------
        private static List<Spawnable> spawned = new List<Spawnable>();   // To keep track of active spawned objects.
        
        /// <summary>
        /// Guards every change to spawned. C# locks are re-entrant, so Deactivate calling
        /// RemoveSpawned while CleanPool holds the lock does not block.
        /// </summary>
        private static readonly object syncLock = new object();


        // Keep track of how many enemy enitites are currently alive
        private static int spawnedEnemyEntity = 0;
        

        // COUNTING ENEMIES
        // ------------------------------------------------

        internal static int GetTotalEnemies()
        {
            return Spawner.spawnedEnemyEntity;
        }

        internal static void ResetEnemyCounter()
        {
            Spawner.spawnedEnemyEntity = 0;
        }

        internal static void EnemyCounterAdd()
        {
            Spawner.spawnedEnemyEntity++;
        }

        internal static void EnemyCounterRemove()
        {
            // Clamped at zero, so removing more enemies than were added leaves the count at 0.
            if (Spawner.spawnedEnemyEntity > 0)
            {
                Spawner.spawnedEnemyEntity--;
            }
        }

        // Power Up
        // ------------------------------------------------
        public static Clock SpawnPowerUp(PowerUpType powerUp)
        {
            
            string prefabName;
            // Maps the power-up to a prefab in the entities pool; whatever the type, the result is
            // returned as its Clock component.
            switch(powerUp)
            {
                case PowerUpType.None: prefabName = string.Empty;
                    break;
                case PowerUpType.Clock: prefabName = "Clock";
                    break;
                case PowerUpType.FreezeTime: prefabName ="FreezeTime";
                    break;
                case PowerUpType.AntiGravity: prefabName = "AntiGravity";
                    break;
                default: prefabName = string.Empty;
                    break;
            }

            SpawnPool spawnPool = PoolManager.Pools[BunnyBonker.Constants.PoolEntities];
            // Placed at the origin under the scene root with scale 1 and rotation 0, so neither of
            // Spawn's sentinel values applies.
            Transform t = Spawn(spawnPool,GameStatic.GetSceneRoot(),new Vector3(0,0,0),prefabName,1,0);

            if (t == null)
            {
                return null;
            }

            return t.GetComponent<Clock>();


        }

        // Stylized Clouds
        // ------------------------------------------------
        public static Cloud SpawnCloud(GameObject parent, Vector3 position, float scale = 1f, float rotation = 0f)
        {
            SpawnPool spawnPool = PoolManager.Pools[BunnyBonker.Constants.PoolMenu];
            Transform t = Spawn(spawnPool, parent, position, "Cloud", scale, rotation);

            if (t == null)
            {
                return null;
            }
            
            return t.GetComponent<Cloud>();
        }


        public static Transform SpawnShootingStar(GameObject parent, Vector3 position, float scale = 1f, float rotation = 0f)
        {
            SpawnPool spawnPool = PoolManager.Pools[BunnyBonker.Constants.Pool_Level_03];
            Transform t = Spawn(spawnPool, parent, position, "Cloud", scale, rotation);

            if (t == null)
            {
                return null;
            }

            return t;
        }

        // Targets
        // ------------------------------------------------
        public static Transform SpawnRocket(GameObject parent, Vector3 position, float scale = 1f, float rotation = 0f)
        {
            SpawnPool spawnPool = PoolManager.Pools[BunnyBonker.Constants.Pool_Level_03];
            Transform t = Spawn(spawnPool, parent, position, "Rocket", scale, rotation);

            if (t == null)
            {
                return null;
            }

            return t;
        }

        public static Transform SpawnRabbit(GameObject parent, Vector3 position, float scale = 1f, float rotation = 0f)
        {
            SpawnPool spawnPool = PoolManager.Pools[BunnyBonker.Constants.PoolEntities];
            Transform t = Spawn(spawnPool, parent, position, BunnyBonker.Constants.PoolPrefabBunny, scale, rotation);

            if (t == null)
            {
                return null;
            }

            return t;
        }
        

        public static Target SpawnTarget(GameObject parent, GameObject objectToTrack ,Vector3 position, float scale = 1f, float rotation = 0f)
        {
            SpawnPool spawnPool = PoolManager.Pools[BunnyBonker.Constants.PoolPayloads];
            Transform t = Spawn(spawnPool, parent, position, "Target", scale , rotation);

            if (t == null)
            {
                return null;
            }

            Target target = t.GetComponent<Target>();
            target.SetObjectToTrack(objectToTrack);
            return target;
        }

        // Bonus
        // ------------------------------------------------
        public static Bonus SpawnBonusScore(GameObject parent, Vector3 position, int score, float scale = -1f, float rotation = 400 , float moveToY=60)
        {
            // The defaults scale -1 and rotation 400 are sentinels that Spawn replaces with the
            // parent's x scale and z rotation. The score is set only when the pool returned an
            // instance.
            Bonus b = SpawnBonus(parent, position, scale, rotation );
            if(b != null)
            {
                b.SetScore(score, moveToY);
            }
            return b;

        }

        public static Bonus SpawnBonus(GameObject parent, Vector3 position, float scale = -1f, float rotation=400)
        {
            SpawnPool spawnPool = PoolManager.Pools[BunnyBonker.Constants.PoolBonus];
            
            Transform t = Spawn(spawnPool, parent, position, "Bonus", scale, rotation);

            if (t == null)
            {
                return null;
            }

            Bonus b = t.GetComponent<Bonus>();

            return b;
        }




        // FX
        // ------------------------------------------------
        public static Transform SpawnFx(GameObject parent, Vector3 position,FxNames fxName, float scale = -1f, float rotation=400)
        {
            // None spawns nothing. Only Boom and Hit fall through to the particle prefabs spawned
            // at the end. Sprite effects are handed on, and the splatters get a random 0 to 360
            // degree rotation in place of the caller's.
            if (fxName == FxNames.None)
            {
                return null;
            }


            SpawnPool spawnPool = PoolManager.Pools[BunnyBonker.Constants.PoolFx];
            string prefabName=string.Empty;


            switch(fxName)
            {
                case FxNames.Boom:
                    prefabName = "CFXM_TextBoom_LG";
                    break;

                case FxNames.Hit:
                    prefabName = "CFXM_Hit_LG";
                    break;
                    
                case FxNames.Ripple:
                    return null;

                case FxNames.FishSlap:
                    return SpawnSpriteFx(parent, position, fxName, scale, rotation);
                    
                case FxNames.ToasterZap:
                    return SpawnSpriteFx(parent, position, fxName, scale, rotation);

                case FxNames.EggSplatter:
                    return SpawnAnimatedSpriteFx(parent, position, fxName, scale, UnityEngine.Random.Range(0f, 360f) );

                case FxNames.PieSplatter:
                    return SpawnAnimatedSpriteFx(parent, position, fxName, scale, UnityEngine.Random.Range(0f, 360f));
                
                    
                default:
                    return SpawnAnimatedSpriteFx(parent, position, fxName, scale, rotation);

            }

            return Spawn(spawnPool,parent,position,prefabName,scale,rotation);

        }

        public static Transform SpawnSpriteFx(GameObject parent, Vector3 position, FxNames fxName, float scale = -1f, float rotation = 400)
        {

            SpawnPool spawnPool = PoolManager.Pools[BunnyBonker.Constants.PoolFx];
            // One shared prefab whose texture is swapped for each effect; the toaster zap is
            // always spawned upright.
            string prefab = "FX_Sprite";
            string spriteName;
            switch (fxName)
            {
                case FxNames.FishSlap:
                    spriteName = "FX_fish_splat";
                    break;
                case FxNames.ToasterZap:
                    spriteName = "FX_toaster_zap";
                    rotation = 0f;
                    break;
                // Any other effect returns null before anything is taken from the pool.
                default:
                    return null;

            }

            Transform t = Spawn(spawnPool, parent, position, prefab, scale, rotation);

            if (t == null)
            {
                return null;
            }
            
            SpriteFx fx = t.GetComponent<SpriteFx>();
            fx.SetTexture(spriteName);

            return t;
        }

        public static Transform SpawnAnimatedSpriteFx(GameObject parent, Vector3 position, FxNames fxName, float scale = -1f, float rotation = 400)
        {

            SpawnPool spawnPool = PoolManager.Pools[BunnyBonker.Constants.PoolFx];
            string prefab;
            string spriteName;
            // spriteSpeed stays 0 for every effect, and only the splatters set moveOnX.
            float spriteSpeed = 0f;
            bool moveOnX = false;

            prefab = BunnyBonker.Constants.PoolPrefabFXanimatedSprite;
            
            switch (fxName)
            {
                case FxNames.EggSplatter:
                    spriteName = "Egg_Splat";
                    moveOnX = true;
                    break;
                case FxNames.PieSplatter:
                    spriteName = "PieSplat";
                    moveOnX = true;
                    break;
                case FxNames.PieSplatterGround:
                    spriteName = "PieSplatGround";
                    moveOnX = true;
                    break;
                case FxNames.SmokePuff:
                    spriteName = "Smoke_Puff";
                    break;
                case FxNames.SmokePuffMagic:
                    spriteName = "Smoke_Puff_Magic";
                    // An explicit scale of 2 becomes 3; the default -1 becomes -1.5, which Spawn
                    // still treats as negative and replaces with the parent's scale.
                    scale = scale * 1.5f;
                    break;
                case FxNames.ZapHit:
                    spriteName = "FxZap";
                    scale = scale * 1.5f;
                    break;
                case FxNames.Plasma:
                    spriteName = "FxPlasma";
                    scale = scale * 1.5f;
                    // Plasma ignores the caller's rotation and takes a random one from 0 to 359
                    // degrees.
                    rotation = UnityEngine.Random.Range(0f, 359f);
                    break;
                default:
                    return null;

            }

            Transform t = Spawn(spawnPool, parent, position, prefab, scale, rotation);

            if (t == null)
            {
                return null;
            }

            AnimatedSpriteFx asfx = t.GetComponent<AnimatedSpriteFx>();
            asfx.SetAnimation(spriteName, spriteSpeed, moveOnX);

            return t;
        }
        

        // Payload
        // ------------------------------------------------
        public static Transform SpawnPayload(GameObject parent, Vector3 position, string payloadName, float scale = -1f, float rotation = 400 , string textureName = "")
        {



            SpawnPool spawnPool = PoolManager.Pools[BunnyBonker.Constants.PoolPayloads];
            string prefabName = "Payload";

            // textureName reaches Init as the sprite texture override; among these methods, only
            // payloads forward one.
            Transform t = Spawn(spawnPool, parent, position, prefabName,scale,rotation,textureName);

            if (t == null)
            {
                Debug.Log("CANT SPAWN MORE PAYLOADS!!!!");
                return null;
            }

            PayLoad p = t.GetComponent<PayLoad>();
            // The template is looked up by name after Init has run, and ActivatePayload follows
            // it.
            p.template = PayloadTemplates.Instance.Get(payloadName);

            p.ActivatePayload();


            return t;

        }

        public static void SpawnPayloads(GameObject go, float scale, PayloadDefinition payload, int quantity)
        {
            // A single payload keeps the source's position and z rotation. In a group, each
            // payload is scattered up to 80 units times scale in x and y, so scale 0.5 gives at
            // most ±40, and tilted up to 45 degrees. Its size comes from go's local x scale, not
            // from scale.
            bool inGroup = quantity > 1;

            for (int index = 0; index < quantity; ++index)
            {
                Vector3 position = go.transform.position;

                float xOffset = 0;
                float yOffset = 0;
                if (inGroup)
                {
                    xOffset = UnityEngine.Random.Range(-80f, 80f);
                    yOffset = UnityEngine.Random.Range(-80f, 80f);
                    xOffset = xOffset * scale;
                    yOffset = yOffset * scale;
                    position.x += xOffset;
                    position.y += yOffset;
                }

                float rotation = 0f;
                if (inGroup)
                {
                    rotation = UnityEngine.Random.Range(-45f, 45f);
                }
                else
                {
                    rotation = go.transform.eulerAngles.z;
                }


                Transform newPayload = Spawner.SpawnPayload(GameStatic.GetSceneRoot(), position, payload.name, go.transform.localScale.x, rotation, string.Empty);

                if (newPayload == null)
                {
                    // An empty pool skips this payload, and the loop goes on trying the rest.
                    continue;
                }

                PayLoad payloadScript = newPayload.gameObject.GetComponent<PayLoad>();
                payloadScript.Drop(true);



            }

        }



        
        // Allows Spawnable objects to know how to access to spawning methods
        internal static Transform Spawn(SpawnPool spawnPool, GameObject parent, Vector3 position, string prefabName, float scale, float rotation , string textureName = "")
        {
            Transform prefab = spawnPool.prefabs[prefabName];
            Transform spawnChild = spawnPool.Spawn(prefab);

            // A null here means the pool gave no instance; every caller passes null on as "nothing
            // spawned".
            if (spawnChild == null)
            {
                return null;
            }

            // A negative scale means "inherit the parent's x scale": -1 under a parent scaled 0.8
            // gives 0.8.
            if (scale < 0)
            {
                scale = parent.transform.localScale.x;
            }

            // A rotation above 360, such as the default 400, means "use the parent's local z
            // rotation"; exactly 360 is kept.
            if (rotation > 360)
            {
                rotation = parent.transform.localEulerAngles.z;
            }

            Spawnable spawnable = spawnChild.GetComponent<Spawnable>();

            if (spawnable == null)
            {
                // An instance without Spawnable is not listed and is reported to the caller as not
                // spawned.
                Debug.LogError("Could not spawn object " + prefabName);
                return null;
            }

            spawnable.Init(spawnPool, parent, position, scale, rotation, textureName);

            lock (Spawner.syncLock)
            {
                AddToSpawnedList(spawnable);
            }

            return spawnChild;
        }





        // SPAWNED Kept track of
        // ------------------------------------------------
        public static List<Spawnable> GetSpawned()
        {
            // Returns the live list rather than a copy; a foreach over it that deactivates objects
            // would change the list mid-loop, since Deactivate removes entries.
            return Spawner.spawned;
        }

        public static void RemoveSpawned(Spawnable removeMe)
        {
            lock (Spawner.syncLock)
            {
                if (Spawner.spawned.Contains(removeMe))
                {
                    Spawner.spawned.Remove(removeMe);
                }
            }
        }



        internal static void AddToSpawnedList(Spawnable newSpawned)
        {
            lock (Spawner.syncLock)
            {
                // Adding an instance that is already listed leaves it there once.
                if (!Spawner.spawned.Contains(newSpawned))
                {
                    Spawner.spawned.Add(newSpawned);
                }
            }
        }


        public static void CleanPool()
        {
            lock (Spawner.syncLock)
            {
                // Iterates a snapshot because each Deactivate removes its entry from spawned.
                // Clear then drops any entries whose Deactivate returned false because they were
                // already deactivating.
                Spawnable[] toDeactivate = Spawner.spawned.ToArray();
                foreach (Spawnable spawned in toDeactivate)
                {
                    spawned.Deactivate();
                }

                Spawner.spawned.Clear();
            }
        }


        public static bool PopOne()
        {
            lock (Spawner.syncLock)
            {
                if (Spawner.spawned.Count == 0)
                {
                    return false;
                }

                
                // Walks from the newest entry back and pops the first payload or FSM entity found,
                // so one call pops at most one object; effects and other spawnables are passed
                // over.
                for (int index = Spawner.spawned.Count - 1; index >= 0; --index)
                {
                    if (Spawner.spawned[index] is PayLoad || Spawner.spawned[index] is FsmEntity)
                    {
                        Debug.Log("popin " + Spawner.spawned[index].name);
                        Spawner.spawned[index].Pop();
                        Spawner.spawned.RemoveAt(index);
                        return true;
                    }
                }

                return false;
            }
        }


        public static void PopAllSpawnable()
        {
            lock (Spawner.syncLock)
            {
                // A snapshot is used because popping deactivates objects, which removes them from
                // spawned during the loop.
                Spawnable[] toPop = Spawner.spawned.ToArray();
                foreach (Spawnable spawned in toPop)
                {
                    spawned.Pop();
                }
            }
        }


        // used by the multiplier button
        public static void PopAllPayloads()
        {
            lock (Spawner.syncLock)
            {
                Spawnable[] toPop = Spawner.spawned.ToArray();

                foreach (Spawnable spawned in toPop)
                {
                    // Only payloads are popped; entities and effects stay.
                    if (spawned is PayLoad)
                    {
                        spawned.Pop();
                    }
                }
            }
        }

        /// <summary>
        /// Used for AntiGravity PowerUp
        /// </summary>
        public static void PopAllEntities()
        {
            lock (Spawner.syncLock)
            {
                Spawnable[] toPop = Spawner.spawned.ToArray();

                foreach (Spawnable spawned in toPop)
                {
                    // Only FsmEntity instances, such as bunnies, are popped.
                    if (spawned is FsmEntity)
                    {
                        spawned.Pop();
                    }
                }
            }
        }
    }
}
