/*
 * Runs one kickable object that the player punts. A kick from the player trigger, a missile or a
 * kamikaze hit goes through KickSquib, which swaps in the kicked mesh, awards points and throws
 * the body forward at a speed scaled from the player's forward speed. PuntableUpdate subtracts
 * Time.deltaTime, so it expects one call per frame; it runs the kick cooldown, drags the kicked
 * particles along with the player and turns the object off once it falls behind or below.
 * SetAnimalNum should come before Launch, because ResetObject picks which pair of meshes to show
 * from animalNum.
 */
using UnityEngine;

public class PuntableScript_SS : BaseObjectScript {
    /// <summary>
    /// Kick cooldown in seconds: while it is above zero KickSquib ignores kicks, and each accepted
    /// kick sets it back to unKickableTimerMax.
    /// </summary>
    private float unKickableTimer;
    public GameObject animalObjA_idle, animalObjB_idle, animalObjA_kicked, animalObjB_kicked;
    /// <summary>
    /// Kicks since the last reset, counting two for a kick made while boosting; it raises the
    /// points awarded and keeps the mesh swap to the first kick only.
    /// </summary>
    private int numPlayerTouches;
    public float downForce;
    
    public bool playSound = true, emitParticles = true;
    
    public bool usePlayerVelocityX = true;
    public float playerVelocityPercent = 0.9f;
    
    private float unKickableTimerMax = 0.5f;
    
    /// <summary>
    /// 0 selects the A meshes and 1 the B meshes; any other value leaves every renderer as it was
    /// in ResetObject and ShowKickedMesh.
    /// </summary>
    private int animalNum = 1;

    public int GetNumPlayerTouches() { return numPlayerTouches; }

    protected override void Start () {
        base.Start();
    } //end Start()
    
    public void PuntableUpdate () {
        if ( unKickableTimer > 0.0f ) {
            unKickableTimer -= Time.deltaTime;
        }
        
        // Only one emitter is steered per frame: A wins while it emits, and B is used only when A
        // is not emitting. Its x velocity becomes the player's x velocity times
        // playerVelocityPercent, so a player moving at 20 gives 18 at 0.9, while y and z are kept.
        if ( animalObjA_kicked && animalObjA_kicked.particleEmitter && animalObjA_kicked.particleEmitter.emit ) {
            if ( usePlayerVelocityX ) {
                animalObjA_kicked.particleEmitter.worldVelocity = new Vector3( thePlayerScript.rigidbody.velocity.x * playerVelocityPercent, animalObjA_kicked.particleEmitter.worldVelocity.y, animalObjA_kicked.particleEmitter.worldVelocity.z );
            }
        }
        else if ( animalObjB_kicked && animalObjB_kicked.particleEmitter && animalObjB_kicked.particleEmitter.emit ) {
            if ( usePlayerVelocityX ) {
                animalObjB_kicked.particleEmitter.worldVelocity = new Vector3( thePlayerScript.rigidbody.velocity.x * playerVelocityPercent, animalObjB_kicked.particleEmitter.worldVelocity.y, animalObjB_kicked.particleEmitter.worldVelocity.z );
            }
        }
        
        // Turns off once it is more than 15 units behind the player on x or more than 20 units
        // below on y.
        if ( transform.position.x < thePlayerScript.transform.position.x - 15.0f ||
             transform.position.y < thePlayerScript.transform.position.y - 20.0f ) {
            Deactivate();
        }
    } //end PuntableUpdate()

    public void Launch ( Vector3 pos ) {
       // The reset re-activates the object and restores its idle mesh before the collision ignores
       // are set, and the position is placed last.
       ResetObject();
       RollerSetup();
       transform.position = pos;
    } //end Launch()

    public void SetAnimalNum ( int num ) {
        animalNum = num;
    } //end SetAnimalNum()

    public override void ResetObject() {
        gameObject.active = true;
        transform.rotation = Quaternion.Euler( new Vector3(0,0,0) );
        rigidbody.velocity = new Vector3(0,0,0);
        // High angular drag stops it spinning while idle; KickSquib drops it to 0.025 so the kick
        // torque can take hold.
        rigidbody.angularDrag = 100.0f;
        if ( constantForce ) {
            constantForce.force = new Vector3(0,downForce,0);
        }
        base.ResetObject();
        
        if ( animalNum == 0 && animalObjA_idle.renderer && animalObjA_kicked.renderer ) {
            animalObjA_idle.renderer.enabled = true;
            animalObjA_kicked.renderer.enabled = false;
            animalObjB_idle.renderer.enabled = false;
            animalObjB_kicked.renderer.enabled = false;
        }
        else if ( animalNum == 1 && animalObjB_idle.renderer && animalObjB_kicked.renderer ) {
            animalObjA_idle.renderer.enabled = false;
            animalObjA_kicked.renderer.enabled = false;
            animalObjB_idle.renderer.enabled = true;
            animalObjB_kicked.renderer.enabled = false;
        }
        
        numPlayerTouches = 0;
    } //end ResetObject()
    
    private void ShowKickedMesh() {
        if ( animalNum == 0 && animalObjA_idle.renderer && animalObjA_kicked.renderer ) {
            animalObjA_idle.renderer.enabled = false;
            animalObjA_kicked.renderer.enabled = true;
            animalObjB_idle.renderer.enabled = false;
            animalObjB_kicked.renderer.enabled = false;
        }
        else if ( animalNum == 1 && animalObjB_idle.renderer && animalObjB_kicked.renderer ) {
            animalObjA_idle.renderer.enabled = false;
            animalObjA_kicked.renderer.enabled = false;
            animalObjB_idle.renderer.enabled = false;
            animalObjB_kicked.renderer.enabled = true;
        }
    } //end ShowKickedMesh()

    private void Deactivate() {
        // Stops the trail, hides all four meshes, clears motion and the constant force, then
        // deactivates the object until Launch brings it back.
        animalObjA_kicked.particleEmitter.emit = false;
        animalObjB_kicked.particleEmitter.emit = false;
        if ( animalObjA_idle.renderer && animalObjA_kicked.renderer ) {
            animalObjA_idle.renderer.enabled = false;
            animalObjA_kicked.renderer.enabled = false;
            animalObjB_idle.renderer.enabled = false;
            animalObjB_kicked.renderer.enabled = false;
        }
        rigidbody.velocity = new Vector3(0,0,0);
        if ( constantForce ) {
            constantForce.force = new Vector3(0,0,0);
        }
        gameObject.active = false;
    } //end Deactivate()

    private void ActivateSquib() {
        if ( playSound && mainScript.GetSoundEnabled() ) {
            mainScript.PlayThisSound( 4, true );
        }
        // ActivateSquib runs before the touch count goes up, so the count is still zero on the
        // first kick and the mesh swaps only then.
        if ( numPlayerTouches <= 0 ) {
           ShowKickedMesh();
        }
    } //end ActivateSquib()

    public void RollerSetup () {
        if ( collider ) {
            // The tag search runs on each call and skips this object itself; it turns off contacts
            // with other puntables, SeriousBomb objects, Sam and the player, so kicks arrive
            // through OnTriggerEnter.
            GameObject[] puntables = GameObject.FindGameObjectsWithTag( "Puntable" );
            foreach ( GameObject thisPunt in puntables ) {
                if ( gameObject == thisPunt ) {
                    continue;
                }
                if ( thisPunt.collider ) {
                    Physics.IgnoreCollision( thisPunt.collider, collider );
                }
            }
            puntables = GameObject.FindGameObjectsWithTag( "SeriousBomb" );
            foreach ( GameObject bomb in puntables ) {
                if ( bomb.collider ) {
                    Physics.IgnoreCollision( bomb.collider, collider );
                }
            }
            if ( theSamScript && theSamScript.gameObject.active && theSamScript.collider ) {
                Physics.IgnoreCollision( theSamScript.collider, collider );
            }
            if ( thePlayerScript && thePlayerScript.gameObject.collider ) {
                Physics.IgnoreCollision( thePlayerScript.collider, collider );
            }
        }
    } //end RollerSetup()

    private void GivePlayerPoints () {
        // The count has already gone up by now, so a first normal kick scores 6 and a first
        // boosted kick scores 7.
        thePlayerScript.AddPuntablePoints( 5 + numPlayerTouches, transform.position );
        if ( theHudScript.GetCurrentScoringType() == (int)ScoringType.PuntCalibrationScoring ) {
            thePlayerScript.IncrementObjectiveCounter();
        }
    } //end GivePlayerPoints()

    public void MissileHitMe() {
        // A missile always gives the big kick; a kamikaze hit gives it only while boosting.
        KickSquib( true );
    }

    public void PlayerKamikaziedPunt() {
        KickSquib( false );
    }

    private void KickSquib( bool forceUseBigKick ) {
        rigidbody.angularDrag = 0.025f;
        // After a castle hit no kick happens; only the x part of the constant force is cleared.
        if ( thePlayerScript.IsCastleHit() ) {
            if ( constantForce ) {
                constantForce.force = new Vector3( 0, constantForce.force.y, constantForce.force.z );
            }
        }
        else if ( unKickableTimer <= 0.0f ) {
            ActivateSquib();
            unKickableTimer = unKickableTimerMax;
            if ( thePlayerScript.GetBoostTime() > 0 ) {
                numPlayerTouches += 2;
            }
            else {
                ++numPlayerTouches;
            }
            GivePlayerPoints();
            if ( rigidbody ) {
                // With a forward speed of 10, a normal kick gives x between 15.5 and 16.5 and y
                // between 10 and 13, while a boosted or forced kick gives x between 17.5 and 18.5
                // and y between 21 and 23.
                float playerSpeed = thePlayerScript.GetForwardSpeedMin();
                float xVel;
                float yVel;
                if ( thePlayerScript.GetBoostTime() > 0.0f || forceUseBigKick == true ) {
                    xVel = Random.Range( playerSpeed * 1.75f, playerSpeed * 1.85f );
                    yVel = Random.Range( 21.0f, 23.0f );
                }
                else {
                    xVel = Random.Range( playerSpeed * 1.55f, playerSpeed * 1.65f );
                    yVel = Random.Range( 10.0f, 13.0f );
                }
                rigidbody.velocity = new Vector3( xVel, yVel , 0 );
                // The integer Random.Range overload gives a torque from -7000 up to 6999, spinning
                // it either way.
                rigidbody.AddRelativeTorque( Vector3.forward * Random.Range( -7000, 7000 ) );
            }
        }
    }


    void OnTriggerEnter(Collider other) {
        // Contact with the player's collision trigger kicks only while the player is not
        // incapacitated.
        if ( other.tag == "PlayerCollision" && thePlayerScript.IsIncapacitated() == false ) {
            KickSquib( false );
        }
    } //end OnTriggerEnter
} //end PuntableScript_SS
