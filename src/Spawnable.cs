/*
 * Serves as the base component for every pooled object. Spawner.Spawn calls Init, which resets
 * physics and flags, records the pool and the current parent, then moves the object under its new
 * parent and position. Init next applies scale, rotation and a scaled sphere-collider radius, and
 * calls Activate last for subclasses. Each frame the object deactivates itself once it passes the
 * screen edges by the despawn margins, and each physics step caps its rigidbody speed. Deactivate
 * restores the collider, kills its tweens, despawns it into the pool and removes it from Spawner's
 * list; the deactivating flag makes repeat calls return false.
 */
using UnityEngine;
using GarsaLio;
using PathologicalGames;
using BunnyBonker;

public class Spawnable : MonoBehaviour {

	protected SpawnPool spawnPool;
	protected GameObject spawnRoot;
	/// <summary>
	/// The collider's original dimensions, saved at Init so that ResetColliderRadius can restore
	/// them before despawn.
	/// </summary>
	private Vector3 colliderSize = new Vector3 (0, 0, 0);
	private float colliderRadius;

	/// <summary>
	/// While either flag is set, Update and FixedUpdate do nothing.
	/// </summary>
	protected bool deactivating;
	protected bool isPreDeactivating;
	protected string spriteTextureOverride;

	// Limite la vitesse que peuvent avoir les objets sous l'effet du physic
	protected float maxPhysicSpeed= 500;


	    
	internal void Init (SpawnPool spawnPool, GameObject parent,Vector3 position,float scale,float rotation,string spriteTexture ){

        // Runs first so a recycled instance does not keep its previous velocity.
        this.ResetPhysic();

		// RESET all
		this.spriteTextureOverride = spriteTexture;
        
        // Scene parent
        if (parent == null)
        {
            parent = GameStatic.GetSceneRoot();
        }

		// Save needed var for despawning
		this.spawnPool = spawnPool;
		// Read before reparenting, so Deactivate can move the object back under this parent before
		// despawning it.
		this.spawnRoot = transform.parent.gameObject;

		// Initial position
		this.transform.parent = parent.transform;
		this.transform.position = position;


		// set base element values
		this.SetScale (scale);
		this.SetRotation (rotation);
		this.SetColliderRadius (scale);

		// Reset flags
		this.ResetFlags ();

		// Called last so subclass overrides see the final parent, position, scale and rotation.
		this.Activate ();

	}

    // Resets the object's physic characteristics
    protected void ResetPhysic()
    {

        if (this.gameObject.rigidbody != null)
        {
            this.rigidbody.isKinematic = false;
            this.rigidbody.velocity = Vector3.zero;
            this.rigidbody.angularVelocity = Vector3.zero;
            // Kinematic is cleared briefly so both velocities can be zeroed, and then set again,
            // so the body is left kinematic.
            this.rigidbody.isKinematic = true;
        }

    }

    // Resets the object's internal flags
    protected void ResetFlags()
    {
        this.deactivating = false;
        this.isPreDeactivating = false;
    }
	

	// Update is called once per frame
	void Update () {
		// Just die graciously
		if (this.deactivating || this.isPreDeactivating) {			
			return;
		} 
		
		// Auto despawn test
		this.AutoDespawn ();		
		
		// Default is none
		this.OnUpdate ();
	}


    // AutoDespawn.
    private void AutoDespawn()
    {
        // Margins of 100 units apply outside the game menu or when no level is loaded; during play
        // the current level's margins replace them. With the screen's left edge at 0 and
        // despawnLeft 100, an object at x -101 is deactivated.
        float despawnLeft = 100;
        float despawnRight = 100;
        float despawnTop = 100;
        float despawnBottom = 100;

        if (MenuManager.Instance == null || MenuManager.Instance.GetCurrentMenu() == Menus.Game)
        {
            LevelDefenition current = LevelTemplates.GetCurrentLevel();
            if (current != null)
            {
                despawnLeft = current.despawnLeft;
                despawnRight = current.desapwnRight;
                despawnTop = current.despawnTop;
                despawnBottom = current.despawnBottom;
            }
        }




        if (this.gameObject.transform.position.x < (ScreenLayout.GetScreenLeft() - despawnLeft))
        {
            this.Deactivate (); 
            return;
        }



        if (this.gameObject.transform.position.x > (ScreenLayout.GetScreenRight()+despawnRight))
        {
            this.Deactivate();
            return;
        }

        if (this.gameObject.transform.position.y > (ScreenLayout.GetScreenTop() + despawnTop))
        {
            this.Deactivate();
            return;
        }
        
        if (this.gameObject.transform.position.y < (ScreenLayout.GetScreenBottom()-despawnBottom))
        {
            this.Deactivate();
            return;
        }

    }


    private void FixedUpdate()
    {
        // Just die graciously
        if (this.deactivating || this.isPreDeactivating)
        {
            return;
        }
        this.LimitPhysicSpeed();
    }

    // Empêche le rigidbody d'aller plus vite qu'une certaine valeur
    private void LimitPhysicSpeed()
    {
        if (this.rigidbody == null)
        {
            return;
        }
        if (this.rigidbody.isKinematic == true)
        {
            return;
        }

        // The cap scales with time scale: 500 at 1 and 250 at 0.5. Direction is kept and only the
        // magnitude is clamped.
        if (this.rigidbody.velocity.magnitude > (maxPhysicSpeed * GameStatic.GetTimeScale()))
        {
            this.rigidbody.velocity = this.rigidbody.velocity.normalized * (maxPhysicSpeed * GameStatic.GetTimeScale());
        }

        
    }


    protected virtual void OnUpdate() {

		

	}


	
	// look's attributs methods
	protected virtual void SetRotation(float angle){
		this.transform.localRotation = Quaternion.AngleAxis (angle, Vector3.forward);

	}

	protected virtual void SetScale(float scale){
		
		Vector3 p = this.transform.localScale; 
		p.x = scale;
		p.y = scale;
		// z scale is always forced to 1, whatever the requested scale.
		p.z = 1;

		this.transform.localScale = p;
	}

	// Think of it as OnEnable not OnAwake
	// Application OnEnable only works if the spawner is in the scene, but the object is 
	// instantiated after the scene loads.
	protected virtual void Activate(){

	}
	

	
	private void SetColliderRadius(float scale){
		
		if (this.collider == null) {
			return;		
		}
		
		if(this.collider is SphereCollider){
			SphereCollider c = (SphereCollider) this.collider;
			this.colliderRadius = c.radius;
			// The original radius is saved before scaling, so radius 10 at scale 0.5 becomes 5 and
			// returns to 10 on Deactivate. Box colliders are recorded but not resized.
			c.radius = this.colliderRadius * scale;
		}
		
		if(this.collider is BoxCollider){
			BoxCollider c = (BoxCollider) this.collider;
			this.colliderSize = c.size;
		}
		
	}

	private void ResetColliderRadius(){
		
		if (this.collider == null) {
			return;		
		}
		
		if(this.collider is SphereCollider){
			SphereCollider c = (SphereCollider) this.collider;
			c.radius = this.colliderRadius;
		}
		
		if(this.collider is BoxCollider){
			BoxCollider c = (BoxCollider) this.collider;
			c.size = this.colliderSize;
		}
		
		
	}	
	
	// Behaviours
	
	internal float GetScale(){
		return this.transform.localScale.x;
	}
	
	internal float GetRotation(){
		return this.transform.rotation.eulerAngles.z;
	}
	

	internal virtual void Pop(){		
		this.Deactivate ();
	}
	
	internal virtual void Explode( bool onGround = false){


	}
	
	internal virtual bool CanDeactivate(){
		
		// Stops a second Deactivate, such as one from a catcher after an off-screen despawn, from
		// despawning the same object twice.
		if (this.deactivating) {
			return false;		
		}
		
		return true;
	}
	
	internal virtual bool Deactivate(){
		
		if (!this.CanDeactivate()) {
			return false;		
		}
		
		this.deactivating = true;

		// reset collider
		this.ResetColliderRadius ();
		
		// kill tweens 
		Go.killAllTweensWithTarget (this.transform);
		
		// put it back in the pool
		if (this.spawnRoot != null) {
			// An object with no spawnRoot is not despawned, but it still leaves Spawner's list
			// below.
			this.transform.parent = this.spawnRoot.transform;		
			this.spawnPool.Despawn(this.transform);
		}

        Spawner.RemoveSpawned(this);
		
		return true;
	}
}
